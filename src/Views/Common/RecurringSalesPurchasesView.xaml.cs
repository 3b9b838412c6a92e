/*
 * Report view for recurring sales and purchase templates that turns a click on an enabled cell
 * into opening the matching entry window. Cell enablement is delegated to RecurringHelper, and the
 * drilldown handler re-applies the same check before acting. When a recurring schedule exists for
 * the row's id, the template type picks the sales or purchases window, form type and recurring
 * action parameter; otherwise a blank sales window is opened.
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
    public partial class RecurringSalesPurchasesView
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

        public RecurringSalesPurchasesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rows of any other model type, including null, are never drillable, so the helper always
        /// receives a non-null record.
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
            // Stops when the click cannot be resolved to a column and record.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataRecord))
                return;

            // Repeats the enablement check so a click on a disabled cell, e.g. an empty customer
            // name, opens nothing.
            if (!IsCellDrilldownEnable(columnName, dataRecord))
                return;

            // The schedule lookup is by the row's Id, which is also the record id passed to the
            // window below.
            bool recurringScheduleExists = RFDataViewModelFactory.RecurringScheduleExists(dataRecord.Id);

            if (recurringScheduleExists)
            {
                // Only the three purchase and three sales template types are handled; any other
                // type with a schedule falls through and opens nothing.
                switch (dataRecord.TemplateType)
                {
                    case TemplateType.Bill:
                        // Each call opens the record by its Id in update mode, passing the form
                        // type, the row's recurring schedule and the matching Recurring action
                        // parameter in that order.
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterPurchases,
                            typeof(IPurchaseEvent),
                            dataRecord.Id, EditMode.Update,
                            new object[] { EnterPurchasesFormType.Bill, dataRecord.RecurringSchedule, PurchaseBillActionParameter.Recurring });
                        break;
                    case TemplateType.PurchaseOrder:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterPurchases,
                            typeof(IPurchaseOrder),
                            dataRecord.Id, EditMode.Update,
                            new object[] { EnterPurchasesFormType.Order, dataRecord.RecurringSchedule, PurchaseOrderActionParameter.Recurring });
                        break;
                    case TemplateType.PurchaseQuote:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterPurchases,
                            typeof(IPurchaseQuote),
                            dataRecord.Id, EditMode.Update,
                            new object[] { EnterPurchasesFormType.Quote, dataRecord.RecurringSchedule, PurchaseQuoteActionParameter.Recurring });
                        break;
                    case TemplateType.SaleInvoice:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterSales,
                            typeof(ISaleEvent),
                            dataRecord.Id, EditMode.Update,
                            new object[] { EnterSalesFormType.Invoice, dataRecord.RecurringSchedule, SaleInvoiceActionParameter.Recurring });
                        break;
                    case TemplateType.SaleOrder:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterSales,
                            typeof(ISaleOrder),
                            dataRecord.Id, EditMode.Update,
                            new object[] { EnterSalesFormType.Order, dataRecord.RecurringSchedule, SaleOrderActionParameter.Recurring });
                        break;
                    case TemplateType.SaleQuote:
                        RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterSales,
                            typeof(ISaleQuote),
                            dataRecord.Id, EditMode.Update,
                            new object[] { EnterSalesFormType.Quote, dataRecord.RecurringSchedule, SaleQuoteActionParameter.Recurring });
                        break;
                }
            }
            else
            {
                // Without a schedule the fallback opens the sales entry window with id 0 and no
                // extra arguments, whatever the template type.
                RFDataViewModelFactory.ShowUIWindow(
                            UIViewType.EnterSales,
                            typeof(ISaleEvent),
                            0, EditMode.Update);
            }
        }
    }
}
