/*
 * Builds the bank register report view: group footers show the total deposits and withdrawals of
 * the rows in each group, and the header date range comes from the view model's date filter. The
 * constructor hooks the two footer calculators. When a user drills into a record,
 * OnReportDrilldown finds the clicked column and row. It then asks IsCellDrilldownEnable whether
 * that cell may open anything. Only if it may does it open the business event behind the row by
 * its BusinessEventId.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.UI.Model;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking {
    /// <summary>
    /// Interaction logic for BankRegisterView.xaml
    /// </summary>
    [Serializable]
    public partial class BankRegisterView : ReportView {
        public BankRegisterView() {
            InitializeComponent();
            // The footer text blocks are created by InitializeComponent, so the handlers can only
            // be attached after it has run.
            ST_Deposit.Calc += ST_Deposit_Calc;
            ST_Withdrawal.Calc += ST_Withdrawal_Calc;
        }

        private void ST_Deposit_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if(e.Group == null) return;
            // Each item is cast to RFBankRegisterDataModel, so a group holding any other item type
            // throws. Rows with no deposit count as zero: deposits of 100, none and 50.25 give
            // 150.25.
            var total = e.Group.Items.Select(i => ((RFBankRegisterDataModel)i).Deposit.GetValueOrDefault(0)).Sum();
            e.CalculationOutput = total.FormatCurrency(false);
        }

        private void ST_Withdrawal_Calc(object sender, GroupFooterTextCalcEventArgs e) {
            if(e.Group == null) return;
            // Same summing rule as the deposit footer, applied to Withdrawal, so rows with no
            // withdrawal add nothing to the group total.
            var total = e.Group.Items.Select(i => ((RFBankRegisterDataModel)i).Withdrawal.GetValueOrDefault(0)).Sum();
            e.CalculationOutput = total.FormatCurrency(false);
        }

        /// <summary>
        /// Yields null when the base DataViewModel is some other type, and SetBaseReportFields
        /// reads it without checking.
        /// </summary>
        private BankRegisterDataViewModel BankRegisterDataViewModel {
            get { return DataViewModel as BankRegisterDataViewModel; }
        }

        protected override void SetBaseReportFields() {
            var fromDate = BankRegisterDataViewModel.DateRangeFilter.From.Value;
            var toDate = BankRegisterDataViewModel.DateRangeFilter.To.Value;
            
            SetReportDateRangeField(fromDate, toDate);
            // Passes true to the base helper without reading any report filter.
            SetPeriod13AsteriskNote(true);
        }

        /// <summary>
        /// A cell can drill down only if its column is in the list below and the row has a value
        /// for that column. A Deposit cell on a row whose Deposit is null returns false. CardName
        /// and Date have no value check, so they are enabled for any bank register row. Columns not
        /// in the list always return false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel) {
            var itemToRevert = dataModel as RFBankRegisterDataModel;
            if(itemToRevert == null)
                return false;
            switch(columnName) {
                case "IDNumber":
                case "CardName":
                case "Source":
                case "Date":
                case "Memo":
                case "Name":
                case "MemoPayee":
                case "Deposit":
                case "Balance":
                case "Withdrawal":
                case "ReconciledDate":
                case "AllocationMemo":
                case "PaymentMethod":
                case "Notes":
                case "Payee":
                case "CreditCardNumber":
                case "NameOnCreditCard":
                case "AuthorisationCode":
                    // Because && binds tighter than ||, each line pairs one column name with an
                    // emptiness test on that column's property. Only the pair for the current
                    // column can be true.
                    if( columnName == "IDNumber" && string.IsNullOrEmpty(itemToRevert.IDNumber) ||
                        columnName == "Source" && string.IsNullOrEmpty(itemToRevert.Source) ||
                        columnName == "MemoPayee" && string.IsNullOrEmpty(itemToRevert.MemoPayee) ||
                        columnName == "Deposit" && !itemToRevert.Deposit.HasValue ||
                        columnName == "Withdrawal" && !itemToRevert.Withdrawal.HasValue ||
                        columnName == "Balance" && !itemToRevert.Balance.HasValue ||
                        columnName == "ReconciledDate" && !itemToRevert.ReconciledDate.HasValue ||
                        columnName == "PaymentMethod" && string.IsNullOrEmpty(itemToRevert.PaymentMethod) ||
                        columnName == "Notes" && string.IsNullOrEmpty(itemToRevert.Notes) ||
                        columnName == "CreditCardNumber" && string.IsNullOrEmpty(itemToRevert.CreditCardNumber) ||
                        columnName == "NameOnCreditCard" && string.IsNullOrEmpty(itemToRevert.NameOnCreditCard) ||
                        columnName == "Memo" && string.IsNullOrEmpty(itemToRevert.Memo) ||
                        columnName == "Name" && string.IsNullOrEmpty(itemToRevert.Name) ||
                        columnName == "Payee" && string.IsNullOrEmpty(itemToRevert.Payee) ||
                        columnName == "AllocationMemo" && string.IsNullOrEmpty(itemToRevert.AllocationMemo) ||
                        columnName == "AuthorisationCode" && string.IsNullOrEmpty(itemToRevert.AuthorisationCode))
                        return false;
                    return true;
                default:
                    return false;
            }
        }

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
            // Only data-record drilldowns that carry record details go further; all other
            // drilldown kinds are ignored.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
                return;

            string columnName;
            RFBankRegisterDataModel model;
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out model))
                return;

            // The same rule that decides whether a cell is enabled is checked again here, so a
            // click on an empty or unlisted cell opens nothing.
            if (!IsCellDrilldownEnable(columnName, model))
                return;

			RFDataViewModelFactory.ShowBusinessEventUIView(model.BusinessEventId);
		}
	}
}
