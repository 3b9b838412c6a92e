/*
 * Code-behind for an electronic payments report view. It computes footer totals for grouped
 * payment rows, fills the date range field and the 13-period column from the data view model, and
 * sends clicks on cells and group headers to detail windows. The constructor wires two footer Calc
 * events. OnSumTotalAmount totals and counts one group's direct items, while OnSumGrandTotalAmount
 * walks nested groups through the recursive Sum. IsCellDrilldownEnable decides which cells can be
 * clicked, and OnReportDrilldown runs its own emptiness checks before it opens a business event,
 * bank card, account or payment window.
 */
using System;
using System.Linq;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.Utilities;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    [Serializable]
    public partial class ElectronicPaymentsView : ReportView
    {
        public ElectronicPaymentsView()
        {
            InitializeComponent();
            // Footer items raise Calc when their text is needed, and each handler writes its
            // result into e.CalculationOutput.
            totalAmount.Calc += OnSumTotalAmount;
            grandTotalAmount.Calc += OnSumGrandTotalAmount;
        }

        /// <summary>
        /// This narrows the base view model and is null when that model is absent or of another
        /// type, which SetBaseReportFields checks.
        /// </summary>
        protected ElectronicPaymentsDataViewModel DataViewModel
        {
            get { return (base.DataViewModel as ElectronicPaymentsDataViewModel); }
        }

        private void OnSumGrandTotalAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            // With no group there is nothing to total, so the handler returns without writing any
            // output.
            if (e.Group == null)
                return;
            var result = Sum(e.Group);
            e.CalculationOutput = result.FormatCurrency(false);
        }

        /// <summary>
        /// Recursively totals Amount over a group and all of its nested subgroups. Items that are
        /// neither a group nor a payment model are skipped, and a null Amount adds zero. Example:
        /// payments of 10 and null plus a subgroup holding 5 give 15.
        /// </summary>
        private decimal Sum(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            var sum = default(decimal);

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum += Sum(item as CollectionViewGroup);
                }
                else if (item is RFElectronicPaymentsDataModel)
                {
                    var paymentItem = (item as RFElectronicPaymentsDataModel);
                    sum += paymentItem.Amount.HasValue ? paymentItem.Amount.Value : 0;
                }
            }

            return sum;
        }

        /// <summary>
        /// Totals the amounts of the group's items and counts them, writing the amount and the
        /// count on two lines. Example: amounts 20.00 and 5.50 give the formatted 25.50, a line
        /// break, then "2". A null group shows zero and "0".
        /// </summary>
        private void OnSumTotalAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal sum = default(decimal);
            var electronicPayment = 0;
            if (e.Group != null)
            {
                // Convert.ToDecimal turns a null Amount into 0, so rows with no amount add nothing
                // but still count.
                sum = e.Group.Items.Cast<RFElectronicPaymentsDataModel>().Sum(a => Convert.ToDecimal(a.Amount));
                electronicPayment = e.Group.Items.Cast<RFElectronicPaymentsDataModel>().Count();
            }
            e.CalculationOutput = sum.FormatCurrency(false) + Environment.NewLine + electronicPayment.ToString("#0");
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                ReportDateRangeField.Visibility = Visibility.Visible;
                var dataModel = DataViewModel;
                // A missing bound becomes an empty string, so an open-ended range prints with one
                // side of "To" blank.
                var fromDate = dataModel.DateRangeFilter.From.HasValue ? dataModel.DateRangeFilter.From.Value.ToShortDateString() : string.Empty;
                var toDate = dataModel.DateRangeFilter.To.HasValue ? dataModel.DateRangeFilter.To.Value.ToShortDateString() : string.Empty;
                ReportDateRangeField.Text = string.Format("{0} To {1}", fromDate, toDate);

                // The 13-period column shows only when the model reports such transactions, and
                // SetPeriod13Note receives the same flag so that the note matches the column.
                if (dataModel.Has13PeriodTransaction)
                {
                    col13Period.Visibility = Visibility.Visible;
                }
                else
                {
                    col13Period.Visibility = Visibility.Collapsed;
                }
                SetPeriod13Note(dataModel.Has13PeriodTransaction);
            }
        }

        /// <summary>
        /// A cell is clickable only in the eight listed columns and only when the row's value for
        /// that column is present. A row that is not a payment model, or any other column, gives
        /// false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var listModel = dataModel as RFElectronicPaymentsDataModel;
            if (listModel == null)
                return false;

            switch (columnName)
            {
                case "DetailsDescription":
                case "HeaderDateOccured":
                case "PayeeName":
                case "AmountString":
                case "BankNumber":
                case "AccountNumber":
                case "AccountName":
                case "Text":
                    if ((columnName == "DetailsDescription" && string.IsNullOrEmpty(listModel.DetailsDescription)) ||
                        (columnName == "HeaderDateOccured" && string.IsNullOrEmpty(listModel.HeaderDateOccured.ToString())) ||
                        (columnName == "PayeeName" && string.IsNullOrEmpty(listModel.PayeeName)) ||
                        (columnName == "AmountString" && !listModel.Amount.HasValue) ||
                        (columnName == "BankNumber" && string.IsNullOrEmpty(listModel.BankNumber)) ||
                        (columnName == "AccountNumber" && string.IsNullOrEmpty(listModel.AccountNumber)) ||
                        (columnName == "Text" && string.IsNullOrEmpty(listModel.Text)) ||
                        (columnName == "AccountName" && string.IsNullOrEmpty(listModel.AccountName)))
                        return false;

                    return true;
            }

            return false;
        }
        
        /// <summary>
        /// Data record clicks open a window chosen by the column. Group header clicks open the
        /// account or payment window chosen by the type of the grouping item.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFElectronicPaymentsDataModel dataModel = null;
                string columnName = string.Empty;

                // GetDrilldownCellDetails supplies the clicked column and row model, and when it
                // fails the click is ignored.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                    return;
                var id = dataModel.RecordID.Value;
                // Description, date, payee, amount and text columns open the business event
                // identified by RecordID. Bank and account columns open the bank card detail for
                // CardId and CardType.
                switch (columnName)
                {
                    case "DetailsDescription":
                    case "HeaderDateOccured":
                    case "PayeeName":
                    case "AmountString":
                    case "Text":
                        if ((columnName == "DetailsDescription" && string.IsNullOrEmpty(dataModel.DetailsDescription)) ||
                            (columnName == "HeaderDateOccured" && string.IsNullOrEmpty(dataModel.HeaderDateOccured.ToString())) ||
                            (columnName == "PayeeName" && string.IsNullOrEmpty(dataModel.PayeeName)) ||
                            (columnName == "AmountString" && !dataModel.Amount.HasValue) ||
                            (columnName == "Text" && string.IsNullOrEmpty(dataModel.AccountName)))
                            return;

                        VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(id);
                        return;

                    case "BankNumber":
                    case "AccountNumber":
                    case "AccountName":
                        if ((columnName == "BankNumber" && string.IsNullOrEmpty(dataModel.DetailsDescription)) ||
                            (columnName == "AccountNumber" && string.IsNullOrEmpty(dataModel.DetailsDateOccured.ToString())) ||
                            (columnName == "AccountName" && string.IsNullOrEmpty(dataModel.AccountName)))
                            return;
                        // The bank card window is keyed by the row's card, not by the payment
                        // record.
                        RFDataViewModelFactory.ShowCardDetailUIView(dataModel.CardId.Value, dataModel.CardType, CardDetailType.Bank);
                        return;
                }
            }

            // Only header text blocks with drilldown enabled react, and any other sender ends the
            // click here.
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                var sender = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;

                if (sender == null || !sender.IsDrillDownEnabled)
                    return;

                RFElectronicPaymentsDataModel dataModel = null;
                var head = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;

                // Account header groups open the account window for the row's AccountID, in
                // standard or business events mode.
                if (head != null && head.GroupByItem is RFEletronicAccountHeaderGroupingDataModel)
                {
                    if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                        return;
                    var args = new object[] { AccountDetailType.Standard };
                    // The account name and number open the standard account view. Any other
                    // drillable header text opens the account's business events.
                    // Header items are shown as copies that carry the item's name in Tag.
                    var headerItemName = sender.Tag as string ?? sender.Name;
                    if (headerItemName != "accountName" && headerItemName != "accountNumber")
                    {
                        args = new object[] { AccountDetailType.BusinessEvents };
                    }
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.AccountDetail, typeof(IAccount),
                    dataModel.AccountID, EditMode.View, args);
                }

                // Payment header groups open the payment detail window keyed by ParentRecordID.
                if (head != null && head.GroupByItem is RFEletronicPaymentHeaderGroupingDataModel)
                {
                    if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                        return;
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.PaymentDetail, typeof(IBusinessEventLine),
                    dataModel.ParentRecordID, EditMode.View, null);
                }
            }
        }
    }
}
