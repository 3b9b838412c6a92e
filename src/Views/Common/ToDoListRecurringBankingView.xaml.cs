/*
 * Backs the to-do list's recurring banking report: it stamps the report with the view model's
 * as-of date and opens banking recurring templates on drilldown. Before a window opens, a
 * drilldown passes a data-record type check, the cell extraction, the RecurringHelper column check
 * and a schedule-exists lookup. Only spend money, receive money, journal and transfer money
 * templates have cases here.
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
	/// Interaction logic for ToDoListRecurringBankingView.xaml
	/// </summary>
	public partial class ToDoListRecurringBankingView : ReportView
	{
        /// <summary>
        /// Null when the bound DataViewModel is a different type, which SetBaseReportFields guards
        /// against.
        /// </summary>
        private ToDoListRecurringBankingDataViewModel ToDoListRecurringBankingDataViewModel => DataViewModel as ToDoListRecurringBankingDataViewModel;
        
        public ToDoListRecurringBankingView()
		{
			this.InitializeComponent();
		}

        /// <summary>
        /// Shows AsOf.Value as the report date. When there is no matching view model or AsOf has no
        /// value, the report date field is not set here.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // set the as of date;
            if (this.ToDoListRecurringBankingDataViewModel != null)
            {
                if (this.ToDoListRecurringBankingDataViewModel.AsOf != null)
                {
                    this.SetReportDateField(this.ToDoListRecurringBankingDataViewModel.AsOf.Value);
                }
            }
        }

        /// <summary>
        /// Only RFRecurringTransactionsDataModel rows can be drilled into, and RecurringHelper then
        /// decides by column name.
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
            // Both the DrilldownType and the runtime type of the args must match. Any other
            // drilldown, such as a non-record one, returns without action and without calling the
            // base handler.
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

                if (!IsCellDrilldownEnable(columnName, RFRecurringTransactionsDataModelInstance))
                {
                    return;
                }

                // An existing schedule opens read-only in its banking window with the row's
                // RecurringSchedule and the ViewRecurringTransaction action. A sales or purchase
                // TemplateType that reaches this switch matches no case, so nothing opens.
                if (RFDataViewModelFactory.RecurringScheduleExists(RFRecurringTransactionsDataModelInstance.Id))
                {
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
                    }

                    // Stops here so an existing schedule never also reaches the blank-form
                    // fallback.
                    return;
                }
                // The selected schedules doesn't exist anymore, will open a new form to create a new one instead.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSales, typeof(ISaleEvent), 0, EditMode.Update, null);
            }         
        }
    }
}
