/*
 * Handles drilldowns from a recurring-transactions report by opening the stored recurring template
 * in the entry window that matches its template type. RecurringHelper decides per column whether a
 * cell can be drilled into, and that check is applied again when a drilldown arrives. A template
 * whose schedule still exists opens read-only with its schedule and a view-recurring action.
 * Otherwise a blank sales window opens in Update mode. This view has cases for both banking and
 * sales/purchase template types.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.API.Reports.ReportContracts.Enums.Common;

namespace VALNEVIK.Huxley.RF.Reports.Views.Common
{
    /// <summary>
    /// Interaction logic for RecurringTransactionsByTypeView.xaml
    /// </summary>
    public partial class RecurringTransactionsByTypeView : ReportView
    {
        /// <summary>
        /// Null when the bound DataViewModel is not a RecurringTransactionsDataViewModel.
        /// </summary>
        private RecurringTransactionsDataViewModel RecurringDataViewModel => DataViewModel as RecurringTransactionsDataViewModel;

        public RecurringTransactionsByTypeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Decides for each column and row whether a cell can be drilled into. Rows that are not
        /// RFRecurringTransactionsDataModel are never drillable, and for the rest RecurringHelper
        /// decides from the column name and the row.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dataModelInstance = dataModel as RFRecurringTransactionsDataModel;

            if (dataModelInstance == null)
            {
                return false;
            }

            return RecurringHelper.CheckCellDrilldownEnable(columnName, dataModelInstance);
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // No DrilldownType check is made here. GetDrilldownCellDetails alone decides whether
            // the args yield a column and a recurring row, and a false result ends the drilldown.
            string columnName;
            RFRecurringTransactionsDataModel RFRecurringTransactionsDataModelInstance;
            if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out RFRecurringTransactionsDataModelInstance))
            {
                return;
            }

            // Checks the column again, so a drilldown on a column that RecurringHelper rejects
            // opens nothing.
            if (!IsCellDrilldownEnable(columnName, RFRecurringTransactionsDataModelInstance))
            {
                return;
            }

            // The schedule is looked up by the row Id, and the template opens in its own window
            // only when that schedule still exists.
            if (RFDataViewModelFactory.RecurringScheduleExists(RFRecurringTransactionsDataModelInstance.Id))
            {
                // Each case picks the window, the entity interface and the matching
                // ViewRecurringTransaction action, and every case opens in EditMode.View with the
                // row's RecurringSchedule. Sales and purchase cases pass a form type before the
                // schedule, so one EnterSales or EnterPurchases window can show invoices, orders
                // or quotes. A TemplateType with no case opens nothing.
                switch (RFRecurringTransactionsDataModelInstance.TemplateType)
                {
                    case TemplateType.CashPayment:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.SpendMoney, typeof(ICashPaymentEvent), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, RFRecurringTransactionsDataModelInstance.RecurringSchedule, SpendMoneyActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.CashReceipt:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ReceiveMoney, typeof(ICashReceiptEvent), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, RFRecurringTransactionsDataModelInstance.RecurringSchedule, ReceiveMoneyActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.GeneralAccounting:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.RecordJournal, typeof(IGeneralAccountingEvent), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, RFRecurringTransactionsDataModelInstance.RecurringSchedule, RecordJournalActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.TransferMoney:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.TransferMoney, typeof(ICashPaymentEvent), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, RFRecurringTransactionsDataModelInstance.RecurringSchedule, TransferMoneyActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.Bill:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterPurchases, typeof(IPurchaseEvent), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, EnterPurchasesFormType.Bill, RFRecurringTransactionsDataModelInstance.RecurringSchedule, PurchaseBillActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.PurchaseOrder:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterPurchases, typeof(IPurchaseOrder), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, EnterPurchasesFormType.PurchaseOrder, RFRecurringTransactionsDataModelInstance.RecurringSchedule, PurchaseOrderActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.PurchaseQuote:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterPurchases, typeof(IPurchaseQuote), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, EnterPurchasesFormType.Quote, RFRecurringTransactionsDataModelInstance.RecurringSchedule, PurchaseQuoteActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.SaleInvoice:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSales, typeof(ISaleEvent), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, EnterSalesFormType.Invoice, RFRecurringTransactionsDataModelInstance.RecurringSchedule, SaleInvoiceActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.SaleOrder:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSales, typeof(ISaleOrder), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, EnterSalesFormType.Order, RFRecurringTransactionsDataModelInstance.RecurringSchedule, SaleOrderActionParameter.ViewRecurringTransaction);
                        break;
                    case TemplateType.Quote:
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSales, typeof(ISaleQuote), RFRecurringTransactionsDataModelInstance.Id, EditMode.View, EnterSalesFormType.Quote, RFRecurringTransactionsDataModelInstance.RecurringSchedule, SaleQuoteActionParameter.ViewRecurringTransaction);
                        break;
                }

                // Returning here keeps an existing schedule from also reaching the blank-form path
                // below.
                return;
            }
            // The selected schedules doesn't exist anymore, will open a new form to create a new one instead.
            RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSales, typeof(ISaleEvent), 0, EditMode.Update, null);
        }
    }
}
