/*
 * Registers the single-period salesperson sales report with the report workspace base. The view
 * and data view model types are supplied as generic arguments. Both constructors end in one base
 * call with null as its third argument, and the class adds only a literal name and description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report on the dollar sales etc by salesperson for a selected period.
   /// </summary>
   public class SalesPersonAnalyseSalesWorkspaceViewModel : ReportWorkspaceViewModelBase<SalesPersonAnalyseSalesView, SalesPersonAnalyseSalesDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Parameterless creation passes null for both the service context and the data parameters.
      /// </summary>
      public SalesPersonAnalyseSalesWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a SalesPersonAnalyseSalesWorkspaceViewModel with the specified parameters.
      /// </summary>
      public SalesPersonAnalyseSalesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      { }

      #endregion

      #region Properties

      /// <summary>
      /// Plain literal returned on every read and not localised.
      /// </summary>
      public override string Name
      {
         get { return "Analyse Sales [Salesperson]"; }
      }

      public override string Description
      {
         get { return "For a selected accounting period, lists every salesperson, their total dollar sales, and their percent of total sales, based on recorded invoices, not including quotes or orders."; }
      }
      #endregion

   }

}
