/*
 * Report view listing every kind of recurring template, turning a click on an enabled cell into
 * opening the entry window for that template. Enablement comes from RecurringHelper, and the
 * drilldown handler re-checks it before acting. When a schedule exists for the row's id, the
 * template type selects one of ten window and parameter combinations covering cash payments,
 * receipts, journals, transfers, purchases and sales; otherwise a blank sales window opens. Unlike
 * the sales-and-purchases view, every call here passes id 0 rather than the record's Id, with the
 * schedule given in the argument array.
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

namespace VALNEVIK.Huxley.RF.Reports.Views.Common
{
    public partial class RecurringTransactionsView
        : ReportView
    {
        /// <summary>
        /// Typed view of the base view model; null when the base model is not a
        /// RecurringTransactionsDataViewModel.
        /// </summary>
        private RecurringTransactionsDataViewModel RecurringTransactionsDataViewModel
        {
            get { return base.DataViewModel as RecurringTransactionsDataViewModel; }
        }

        public RecurringTransactionsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null or foreign row models are never drillable, so the helper is only reached with a
        /// real record.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFRecurringTransactionsDataModel dataRecord = dataModel as RFRecurringTransactionsDataModel;
            if (dataRecord == null)
                return false;

            return RecurringHelper.CheckCellDrilldownEnable(columnName, dataRecord);
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string columnName;
            RFRecurringTransactionsDataModel dataRecord;
            // Returns early when the clicked cell cannot be mapped to a column name and record.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataRecord))
                return;

            // Re-applies the enablement rule, so a click on, say, a NextDue cell with no date does
            // nothing.
            if (!IsCellDrilldownEnable(columnName, dataRecord))
                return;

            // Lookup is by the row's Id; the result decides between the template-specific window
            // and the fallback.
            bool recurringScheduleExists = RFDataViewModelFactory.RecurringScheduleExists(dataRecord.Id);

            if (recurringScheduleExists)
            {
                // Template types not listed here fall through with no window opened even when a
                // schedule exists.
                switch (dataRecord.TemplateType)
                {
                    case TemplateType.SpendMoney:
                        // The four cash and journal cases pass a two-element array, the schedule
                        // then the Recurring action parameter, with no form type.
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterCashPayment,
                            typeof(ICashPaymentEvent),
                            0, EditMode.Update,
                            new object[] { dataRecord.RecurringSchedule, SpendMoneyActionParameter.Recurring });
                        break;
                    case TemplateType.ReceiveMoney:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterCashReceipt,
                            typeof(ICashReceiptEvent),
                            0, EditMode.Update,
                            new object[] { dataRecord.RecurringSchedule, ReceiveMoneyActionParameter.Recurring });
                        break;
                    case TemplateType.RecordJournal:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.GeneralAccounting,
                            typeof(IGeneralAccountingEvent),
                            0, EditMode.Update,
                            new object[] { dataRecord.RecurringSchedule, RecordJournalActionParameter.Recurring });
                        break;
                    case TemplateType.TransferMoney:
                        // Transfers open the money-transfer window but pass the cash-payment event
                        // type.
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterMoneyTransfer,
                            typeof(ICashPaymentEvent),
                            0, EditMode.Update,
                            new object[] { dataRecord.RecurringSchedule, TransferMoneyActionParameter.Recurring });
                        break;
                    case TemplateType.Bill:
                        // Purchase and sales cases pass a three-element array, form type first,
                        // then schedule and action parameter, matching the sales-and-purchases
                        // view except for the id of 0.
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterPurchases,
                            typeof(IPurchaseEvent),
                            0, EditMode.Update,
                            new object[] { EnterPurchasesFormType.Bill, dataRecord.RecurringSchedule, PurchaseBillActionParameter.Recurring });
                        break;
                    case TemplateType.PurchaseOrder:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterPurchases,
                            typeof(IPurchaseOrder),
                            0, EditMode.Update,
                            new object[] { EnterPurchasesFormType.Order, dataRecord.RecurringSchedule, PurchaseOrderActionParameter.Recurring });
                        break;
                    case TemplateType.PurchaseQuote:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterPurchases,
                            typeof(IPurchaseQuote),
                            0, EditMode.Update,
                            new object[] { EnterPurchasesFormType.Quote, dataRecord.RecurringSchedule, PurchaseQuoteActionParameter.Recurring });
                        break;
                    case TemplateType.SaleInvoice:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterSales,
                            typeof(ISaleEvent),
                            0, EditMode.Update,
                            new object[] { EnterSalesFormType.Invoice, dataRecord.RecurringSchedule, SaleInvoiceActionParameter.Recurring });
                        break;
                    case TemplateType.SaleOrder:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterSales,
                            typeof(ISaleOrder),
                            0, EditMode.Update,
                            new object[] { EnterSalesFormType.Order, dataRecord.RecurringSchedule, SaleOrderActionParameter.Recurring });
                        break;
                    case TemplateType.SaleQuote:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterSales,
                            typeof(ISaleQuote),
                            0, EditMode.Update,
                            new object[] { EnterSalesFormType.Quote, dataRecord.RecurringSchedule, SaleQuoteActionParameter.Recurring });
                        break;
                }
            }
            else
            {
                // Without a schedule, the sales entry window opens with id 0 and no arguments for
                // every template type.
                RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterSales,
                            typeof(ISaleEvent),
                            0, EditMode.Update);
            }
        }
    }
}
