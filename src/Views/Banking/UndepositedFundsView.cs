/*
 * Backs the undeposited funds report view. Four group footer fields show totals computed by
 * walking each group's items, the header shows an as-of date and period-13 note, and data cells
 * can open the business event behind a row. CalcSum and CalcCount recurse through nested
 * CollectionViewGroup levels, so a footer at any grouping depth covers every record beneath it.
 * Their selected variants count only records whose Deposited value equals "X". Amounts are
 * formatted as currency in the current culture, and counts as plain integers.
 */
using System;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.App;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    /// <summary>
    ///     Represents the UI for the Undeposited Funds Report with dependence in MVC framework
    /// </summary>
    public partial class UndepositedFundsView : ReportView
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="T:Banking.UndepositedFundsView" /> class.
        /// </summary>
        public UndepositedFundsView()
            : base()
        {
            InitializeComponent();

            // Each footer field has its own handler. The two selected totals reuse the same tree
            // walks with selectedOnly set.
            this.totalAmount.Calc += this.OnSumTotalAmount;
            this.totalItems.Calc += this.OnSumTotalItems;
            this.totalSelectedAmount.Calc += this.OnSumTotalSelectedAmount;
            this.totalSelectedItems.Calc += this.OnSumTotalSelectedItems;
        }

        /// <summary>
        ///     Gets the data view model.
        /// </summary>
        protected new UndepositedFundsDataViewModel DataViewModel =>
            base.DataViewModel as UndepositedFundsDataViewModel;

        /// <summary>
        /// Sums Amount over every record under the group at any depth, treating a null Amount as 0
        /// and skipping items that are neither groups nor records. Example: a group holding a
        /// subgroup with records of 10 (Deposited "X") and 5, plus a record with no amount, sums to
        /// 15, or to 10 with selectedOnly.
        /// </summary>
        private decimal CalcSum(CollectionViewGroup group, bool selectedOnly = false)
        {
            if ((group == null) || (group.Items.Count == 0))
            {
                return decimal.Zero;
            }

            decimal groupSum = 0;

            foreach (var item in group.Items)
            {
                var data = item as CollectionViewGroup;
                var itemData = item as RFUndepositedFundsDataModel;

                if (null != data)
                {
                    groupSum += CalcSum(data, selectedOnly);
                }
                else if (null != itemData)
                {
                    // Only a Deposited value equal to "X" counts as selected; every other value is
                    // left out of the selected totals.
                    if (!selectedOnly || (itemData.Deposited.Equals("X")))
                    {
                        groupSum += itemData.Amount ?? 0;
                    }
                }
            }

            return groupSum;
        }

        /// <summary>
        /// Mirrors CalcSum but counts records instead of adding amounts. The example above gives 3,
        /// or 1 with selectedOnly.
        /// </summary>
        private int CalcCount(CollectionViewGroup group, bool selectedOnly = false)
        {
            if ((group == null) || (group.Items.Count == 0))
            {
                return 0;
            }

            int groupCount = 0;

            foreach (var item in group.Items)
            {
                var data = item as CollectionViewGroup;
                var itemData = item as RFUndepositedFundsDataModel;

                if (null != data)
                {
                    groupCount += CalcCount(data, selectedOnly);
                }
                else if (null != itemData)
                {
                    if (!selectedOnly || (itemData.Deposited.Equals("X")))
                    {
                        groupCount++;
                    }
                }
            }

            return groupCount;
        }

        private void OnSumTotalAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal tempSum = 0;

            if (e.Group != null)
            {
                tempSum = CalcSum(e.Group);
            }

            // The "c" format uses the current culture's currency, so a missing or empty group
            // shows a zero amount rather than a blank.
            e.CalculationOutput = tempSum.ToString("c");
        }

        private void OnSumTotalItems(object sender, GroupFooterTextCalcEventArgs e)
        {
            int tempCount = 0;

            if (e.Group != null)
            {
                tempCount = CalcCount(e.Group);
            }

            // The "#0" format always prints at least one digit, so zero shows as 0.
            e.CalculationOutput = tempCount.ToString("#0");
        }

        private void OnSumTotalSelectedAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal tempSum = 0;

            if (e.Group != null)
            {
                tempSum = CalcSum(e.Group, true);
            }

            e.CalculationOutput = tempSum.ToString("c");
        }

        private void OnSumTotalSelectedItems(object sender, GroupFooterTextCalcEventArgs e)
        {
            int tempCount = 0;

            if (e.Group != null)
            {
                tempCount = CalcCount(e.Group, true);
            }

            e.CalculationOutput = tempCount.ToString("#0");
        }

        /// <summary>
        ///     Set report fields base on the data view model.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Acts only when an UndepositedFundsDataViewModel is attached. The date uses the
            // current culture's short date pattern; without an AsOf value the field reads "As of "
            // with nothing after it.
            if (DataViewModel != null &&
                DataViewModel != null)
            {
                this.ReportDateRangeField.Visibility = Visibility.Visible;
                var temp                             = DataViewModel;
                var asOfDate                         = temp.AsOf.HasValue ? temp.AsOf.Value.ToShortDateString() : string.Empty;
                this.ReportDateRangeField.Text       = $"As of {asOfDate}";
                SetPeriod13Note(temp.Has13PeriodTransaction);
            }
        }

        /// <summary>
        ///     Determins if cell is able to see drilldown.
        /// </summary>
        /// <param name="columnName">Column name of cell dataitem/textblock.</param>
        /// <param name="dataModel">Data model attached to the cell.</param>
        /// <returns>True if drilldown is able to show, other wise false.</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dataItem = dataModel as RFUndepositedFundsDataModel;

            if (dataItem == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "P13Mark":
                case "Identifer":
                case "PayeeName":
                case "ViewDateOccured":
                case "Memo":
                case "PaymentMethod":
                case "Amount":
                case "PaymentNotes":
                case "ChequeNumber":
                case "CreditCardNumber":
                case "CreditCardName":
                case "AuthorisationCode":
                    // P13Mark is clickable only for records dated in period 13, and the listed
                    // text columns only when non-empty. Identifer, ViewDateOccured and Amount are
                    // clickable on every record, and unlisted columns never are.
                    if ((columnName == "P13Mark" && !dataItem.DateOccurredIs13Period) ||
                        (columnName == "Memo" && string.IsNullOrEmpty(dataItem.Memo)) ||
                        (columnName == "PaymentMethod" && string.IsNullOrEmpty(dataItem.PaymentMethod)) ||
                        (columnName == "PayeeName" && string.IsNullOrEmpty(dataItem.PayeeName)) ||
                        (columnName == "PaymentNotes" && string.IsNullOrEmpty(dataItem.PaymentNotes)) ||
                        (columnName == "CreditCardNumber" && string.IsNullOrEmpty(dataItem.CreditCardNumber)) ||
                        (columnName == "CreditCardName" && string.IsNullOrEmpty(dataItem.CreditCardName)) ||
                        (columnName == "AuthorisationCode" && string.IsNullOrEmpty(dataItem.AuthorisationCode)) ||
                        (columnName == "ChequeNumber" && string.IsNullOrEmpty(dataItem.ChequeNumber)))
                    {
                        return false;
                    }

                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        ///     Invert by the drilldown event, handle the drilldown events for any drilldown fire.
        /// </summary>
        /// <param name="drillDownArgs">Drilldown event argument with drilled data.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data record clicks are handled. The cell must pass IsCellDrilldownEnable before
            // the business event with the row's BusinessEventId opens; other drilldown types do
            // nothing.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFUndepositedFundsDataModel modelAttached = null;
                string columnName = string.Empty;
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out modelAttached))
                {
                    return;
                }

                if (!IsCellDrilldownEnable(columnName, modelAttached))
                {
                    return;
                }

                RFDataViewModelFactory.ShowBusinessEventUIView(modelAttached.BusinessEventId);
            }
        }
    }
}
