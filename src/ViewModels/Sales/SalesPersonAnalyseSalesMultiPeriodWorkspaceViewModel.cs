/*
 * Sets up a spreadsheet-style salesperson sales report whose columns follow the period range in
 * its data view model. The constructor passes false and 1 to the spreadsheet base. Bind clears and
 * rebuilds the period columns from StartPeriod to EndPeriod, adds a total column only for a range
 * of more than one period, and always finishes with the base Bind.
 */
using VALNEVIK.Huxley.API.AssetModels;
using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Resources.Converters;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.RF.Resources.Culture;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid.Columns.Storage;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report on the dollar sales by salesperson within a range of periods.
   /// </summary>
   public class SalesPersonAnalyseSalesMultiPeriodWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<SalesPersonAnalyseSalesMultiPeriodView, SalesPersonAnalyseSalesMultiPeriodDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Chains with a null context and null parameters.
      /// </summary>
      public SalesPersonAnalyseSalesMultiPeriodWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a SalesPersonAnalyseSalesMultiPeriodWorkspaceViewModel with the specified parameters.
      /// </summary>
      public SalesPersonAnalyseSalesMultiPeriodWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, false, 1)
      {
      }

      public override void Bind()
      {
         // Without a data view model, the columns are left alone and only the base Bind runs.
         if (DataViewModel != null)
         {
            // Clearing first means each Bind rebuilds the columns from the current range instead
            // of appending to an earlier set.
            ClearColumns();

            AddPeriodColumns(DataViewModel.StartPeriod, DataViewModel.EndPeriod);

            // For example, StartPeriod 2 and EndPeriod 2 give one period and no total, while 2 to
            // 4 also gets the total column.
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
         get { return "Analyse Sales [Salesperson Multi-Period]"; }
      }

      public override string Description
      {
         get { return "Provides salesperson dollar sales for multiple periods in spreadsheet format, based on recorded invoices, not including quotes or orders."; }
      }
      #endregion

   }

}
