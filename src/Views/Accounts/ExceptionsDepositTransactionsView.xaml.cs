/*
 * A report view for deposit transaction exceptions. It fills the header date range from its data
 * view model and allows drilldown on a fixed list of columns. On drilldown, it opens the row's
 * purchase or sale order in a read-only commitment entry window, chosen by the row's source code.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Constants;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using System;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    public partial class ExceptionsDepositTransactionsView : ReportView
    {
        /// <summary>
        /// This is null when the base view model is another type, so SetBaseReportFields checks it
        /// before use.
        /// </summary>
        protected ExceptionsDepositTransactionsDataViewModel DataViewModel => base.DataViewModel as ExceptionsDepositTransactionsDataViewModel;
        public ExceptionsDepositTransactionsView()
        {
            InitializeComponent();
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
                return;
            this.ReportDateRangeField.Visibility = Visibility.Visible;
            ExceptionsDepositTransactionsDataViewModel dataViewModel = this.DataViewModel;
            // A missing start or end date becomes an empty string, so a report with only an end
            // date shows text that begins with " To ".
            string str1 = dataViewModel.StartDate.HasValue ? dataViewModel.StartDate.Value.ToShortDateString() : string.Empty;
            string str2 = dataViewModel.EndDate.HasValue ? dataViewModel.EndDate.Value.ToShortDateString() : string.Empty;
            this.ReportDateRangeField.Text = string.Format("{0} To {1}", str1, str2);
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            RFExceptionsDepositTransactionsDataModel dataModel;
            string columnName;
            // The method stops when the clicked cell cannot be resolved to a row of this data
            // model type.
            if (!this.GetDrilldownCellDetails<RFExceptionsDepositTransactionsDataModel>(drillDownArgs, out columnName, out dataModel))
                return;
            EditMode mode = EditMode.View;
            Type entitityType;
            object entitityId = dataModel.Id;
            object[] viewParameters;
            // Only "PJ" and "SJ" open a window, and any other source does nothing. Each case
            // checks the order id first and returns without a message when the order is not valid.
            switch (dataModel.Source)
            {

                case "PJ":
                    if (!RFDataViewModelFactory.IsValidPurchaseOrder(dataModel.Id))
                        return;
                    entitityType = typeof(IPurchaseOrder);
                    viewParameters = new object[] { EnterPurchasesFormType.Commitment };
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterPurchase, entitityType, entitityId, mode, viewParameters);
                    break;

                case "SJ":
                    if (!RFDataViewModelFactory.IsValidSaleOrder(dataModel.Id))
                        return;
                    entitityType = typeof(ISaleOrder);
                    viewParameters = new object[] { EnterSalesFormType.Commitment };
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.EnterSale, entitityType, entitityId, mode, viewParameters);
                    break;
            }
            
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // The row argument is ignored, so the listed columns allow drilldown on every row and
            // all other columns never do.
            switch (columnName)
            {
                case "DateOccured":
                case "Source":
                case "Amount":
                case "OrderNo":
                case "Deposit":
                case "InvPONo":
                case "CardName":
                case "Memo":
                    return true;
                default:
                    return false;
            }
        }
    }
}
