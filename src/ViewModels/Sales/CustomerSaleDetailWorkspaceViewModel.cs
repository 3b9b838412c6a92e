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
   /// A report on the invoice lines sold to each customer within a date range.
   /// </summary>
   public class CustomerSaleDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<CustomerSaleDetailListView, CustomerSaleDetailDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Parameterless constructor; null context and parameters go to the main constructor.
      /// </summary>
      public CustomerSaleDetailWorkspaceViewModel()
         : this(null, null)
      { }

      /// <summary>
      /// Creates a new instance of a CustomerSaleDetailWorkspaceViewModel with the specified parameters.
      /// </summary>
      public CustomerSaleDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      { }

      #endregion

      #region Properties


      public override string Name
      {
         // Inline title, not localised.
         get { return "Sales [Customer Detail]"; }
      }

      public override string Description
      {
         // One line per invoice line, with quantity, for each selected customer within a date
         // range.
         get { return "Displays the invoice line items, including quantity sold, for all sales to the selected customers within a date range."; }
      }

      #endregion
   }

}
