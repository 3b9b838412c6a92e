/*
 * Backs the to-do list's recurring sales and purchases report: it shows the view model's as-of
 * date and opens sales or purchase recurring templates on drilldown. Before its template window
 * opens, a drilldown must be a data-record drilldown, yield a column and recurring row, pass the
 * RecurringHelper column check, and have a schedule that still exists. Bills, purchase orders and
 * purchase quotes open in EnterPurchases, while invoices, sales orders and quotes open in
 * EnterSales.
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
    /// <summary>
    /// Interaction logic for ToDoListRecurringSalesPurchasesView.xaml
    /// </summary>
    public partial class ToDoListRecurringSalesPurchasesView : ReportView
	{
        /// <summary>
        /// Null when DataViewModel is a different type; SetBaseReportFields checks for that before
        /// reading AsOf.
        /// </summary>
        private ToDoListRecurringSalesPurchasesDataViewModel ToDoListRecurringSalesPurchasesDataViewModel => DataViewModel as ToDoListRecurringSalesPurchasesDataViewModel;

        public ToDoListRecurringSalesPurchasesView()
		{
			this.InitializeComponent();
		}

        /// <summary>
        /// The report date comes only from AsOf. With no matching view model or a null AsOf, the
        /// date field is not set here.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // set the as of date;
            if (this.ToDoListRecurringSalesPurchasesDataViewModel != null)
            {
                if (this.ToDoListRecurringSalesPurchasesDataViewModel.AsOf != null)
                {
                    this.SetReportDateField(this.ToDoListRecurringSalesPurchasesDataViewModel.AsOf.Value);
                }
            }
        }

        /// <summary>
        /// Rows that are not RFRecurringTransactionsDataModel are never drillable; for recurring
        /// rows, RecurringHelper decides from the column name.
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
            // Requires both the DataRecord drilldown type and ReportDataRecordDrilldownEventArgs;
            // anything else returns without action.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string columnName;
                RFRecurringTransactionsDataModel RFRecurringTransactionsDataModelInstance;
                // A false result means no column and recurring row could be read from the args, so
                // nothing opens.
                if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out RFRecurringTransactionsDataModelInstance))
                {
                    return;
                }

                // The column check is repeated, so a drilldown on a column that RecurringHelper
                // rejects does nothing.
                if (!IsCellDrilldownEnable(columnName, RFRecurringTransactionsDataModelInstance))
                {
                    return;
                }

                if (RFDataViewModelFactory.RecurringScheduleExists(RFRecurringTransactionsDataModelInstance.Id))
                {
                    // Each case opens EditMode.View with the row Id, the RecurringSchedule and the
                    // matching ViewRecurringTransaction action. It also passes a form type (Bill,
                    // PurchaseOrder, Quote, Invoice or Order) that tells the shared window which
                    // form to show. Banking template types have no case here and open nothing.
                    switch (RFRecurringTransactionsDataModelInstance.TemplateType)
                    {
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

                    // Prevents an existing schedule from also reaching the blank-form fallback
                    // below.
                    return;
                }
                // The selected schedules doesn't exist anymore, will open a new form to create a new one instead.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSales, typeof(ISaleEvent), 0, EditMode.Update, null);
            }         
        }
    }
}
