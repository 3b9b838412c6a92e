/*
 * Sets up a spreadsheet-style customer sales report whose columns depend on the period range held
 * by its data view model. The constructor passes false and 1 to the spreadsheet base. Bind
 * rebuilds the period columns from StartPeriod to EndPeriod and adds a total column only when the
 * range covers more than one period. It then always finishes with the base Bind.
 */
using VALNEVIK.Huxley.API.AssetModels;
using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Resources.Converters;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Resources.Culture;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid.Columns.Storage;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report on the dollar sales by customer within a range of periods.
   /// </summary>
   public class CustomerAnalyseSalesMultiPeriodWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<CustomerAnalyseSalesMultiPeriodView, CustomerAnalyseSalesMultiPeriodDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Chains with a null context and null parameters.
      /// </summary>
      public CustomerAnalyseSalesMultiPeriodWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a CustomerAnalyseSalesMultiPeriodWorkspaceViewModel with the specified parameters.
      /// </summary>
      public CustomerAnalyseSalesMultiPeriodWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, false, 1)
      {
      }

      public override void Bind()
      {
         // With no data view model yet, the columns are left untouched and only the base Bind
         // runs.
         if (DataViewModel != null)
         {
            // The columns are cleared first, so each Bind rebuilds them from the current range
            // instead of adding to the earlier set.
            ClearColumns();

            AddPeriodColumns(DataViewModel.StartPeriod, DataViewModel.EndPeriod);

            // A total is added only for a multi-period range. For example, StartPeriod 3 and
            // EndPeriod 3 give a single period and no total, while 3 to 5 gets its period columns
            // plus the total.
            if (DataViewModel.StartPeriod != DataViewModel.EndPeriod)
               AddTotalColumn();
         }

         // Reached in both branches, after any column rebuild.
         base.Bind();
      }

      #endregion


      #region Properties

      public override string Name
      {
         get { return "Analyse Sales [Customer Multi-Period]"; }
      }

      public override string Description
      {
         get { return "Provides customer dollar sales for multiple periods in spreadsheet format, based on recorded invoices, not including quotes or orders."; }
      }
      #endregion

   }

}
