/*
 * Builds the footer figures and drilldown for a bank reconciliation report. Each Calc handler gets
 * a footer of a grouped collection view. It checks whether the group key is an account grouping or
 * a type grouping, and writes a formatted string into CalculationOutput. Account footers come from
 * the recursive Sum helper, and their signs and labels flip for account types held in _debitType.
 * The constructor fills _debitType before any handler can run. Drilldown reruns the per-column
 * enable check and then opens the business event for the row's RecordID.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    public partial class ReconciliationView : ReportView
    {
        /// <summary>
        /// Null whenever the base DataViewModel is absent or of another type; BalanceDate_Calc
        /// guards against this.
        /// </summary>
        private ReconciliationDataViewModel ReconciliationDataViewModel => DataViewModel as ReconciliationDataViewModel;

        public ReconciliationView()
        {
            InitializeComponent();
            // Must be set before any footer is calculated, since every account footer and label
            // reads it. Account types in this list add outstanding cheques and deduct outstanding
            // deposits.
            _debitType = new List<short> { 1, 5, 6, 9 };
            totalAmountDebit.Calc += totalAmountDebit_Calc;
            totalAmountCredit.Calc += totalAmountCredit_Calc;
            balance.Calc += balance_Calc;
            outstandingChequesBalance.Calc += outstandingChequesBalance_Calc;
            subTotal.Calc += subTotal_Calc;
            outstandingDepositBalance.Calc += outstandingDepositBalance_Calc;
            endBalance.Calc += endBalance_Calc;
            NetFooterDisplaySecondLine.Calc += NetFooterDisplaySecondLine_Calc;
            NetFooterDisplayFirstLine.Calc += NetFooterDisplayFirstLine_Calc;
            BalanceDate.Calc += BalanceDate_Calc;
        }

        private void BalanceDate_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Leaves CalculationOutput untouched when no reconciliation view model is bound; "d"
            // formats the statement date as the culture's short date.
            if (ReconciliationDataViewModel != null)
            {
                e.CalculationOutput = $"AccountRight Balance On {ReconciliationDataViewModel.StatementDate:d}:";
            }
        }

        private void NetFooterDisplayFirstLine_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Labels are filled in only for account groupings; other group levels keep their
            // default output.
            if (e.Group.Name is RFReconciliationAccountGroupingDataModel)
            {
                var accountGroup = (RFReconciliationAccountGroupingDataModel)e.Group.Name;
                e.CalculationOutput = GetFooterLabel((short)accountGroup.AccountType, 0);
            }
        }

        private void NetFooterDisplaySecondLine_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group.Name is RFReconciliationAccountGroupingDataModel)
            {
                var accountGroup = (RFReconciliationAccountGroupingDataModel)e.Group.Name;
                // Same as the first line, but asks GetFooterLabel for footer type 1.
                e.CalculationOutput = GetFooterLabel((short)accountGroup.AccountType, 1);
            }
        }

        /// <summary>
        /// The end balance combines all three Sum fields. With balance 1000, cheques 200 and
        /// deposits 50, a type in _debitType gives 1000 + 200 - 50 = 1150, and any other type gives
        /// 1000 - 200 + 50 = 850.
        /// </summary>
        private void endBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group.Name is RFReconciliationAccountGroupingDataModel)
            {
                var accountGroup = (RFReconciliationAccountGroupingDataModel)e.Group.Name;
                decimal total = 0;
                if (_debitType.Contains(accountGroup.AccountType))
                {
                    total = Sum(e.Group, "BalancePayment") + Sum(e.Group, "OutStandingCheque") - Sum(e.Group, "OutStandingDeposit");
                }
                else
                {
                    total = Sum(e.Group, "BalancePayment") - Sum(e.Group, "OutStandingCheque") + Sum(e.Group, "OutStandingDeposit");
                }
                // Foreign-currency accounts use the "N" format, a grouped number with no currency
                // symbol; all others go through FormatCurrency.
                e.CalculationOutput = accountGroup.IsForeign ? total.ToString("N") : total.FormatCurrency(false);
            }
        }

        private void outstandingDepositBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group.Name is RFReconciliationAccountGroupingDataModel)
            {
                var accountGroup = (RFReconciliationAccountGroupingDataModel)e.Group.Name;

                decimal total = Sum(e.Group, "OutStandingDeposit");
                e.CalculationOutput = accountGroup.IsForeign ? total.ToString("N") : total.FormatCurrency(false);
            }
        }

        /// <summary>
        /// The subtotal is the end balance without the outstanding-deposit term. With balance 1000
        /// and cheques 200 it is 1200 for types in _debitType and 800 otherwise.
        /// </summary>
        private void subTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group.Name is RFReconciliationAccountGroupingDataModel)
            {
                var accountGroup = (RFReconciliationAccountGroupingDataModel)e.Group.Name;
                decimal total = 0;
                if (_debitType.Contains(accountGroup.AccountType))
                {
                    total = Sum(e.Group, "BalancePayment") + Sum(e.Group, "OutStandingCheque");
                }
                else
                {
                    total = Sum(e.Group, "BalancePayment") - Sum(e.Group, "OutStandingCheque");
                }
                e.CalculationOutput = accountGroup.IsForeign ? total.ToString("N") : total.FormatCurrency(false);
            }
        }

        /// <summary>
        /// Shows the outstanding cheque total as summed; the type-dependent sign is applied only in
        /// subTotal and endBalance.
        /// </summary>
        private void outstandingChequesBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group.Name is RFReconciliationAccountGroupingDataModel)
            {
                var accountGroup = (RFReconciliationAccountGroupingDataModel)e.Group.Name;

                decimal total = Sum(e.Group, "OutStandingCheque");
                e.CalculationOutput = accountGroup.IsForeign ? total.ToString("N") : total.FormatCurrency(false);
            }
        }

        /// <summary>
        /// BalancePayment sums each record's GroupAmount, and a null amount counts as zero.
        /// </summary>
        private void balance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group.Name is RFReconciliationAccountGroupingDataModel)
            {
                var accountGroup = (RFReconciliationAccountGroupingDataModel)e.Group.Name;

                decimal total = Sum(e.Group, "BalancePayment");
                e.CalculationOutput = accountGroup.IsForeign ? total.ToString("N") : total.FormatCurrency(false);
            }
        }

        /// <summary>
        /// FooterType 0 is the first label line and 1 the second. The wording depends on whether
        /// accountType is in _debitType, and any other FooterType gives an empty label.
        /// </summary>
        private string GetFooterLabel(short accountType, int FooterType)
        {
            switch (FooterType)
            {
                case 0:
                    if (!_debitType.Contains(accountType))
                    {
                        return "Subtract: Outstanding Charges:";
                    }
                    return "Add: Outstanding Cheques:";
                case 1:
                    if (!_debitType.Contains(accountType))
                    {
                        return "Add: Outstanding Payment:";
                    }
                    return "Deduct: Outstanding Deposits:";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Walks the group depth-first, so a footer on an outer group totals records in all nested
        /// subgroups. A null or empty group yields zero. Items that are neither groups nor
        /// RFReconciliationDataModel are skipped, and an unrecognised field name adds nothing.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal result = decimal.Zero;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    result += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFReconciliationDataModel)
                {
                    var model = (RFReconciliationDataModel)item;
                    // BalancePayment counts every record. The other two fields count only records
                    // whose ReconcileType matches: 2 or 6 for cheques, 1 or 5 for deposits.
                    if (fieldName == "BalancePayment")
                    {
                        result += model.GroupAmount.GetValueOrDefault();
                    }
                    else if (fieldName == "OutStandingCheque" && (model.ReconcileType == 2 || model.ReconcileType == 6))
                    {
                        // Deposit and Withdraw are added with each null treated as zero, so a
                        // record with only one of them filled contributes that amount.
                        result += (model.Deposit.GetValueOrDefault() + model.Withdraw.GetValueOrDefault());
                    }
                    else if (fieldName == "OutStandingDeposit" && (model.ReconcileType == 1 || model.ReconcileType == 5))
                    {
                        result += (model.Deposit.GetValueOrDefault() + model.Withdraw.GetValueOrDefault());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// This type-group footer totals Withdraw over the group's direct items. The foreach casts
        /// each item, so every item must be an RFReconciliationDataModel; a nested group would
        /// throw InvalidCastException.
        /// </summary>
        private void totalAmountCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (e.Group.Name is RFReconciliationTypeGroupingDataModel)
            {
                var typeGroup = (RFReconciliationTypeGroupingDataModel)e.Group.Name;

                decimal total = 0;
                foreach (RFReconciliationDataModel data in e.Group.Items)
                {
                    total += data.Withdraw.GetValueOrDefault();
                }
                // Non-foreign totals here use "c", the current culture's currency format, rather
                // than the FormatCurrency call the account footers use.
                e.CalculationOutput = typeGroup.IsForeign ? total.ToString("N") : total.ToString("c");
            }
        }

        /// <summary>
        /// Mirrors totalAmountCredit_Calc but sums Deposit instead of Withdraw.
        /// </summary>
        private void totalAmountDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (e.Group.Name is RFReconciliationTypeGroupingDataModel)
            {
                var typeGroup = (RFReconciliationTypeGroupingDataModel)e.Group.Name;

                decimal total = 0;
                foreach (RFReconciliationDataModel data in e.Group.Items)
                {
                    total += data.Deposit.GetValueOrDefault();
                }
                e.CalculationOutput = typeGroup.IsForeign ? total.ToString("N") : total.ToString("c");
            }
        }

        #region drilldown functions

        /// <summary>
        /// A cell is clickable only in the listed columns and only when its value is present,
        /// except DateOccurred, which is always enabled. Anything other than an
        /// RFReconciliationDataModel is never clickable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFReconciliationDataModel;
            if (model == null)
                return false;

            switch (columnName)
            {
                case "Identifier":
                    return !string.IsNullOrEmpty(model.Identifier);
                case "DateOccurred":
                    return true;
                case "MemoOrPayee":
                    return !string.IsNullOrEmpty(model.MemoOrPayee);
                case "Deposit":
                    return model.Deposit.HasValue;
                case "Withdraw":
                    return model.Withdraw.HasValue;
                case "ReconciledDate":
                    return model.ReconciledDate.HasValue;
                case "Memo":
                    return !string.IsNullOrEmpty(model.Memo);
                case "Name":
                    return !string.IsNullOrEmpty(model.Name);
                case "Payee":
                    return !string.IsNullOrEmpty(model.Payee);
                case "AllocationMemo":
                    return !string.IsNullOrEmpty(model.AllocationMemo);
                default:
                    return false;
            }
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFReconciliationDataModel model = null;
                string ColumnName = string.Empty;
                // Returns when the base class cannot resolve the click into a column name and
                // model.
                if (!GetDrilldownCellDetails(drillDownArgs, out ColumnName, out model))
                {
                    return;
                }

                // Repeats the enable check so that a click on an empty or unlisted cell opens
                // nothing.
                if (!IsCellDrilldownEnable(ColumnName, model))
                {
                    return;
                }
                // RecordID is read with .Value, so any record that reaches this point must carry
                // one.
                App.RFDataViewModelFactory.ShowBusinessEventUIView(model.RecordID.Value);
            }
        }
        #endregion

        /// <summary>
        /// Account type codes that use the debit-side signs and label wording; assigned once in the
        /// constructor.
        /// </summary>
        private List<short> _debitType;
    }
}
