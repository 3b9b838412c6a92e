/*
 * Drives a payables reconciliation summary grid whose rows are grouped into nested
 * CollectionViewGroups. The constructor wires each footer's Calc event to a handler that walks the
 * group, sums one amount per row and formats it as currency, or through RFDataViewModelFactory's
 * foreign-currency formatting when multi-currency is on. Period percentages divide a period sum by
 * the group's total due, and the balance footers compare the total due with an account balance
 * taken from a single row. Each row is flagged as not using original currency as it loads, and the
 * footer handlers read that flag to choose a currency. Column headers come from the data view
 * model, and drilldown is allowed only on cells that have content before being handed to that view
 * model.
 */
#region

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    public partial class PayablesReconciliationSummaryView
    {
        /// <summary>
        /// Casts the base DataViewModel, so this is null when the context is unset or of another
        /// type; SetBaseReportFields checks for that before reading it.
        /// </summary>
        private PayablesReconciliationSummaryDataViewModel PayablesDataViewModel
        {
            get { return DataViewModel as PayablesReconciliationSummaryDataViewModel; }
        }

        public PayablesReconciliationSummaryView()
        {
            // Must run before the subscriptions below, because the named grid, footer and column
            // elements are created by InitializeComponent and would be null before it.
            InitializeComponent();

            // LoadingRow fires each time the DataGrid prepares a row for display, so the handler
            // below touches only rows that have actually been shown.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // These four footers are visible only when UseMultiCurrency is false. The flag is read
            // once here, so a later change to it does not show or hide them.
            groupGrandTotal.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupGrandPercent.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupAccountBalance.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupOutOfBalance.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;

            // Footer text is produced on demand: each Calc event hands the handler a group, and
            // the handler writes its text into CalculationOutput.
            TotalAmount.Calc += TotalAmount_Calc;
            TotalPeriod1.Calc += TotalPeriod1_Calc;
            TotalPeriod2.Calc += TotalPeriod2_Calc;
            TotalPeriod3.Calc += TotalPeriod3_Calc;
            TotalPeriod4.Calc += TotalPeriod4_Calc;
            
            // Percentage footers reuse the same recursive sums as the total footers but divide by
            // the group's total due.
            PercentPeriod1.Calc += PercentPeriod1_Calc;
            PercentPeriod2.Calc += PercentPeriod2_Calc;
            PercentPeriod3.Calc += PercentPeriod3_Calc;
            PercentPeriod4.Calc += PercentPeriod4_Calc;

            // Balance footers use AmountBalanceCalc, which picks a single row's balance rather
            // than summing.
            footerBalance.Calc += footerBalance_Calc;
            footerOutOfBalance.Calc += footerOutOfBalance_Calc;
        }
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Any grid item that is not a summary model is left untouched.
            var t = e.Row.Item as RFPayablesAgeingSummaryDataModel;
            if (t == null)
            {
                return;
            }

            // Every loaded row is reset to false, so a footer handler that samples such a row
            // formats with a null currency rather than the row's own Currency.
            t.IsUsingOriginalCurrency = false;
        }
        
        protected override void SetBaseReportFields()
        {
            // Nothing is set when the context is not the payables summary view model.
            if (PayablesDataViewModel != null)
            {
                // The report date shown is the view model's AsOf value.
                SetReportDateField(PayablesDataViewModel.AsOf.Value);

                // Period titles are indexed from 0, so index 0 labels the first period column and
                // index 3 the fourth; GetColumn(this) resolves the actual grid column for this
                // view.
                colperiod1.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(0);
                colperiod2.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(1);
                colperiod3.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(2);
                colperiod4.GetColumn(this).Header = PayablesDataViewModel.GetPeriodTitle(3);

                // Custom list and custom field columns take their headers from the view model in
                // the same zero-based way, three of each.
                colCustomList1.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(0);
                colCustomList2.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(1);
                colCustomList3.GetColumn(this).Header = PayablesDataViewModel.GetCustomListTitle(2);
                colCustomField1.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(0);
                colCustomField2.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(1);
                colCustomField3.GetColumn(this).Header = PayablesDataViewModel.GetCustomFieldTitle(2);
                                
            }
        }
     
        /// <summary>
        /// Sums TotalAmountDue across the whole group, nested subgroups included, then formats it
        /// with "c" under the current culture. In multi-currency mode that text is replaced with
        /// the factory's formatting, based on a sample row.
        /// </summary>
        private void TotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal total = TotalCalc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The sample row is the group's first item if it is a model, otherwise the first
                // item of its first subgroup. Only one level down is searched, so with deeper
                // nesting t stays null and the "c" text is kept.
                RFPayablesAgeingSummaryDataModel t = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (t != null)
                {
                    // A row still using original currency formats the total in its own Currency;
                    // otherwise null is passed, leaving the currency choice to the factory.
                    e.CalculationOutput = t.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(t.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Same pattern as the total footer, applied to the Period1 sum.
        /// </summary>
        private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = TotalPeriod1Calc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                RFPayablesAgeingSummaryDataModel t = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (t != null)
                {
                    e.CalculationOutput = t.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(t.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Same pattern as the total footer, applied to the Period2 sum.
        /// </summary>
        private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = TotalPeriod2Calc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                RFPayablesAgeingSummaryDataModel t = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (t != null)
                {
                    e.CalculationOutput = t.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(t.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Same pattern as the total footer, applied to the Period3 sum.
        /// </summary>
        private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = TotalPeriod3Calc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                RFPayablesAgeingSummaryDataModel t = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (t != null)
                {
                    e.CalculationOutput = t.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(t.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Same pattern as the total footer, applied to the Period4 sum.
        /// </summary>
        private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = TotalPeriod4Calc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                RFPayablesAgeingSummaryDataModel t = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (t != null)
                {
                    e.CalculationOutput = t.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(t.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Walks the group twice, once for Period1 and once for TotalAmountDue, then lets
        /// CalculationUtility.CalcPercentage format the ratio. For example, sums of 250 and 1000
        /// are passed as (250, 1000). No currency conversion is applied here.
        /// </summary>
        private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var period1Percentage = TotalPeriod1Calc(e.Group);
            var total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(period1Percentage, total);
        }

        /// <summary>
        /// Period2 share of the group's total due, computed the same way as Period1.
        /// </summary>
        private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var period2Percentage = TotalPeriod2Calc(e.Group);
            var total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(period2Percentage, total);
        }

        /// <summary>
        /// Period3 share of the group's total due, computed the same way as Period1.
        /// </summary>
        private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var period3Percentage = TotalPeriod3Calc(e.Group);
            var total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(period3Percentage, total);
        }

        /// <summary>
        /// Period4 share of the group's total due, computed the same way as Period1.
        /// </summary>
        private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var period4Percentage = TotalPeriod4Calc(e.Group);
            var total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(period4Percentage, total);
        }
        
        /// <summary>
        /// Recursive sum of Period1. A null or empty group yields 0, subgroups are summed
        /// recursively, and items of any other type are ignored. For example, a group holding
        /// subgroup [100, 50] and a row of 30 gives 180.
        /// </summary>
        private decimal TotalPeriod1Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var total = new decimal();
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod1Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).Period1;
                }
            }
            return total;
        }

        /// <summary>
        /// Recursive sum of Period2, with the same null, empty and nesting rules as
        /// TotalPeriod1Calc.
        /// </summary>
        private decimal TotalPeriod2Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var total = new decimal();
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod2Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).Period2;
                }
            }
            return total;
        }

        /// <summary>
        /// Recursive sum of Period3, with the same null, empty and nesting rules as
        /// TotalPeriod1Calc.
        /// </summary>
        private decimal TotalPeriod3Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var total = new decimal();
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod3Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).Period3;
                }
            }
            return total;
        }

        /// <summary>
        /// Recursive sum of Period4, with the same null, empty and nesting rules as
        /// TotalPeriod1Calc.
        /// </summary>
        private decimal TotalPeriod4Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var total = new decimal();
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod4Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).Period4;
                }
            }
            return total;
        }

        /// <summary>
        /// Recursive sum of TotalAmountDue. It is used by the total footer, all four percentage
        /// footers and the out-of-balance footer.
        /// </summary>
        private decimal TotalCalc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var total = new decimal();
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalCalc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total += (item as RFPayablesAgeingSummaryDataModel).TotalAmountDue;
                }
            }
            return total;
        }

        /// <summary>
        /// Unlike the sums, this yields one AccountBalance value rather than a total. In a group of
        /// rows it returns the first row's balance at once.
        /// </summary>
        private decimal AmountBalanceCalc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var total = new decimal();
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    // Assignment, not addition: across several subgroups each result overwrites
                    // the last. For example, subgroups whose first rows hold 500 and 300 give 300.
                    total = AmountBalanceCalc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesAgeingSummaryDataModel)
                {
                    total = (item as RFPayablesAgeingSummaryDataModel).AccountBalance;
                    // Returning here stops at the first row, so later rows in the same group are
                    // never read.
                    return total;
                }
            }
            return total;
        }

        /// <summary>
        /// Shows the single balance chosen by AmountBalanceCalc, formatted the same way as the
        /// total footers.
        /// </summary>
        private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var balance = AmountBalanceCalc(e.Group);
            e.CalculationOutput = balance.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                RFPayablesAgeingSummaryDataModel t = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (t != null)
                {
                    e.CalculationOutput = t.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(t.Currency, balance) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, balance);
                }
            }
        }

        private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var balance = AmountBalanceCalc(e.Group);
            // Total due minus the chosen balance. For example, 1200 due against a balance of 1000
            // gives 200; a balance above the total gives a negative amount.
            var outofbalance = TotalCalc(e.Group) - balance;
            e.CalculationOutput = outofbalance.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The sample row is found as in the other currency footers, and the out-of-balance
                // amount is formatted with that row's currency choice.
                var t = e.Group.Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFPayablesAgeingSummaryDataModel;
                if (t != null)
                {


                    e.CalculationOutput = t.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(t.Currency, outofbalance) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, outofbalance);
                }
            }
        }


        #region drill down
        /// <summary>
        /// Decides per cell whether drilldown is offered. Items that are not summary models are
        /// refused. The name and amount columns are always enabled, while identifier, date, custom,
        /// address, tax and last-transaction columns are enabled only when that field has a value.
        /// Any other column name returns false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(String columnName, Object dataModel)
        {
            var payablesModel = dataModel as RFPayablesAgeingSummaryDataModel;
            if (payablesModel == null)
            {
                return false;
            }

            switch (columnName)
            {

                case "CardName":
                case "TotalAmountDue":
                case "Period1":
                case "Period2":
                case "Period3":
                case "Period4":
                case "AvgDaysToPay":
                case "HighestBillAmount":
                case "HighestPayablesBalance":
                    return true;
                case "CardIdentifier":
                    return !String.IsNullOrEmpty(payablesModel.CardIdentifier);
                case "SupplierSince":
                    return payablesModel.SupplierSince.HasValue;
                case "LastPurchaseDate":
                    return payablesModel.LastPurchaseDate.HasValue;
                case "LastPaymentDate":
                    return payablesModel.LastPaymentDate.HasValue;
                case "CustomList1":
                    return !String.IsNullOrEmpty(payablesModel.CustomList1);
                case "CustomList2":
                    return !String.IsNullOrEmpty(payablesModel.CustomList2);
                case "CustomList3":
                    return !String.IsNullOrEmpty(payablesModel.CustomList3);
                case "CustomField1":
                    return !String.IsNullOrEmpty(payablesModel.CustomField1);
                case "CustomField2":
                    return !String.IsNullOrEmpty(payablesModel.CustomField2);
                case "CustomField3":
                    return !String.IsNullOrEmpty(payablesModel.CustomField3);
                case "Address1Contact":
                    return !String.IsNullOrEmpty(payablesModel.Address1Contact);
                case "Address1Phone1":
                    return !String.IsNullOrEmpty(payablesModel.Address1Phone1);
                case "Address1Address":
                    return !String.IsNullOrEmpty(payablesModel.Address1Address);
                case "Address1Email":
                    return !String.IsNullOrEmpty(payablesModel.Address1Email);
                case "Address2Contact":
                    return !String.IsNullOrEmpty(payablesModel.Address2Contact);
                case "Address2Phone1":
                    return !String.IsNullOrEmpty(payablesModel.Address2Phone1);
                case "Address2Address":
                    return !String.IsNullOrEmpty(payablesModel.Address2Address);
                case "Address2Email":
                    return !String.IsNullOrEmpty(payablesModel.Address2Email);
                case "TaxIdNumber":
                    return !String.IsNullOrEmpty(payablesModel.TaxIdNumber);
                case "LastPurchaseIdentifier":
                    return !String.IsNullOrEmpty(payablesModel.LastPurchaseIdentifier);
                case "LastPaymentIdentifier":
                    return !String.IsNullOrEmpty(payablesModel.LastPaymentIdentifier);
            }
            return false;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {

            // Only data-record drilldowns carrying record arguments are handled; all other
            // drilldown types are ignored.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string columnName;
                RFPayablesAgeingSummaryDataModel payablesModel;
                // Extracts the clicked column name and row model; when that fails, nothing
                // happens.
                if (!GetDrilldownCellDetails<RFPayablesAgeingSummaryDataModel>(drillDownArgs, out columnName, out payablesModel))
                {
                    return;
                }

                // Applies the same rule as the cell-enabling check again, so a cell that would not
                // offer drilldown cannot trigger one here.
                if (!IsCellDrilldownEnable(columnName, payablesModel))
                {
                    return;
                }

                // The view model decides what the drilldown opens, based on the column name and
                // the row.
                PayablesDataViewModel.DrillDown(columnName, payablesModel);
            }
        }
        #endregion

        /// <summary>
        /// Runs the base handling first, then refreshes group styles with false only when the
        /// report's view properties are of the payables reconciliation type.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            if (PayablesDataViewModel.ReportDataViewProperties is PayablesReconciliationSummaryDataViewProperties)
            {
                UpdateGroupStyles(false);
            }
        }
    }
}
