using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report on the sales made by each salesperson within a date range.
   /// </summary>
   public class SalesPersonSaleSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<SalesPersonSaleSummaryListView, SalesPersonSaleSummaryDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Parameterless constructor; null context and parameters go to the main constructor.
      /// </summary>
      public SalesPersonSaleSummaryWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a SalesPersonSaleSummaryWorkspaceViewModel with the specified parameters.
      /// </summary>
      public SalesPersonSaleSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      { }

      #endregion

      #region Properties

      public override string Name
      {
         // Inline title, not localised.
         get { return "Sales [Salesperson Summary]"; }
      }

      public override string Description
      {
         // One line per sale, grouped by salesperson, within a date range.
         get { return "For each salesperson, lists every sale within a date range."; }
      }
      #endregion

   }

}
