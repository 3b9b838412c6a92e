/*
 * Describes the invoice transactions report to the report workspace base. The view and data view
 * model types are supplied as generic arguments. The constructor sets ExcelDetailIndent to 1 once
 * the base has been built. The name and description are fixed English literals.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.UI.Framework.ControlsFC7.ControlsFC7.Grid.TextControls;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report of the transactions that affect the current balance of each sale.
   /// </summary>
   public class SalesInvoiceTransactionsWorkspaceViewModel : ReportWorkspaceViewModelBase<SalesInvoiceTransactionsView, SalesInvoiceTransactionsDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Chains to the two-argument constructor with a null context and null parameters.
      /// </summary>
      public SalesInvoiceTransactionsWorkspaceViewModel()
         : this(null, null)
      { }

      /// <summary>
      /// Creates a new instance of a SalesInvoiceTransactionsWorkspaceViewModel with the specified parameters.
      /// </summary>
      public SalesInvoiceTransactionsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      {
          // Set after the base constructor has run, so this value is the one in place when
          // construction ends.
          ExcelDetailIndent = 1;
      }

      #endregion

      #region Properties

      public override string Name
      {
         // Literal text, not localised, returned on every read.
         get { return "Invoice Transactions [Accrual]"; }
      }

      public override string Description
      {
         get { return "Displays all the transactions that affect the current balance of the sale (original sale, tax, customer payments, discounts, or customer deposits)."; }
      }
      #endregion

   }

}
