/*
 * Drives a receivables reconciliation detail report grid. It sets column headers from the data
 * view model, wires footer calculators for grouped rows, and sends cell and group-header clicks to
 * customer cards, business events or a transaction search. Each footer Calc handler sums a per-row
 * value, either over the group's direct rows or, through the recursive *Calc helpers, over every
 * row in nested subgroups. It then formats the result as culture currency or, when multi-currency
 * is on, through the factory's foreign-currency formatter using a sample row from the group.
 * OnReportDrilldown checks IsCellDrilldownEnable before it opens anything, so a column must be
 * allowed there first. When the data context changes, the grand total and percent footers are
 * shown or hidden again from the report's HideFooterTotal setting.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Reports;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using RFViewModels = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for ReceivablesReconciliationDetailView.xaml
    /// </summary>
    public partial class ReceivablesReconciliationDetailView
    {
        #region Properties
        /// <summary>
        /// Typed access to the inherited DataViewModel. The as-cast yields null when no model is
        /// bound or the model is of another type, so callers test for null before they use it.
        /// </summary>
        private ReceivablesReconciliationDetailDataViewModel ReceivablesDataViewModel
        {
            get
            {
                return DataViewModel as ReceivablesReconciliationDetailDataViewModel;
            }
        }        
        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates a Receivables Reconciliation view
        /// </summary>
        public ReceivablesReconciliationDetailView()
        {
            // InitializeComponent must run first, because it creates the named grid, group footers
            // and footer fields that the lines below subscribe to or configure.
            this.InitializeComponent();

            // Every row the grid prepares passes through ReportDataListView_LoadingRow, which
            // resets the row's currency flag that the multi-currency footer formatting later
            // reads.
            this.ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // The four group footers start visible only when multi-currency is off. Whenever
            // report settings are found, OnViewDataContextChanged later overrides the grand total
            // and grand percent footers, so in that case only the account balance and
            // out-of-balance footers keep the choice made here.
            groupGrandTotal.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupGrandPercent.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupAccountBalance.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            groupOutOfBalance.GroupFooterVisiblity = !RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;

            // TotalPeriodN_Calc sums only the items directly inside a group. The GrandTotal
            // handlers below use the recursive helpers instead, which descend into nested
            // subgroups.
            this.TotalPeriod1.Calc += TotalPeriod1_Calc;
            this.TotalPeriod2.Calc += TotalPeriod2_Calc;
            this.TotalPeriod3.Calc += TotalPeriod3_Calc;
            this.TotalPeriod4.Calc += TotalPeriod4_Calc;
            this.GrandTotalAmount.Calc += GrandTotalAmount_Calc;
            this.GrandTotalPeriod1.Calc += GrandTotalPeriod1_Calc;
            this.GrandTotalPeriod2.Calc += GrandTotalPeriod2_Calc;
            this.GrandTotalPeriod3.Calc += GrandTotalPeriod3_Calc;
            this.GrandTotalPeriod4.Calc += GrandTotalPeriod4_Calc;

            // Each percent footer passes a period's recursive sum and the recursive BalanceDue sum
            // of the same group to CalculationUtility.CalcPercentage. These footers have no
            // multi-currency branch.
            PercentPeriod1.Calc += PercentPeriod1_Calc;
            PercentPeriod2.Calc += PercentPeriod2_Calc;
            PercentPeriod3.Calc += PercentPeriod3_Calc;
            PercentPeriod4.Calc += PercentPeriod4_Calc;
            

            // The balance footer shows an account balance taken from a row of the group. The
            // out-of-balance footer shows the summed BalanceDue minus that balance.
            footerBalance.Calc += footerBalance_Calc;
            footerOutOfBalance.Calc += footerOutOfBalance_Calc;
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised as the DataGrid prepares each row for display. The handler only touches rows that
        /// hold a receivables data model.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Items of any other type are returned from untouched, so the flag below is set only
            // on real data rows.
            if (!(e.Row.Item is RFReceivablesReconciliationDetailDataModel dataModel))
            {
                return;
            }

            // ReceivablesReconciliationDetail.txt is using calculated income variable, setting it to false for now.
            dataModel.IsUsingOriginalCurrency = false;
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Fills in the report headers and footers
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // With no receivables view model bound, the report date and all header assignments are
            // skipped and the existing headers stay in place.
            if (ReceivablesDataViewModel != null)
            {
                // AsOf is nullable. Reading Value on an empty one throws
                // InvalidOperationException, so a bound view model must carry an as-of date by the
                // time this runs.
                SetReportDateField(ReceivablesDataViewModel.AsOf.Value);
                // Headers come from zero-based indexes into the view model. Period titles 0 to 3
                // go to colperiod1 to colperiod4, and custom list and custom field titles 0 to 2
                // go to their columns 1 to 3. GetColumn(this) resolves each column against this
                // view before its Header is set.
                this.colperiod1.GetColumn(this).Header = this.ReceivablesDataViewModel.GetPeriodTitle(0);
                this.colperiod2.GetColumn(this).Header = this.ReceivablesDataViewModel.GetPeriodTitle(1);
                this.colperiod3.GetColumn(this).Header = this.ReceivablesDataViewModel.GetPeriodTitle(2);
                this.colperiod4.GetColumn(this).Header = this.ReceivablesDataViewModel.GetPeriodTitle(3);
                this.colCustomList1.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomListTitle(0);
                this.colCustomList2.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomListTitle(1);
                this.colCustomList3.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomListTitle(2);
                this.colCustomField1.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomFieldTitle(0);
                this.colCustomField2.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomFieldTitle(1);
                this.colCustomField3.GetColumn(this).Header = this.ReceivablesDataViewModel.GetCustomFieldTitle(2);
            }
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Sums Period1Detail over the group's direct items. Cast requires every such item to
            // be a data row, so this suits groups whose children are rows rather than subgroups.
            // Example: rows of 120.00 and 80.50 give 200.50.
            decimal total = (from a in e.Group.Items.Cast<RFReceivablesReconciliationDetailDataModel>() select a.Period1Detail).Sum();

#pragma warning disable S3267 // Simplify query with .Select

            // Under multi-currency a sample row decides the formatting. It is the group's first
            // item when that is a row; otherwise the first item is treated as a
            // CollectionViewGroup, and its first item is used, one level down only.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    // IsUsingOriginalCurrency chooses whether the row's own Currency or null is
                    // handed to the formatter. Rows that went through LoadingRow carry false, so
                    // they take the null branch.
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    // Returning here stops the plain currency text below from replacing the
                    // formatted amount.
                    return;
                }
            }

            // Used when multi-currency is off or no sample row was found. The standard "c" format
            // follows the current culture, so under an en-US culture 200.5 becomes $200.50.
            e.CalculationOutput = total.ToString("c");
#pragma warning restore S3267 // Simplify query with .Select
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Same flow as TotalPeriod1_Calc but over Period2Detail: the group's direct rows only,
            // sample-row formatting under multi-currency, and culture currency text otherwise.
            decimal total = (from a in e.Group.Items.Cast<RFReceivablesReconciliationDetailDataModel>() select a.Period2Detail).Sum();

#pragma warning disable S3267 // Simplify query with .Select
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }

            e.CalculationOutput = total.ToString("c");
#pragma warning restore S3267 // Simplify query with .Select
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Same flow as TotalPeriod1_Calc over Period3Detail, summing only the rows directly
            // inside the group.
            decimal total = (from a in e.Group.Items.Cast<RFReceivablesReconciliationDetailDataModel>() select a.Period3Detail).Sum();

#pragma warning disable S3267 // Simplify query with .Select
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }

            e.CalculationOutput = total.ToString("c");
#pragma warning restore S3267 // Simplify query with .Select
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Same flow as TotalPeriod1_Calc over Period4Detail. Every direct item must be a data
            // row for the Cast to succeed.
            decimal total = (from a in e.Group.Items.Cast<RFReceivablesReconciliationDetailDataModel>() select a.Period4Detail).Sum();

#pragma warning disable S3267 // Simplify query with .Select
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }

            e.CalculationOutput = total.ToString("c");
#pragma warning restore S3267 // Simplify query with .Select
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void GrandTotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Takes the recursive BalanceDue sum over this group and all its subgroups. The plain
            // currency text is written first and remains the result unless multi-currency is on
            // and a sample row is found.
            decimal total = TotalCalc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The sample row is found the same way as in the period footers: the first direct
                // row, or else the first row of the first subgroup.
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    // This replaces the culture-formatted text set above, with the same sum routed
                    // through the foreign-currency formatter.
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void GrandTotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Unlike TotalPeriod1_Calc, this uses the recursive helper, so a group made of
            // subgroups totals every descendant row. Example: subgroups summing 100 and 40 give
            // 140.
            decimal total = TotalPeriod1Calc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void GrandTotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Recursive Period2Detail total. The culture currency text is written first and may be
            // replaced by the multi-currency formatting below.
            decimal total = TotalPeriod2Calc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void GrandTotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Recursive Period3Detail total, formatted the same way as the other grand total
            // footers.
            decimal total = TotalPeriod3Calc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void GrandTotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Recursive Period4Detail total, formatted the same way as the other grand total
            // footers.
            decimal total = TotalPeriod4Calc(e.Group);
            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Both sums are recursive over the same group, so the period is compared against the
            // balance it belongs to. Example: a period total of 250 and a balance total of 1000
            // are passed as 250 and 1000. A group with no items gives 0 for both.
            decimal period = TotalPeriod1Calc(e.Group);
            decimal total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(period, total);
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Period 2 share of the group's recursive BalanceDue total, computed the same way as
            // for period 1.
            decimal period = TotalPeriod2Calc(e.Group);
            decimal total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(period, total);
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Period 3 share of the group's recursive BalanceDue total.
            decimal period = TotalPeriod3Calc(e.Group);
            decimal total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(period, total);
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Period 4 share of the group's recursive BalanceDue total.
            decimal period = TotalPeriod4Calc(e.Group);
            decimal total = TotalCalc(e.Group);
            e.CalculationOutput = CalculationUtility.CalcPercentage(period, total);
        }

        /// <summary>
        /// prepares the period summary
        /// </summary>
        private decimal TotalPeriod1Calc(CollectionViewGroup @group)
        {
            // An absent or empty group totals 0 without iterating. This also ends the recursion
            // for empty subgroups.
            if (@group == null || @group.Items.Count == 0)
            {
                return 0;
            }

            decimal total = 0;
            // Items may mix nested CollectionViewGroups and data rows. Groups recurse, rows add
            // their Period1Detail, and any other item is skipped. Example: a row of 50 plus a
            // subgroup holding rows of 20 and 30 returns 100.
            foreach (var item in @group.Items)
            {
                if (item is CollectionViewGroup viewGroup)
                {
                    total += TotalPeriod1Calc(viewGroup);
                }
                else if (item is RFReceivablesReconciliationDetailDataModel viewModel)
                {
                    total += viewModel.Period1Detail;
                }
            }
            return total;
        }

        /// <summary>
        /// prepares the period summary
        /// </summary>
        private decimal TotalPeriod2Calc(CollectionViewGroup @group)
        {
            // An absent or empty group contributes 0.
            if (@group == null || @group.Items.Count == 0)
            {
                return 0;
            }

            decimal total = 0;
            // Recurses into subgroups and adds Period2Detail from each data row, so the result
            // covers every descendant row.
            foreach (var item in @group.Items)
            {
                if (item is CollectionViewGroup viewGroup)
                {
                    total += TotalPeriod2Calc(viewGroup);
                }
                else if (item is RFReceivablesReconciliationDetailDataModel viewModel)
                {
                    total += viewModel.Period2Detail;
                }
            }
            return total;
        }

        /// <summary>
        /// prepares the period summary
        /// </summary>
        private decimal TotalPeriod3Calc(CollectionViewGroup @group)
        {
            // An absent or empty group contributes 0.
            if (@group == null || @group.Items.Count == 0)
            {
                return 0;
            }

            decimal total = 0;
            // Recurses into subgroups and adds Period3Detail from each data row found at any
            // depth.
            foreach (var item in @group.Items)
            {
                if (item is CollectionViewGroup viewGroup)
                {
                    total += TotalPeriod3Calc(viewGroup);
                }
                else if (item is RFReceivablesReconciliationDetailDataModel viewModel)
                {
                    total += viewModel.Period3Detail;
                }
            }
            return total;
        }

        /// <summary>
        /// prepares the period summary
        /// </summary>
        private decimal TotalPeriod4Calc(CollectionViewGroup @group)
        {
            // An absent or empty group contributes 0.
            if (@group == null || @group.Items.Count == 0)
            {
                return 0;
            }

            decimal total = 0;
            // Recurses into subgroups and adds Period4Detail from each data row found at any
            // depth.
            foreach (var item in @group.Items)
            {
                if (item is CollectionViewGroup viewGroup)
                {
                    total += TotalPeriod4Calc(viewGroup);
                }
                else if (item is RFReceivablesReconciliationDetailDataModel viewModel)
                {
                    total += viewModel.Period4Detail;
                }
            }
            return total;
        }

        /// <summary>
        /// prepares the summary
        /// </summary>
        private decimal TotalCalc(CollectionViewGroup group)
        {
            // An absent or empty group yields 0. This recursive BalanceDue sum is shared by the
            // grand total, percent and out-of-balance footers.
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal total = 0;
            // Example: rows due 300 and 200 in one subgroup and 100 in another give 600 at the
            // parent group.
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup viewGroup)
                {
                    total += TotalCalc(viewGroup);
                }
                else if (item is RFReceivablesReconciliationDetailDataModel viewModel)
                {
                    total += viewModel.BalanceDue;
                }
            }
            return total;
        }

        /// <summary>
        /// get account totals
        /// </summary>
        private decimal AmountBalanceCalc(CollectionViewGroup group)
        {
            // An absent or empty group yields 0.
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal totalBalance = 0;
            // Unlike the summing helpers, this assigns rather than adds. The first data row met
            // supplies its AccountBalance and ends the loop, while each subgroup result replaces
            // the running value. Example: direct rows with balances 500 and 700 give 500, and
            // subgroups returning 300 then 900 give 900.
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup viewGroup)
                {
                    totalBalance = this.AmountBalanceCalc(viewGroup);
                }
                else if (item is RFReceivablesReconciliationDetailDataModel viewModel)
                {
                    totalBalance = viewModel.AccountBalance;
                    break;
                }
            }
            return totalBalance;
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The balance is a single row's AccountBalance picked by AmountBalanceCalc, not a sum
            // over rows.
            decimal total = AmountBalanceCalc(e.Group);

            e.CalculationOutput = total.ToString("c");

            // Under multi-currency the balance is re-formatted through the factory, using the same
            // sample-row lookup as the other footers.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Calculates the output
        /// </summary>
        private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Out-of-balance is the recursive BalanceDue total minus the account balance. Example:
            // rows due 300 and 200 with an account balance of 450 give 50. A negative result means
            // the account balance is larger than the summed dues.
            decimal totalBalance = AmountBalanceCalc(e.Group);
            decimal total = TotalCalc(e.Group) - totalBalance;

            e.CalculationOutput = total.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var dataModel = e.Group.Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel ?? (((System.Windows.Data.CollectionViewGroup)(e.Group.Items.FirstOrDefault())).Items.FirstOrDefault() as RFReceivablesReconciliationDetailDataModel);
                if (dataModel != null)
                {
                    e.CalculationOutput = dataModel.IsUsingOriginalCurrency ? RFDataViewModelFactory.GetForeignCurrencyAmount(dataModel.Currency, total) : RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                }
            }
        }

        /// <summary>
        /// Determines whether cell drilldown is enabled for the specified column and data model.
        /// </summary>
        /// <param name="columnName">The name of the report column.</param>
        /// <param name="dataModel">The associated data model or entity.</param>
        /// <returns>true if the drilldown action is available for the specified column and data model; otherwise, false.</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Anything that is not a receivables row can never be drilled into.
            if (!(dataModel is RFReceivablesReconciliationDetailDataModel m))
            {
#pragma warning disable S2583 // Conditionally executed code should be reachable
                return false;
#pragma warning restore S2583 // Conditionally executed code should be reachable
            }

            // Column names are matched as property paths. Fields of Summary are keyed as
            // "Summary.Field" strings built from nameof, so they must equal the column's path text
            // exactly. Most cases enable a cell only when its value is present, non-null or
            // non-zero.
            switch (columnName)
            {
                case nameof(RFReceivablesReconciliationDetailDataModel.Invoice):
                    return !string.IsNullOrEmpty(m.Invoice);
                case nameof(RFReceivablesReconciliationDetailDataModel.Date):
                    return m.Date != null;
                case nameof(RFReceivablesReconciliationDetailDataModel.BalanceDueString):
                    // Amount columns are judged by the underlying decimal rather than the display
                    // string, so a zero amount is not drillable.
                    return m.BalanceDue != 0;
                case nameof(RFReceivablesReconciliationDetailDataModel.Period1DetailString):
                    return m.Period1Detail != 0;
                case nameof(RFReceivablesReconciliationDetailDataModel.Period2DetailString):
                    return m.Period2Detail != 0;
                case nameof(RFReceivablesReconciliationDetailDataModel.Period3DetailString):
                    return m.Period3Detail != 0;
                case nameof(RFReceivablesReconciliationDetailDataModel.Period4DetailString):
                    return m.Period4Detail != 0;
                case nameof(RFReceivablesReconciliationDetailDataModel.OriginalAmountString):
                    return !string.IsNullOrEmpty(m.OriginalAmountString);
                case nameof(RFReceivablesReconciliationDetailDataModel.PaidToDateString):
                    return !string.IsNullOrEmpty(m.PaidToDateString);
                // Volume discount and average days to pay are drillable for every row, whatever
                // their values.
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.VolumeDiscount):
                    return true;
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.AvgDaysToPay):
                    return true;
                case nameof(RFReceivablesReconciliationDetailDataModel.HighestInvoiceAmountString):
                    return !string.IsNullOrEmpty(m.HighestInvoiceAmountString);
                case nameof(RFReceivablesReconciliationDetailDataModel.HighestReceivablesBalanceString):
                    return !string.IsNullOrEmpty(m.HighestReceivablesBalanceString);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CardName):
                    return !string.IsNullOrEmpty(m.Summary.CardName);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CardIdentifier):
                    return !string.IsNullOrEmpty(m.Summary.CardIdentifier);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomerTerms):
                    return !string.IsNullOrEmpty(m.Summary.CustomerTerms);
                case nameof(RFReceivablesReconciliationDetailDataModel.PromisedDate):
                    return m.PromisedDate != null;
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomerSince):
                    return m.Summary.CustomerSince != null;
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastSaleDate):
                    return m.Summary.LastSaleDate != null;
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastPaymentDate):
                    return m.Summary.LastPaymentDate != null;
                case nameof(RFReceivablesReconciliationDetailDataModel.ReferenceForCard):
                    return !string.IsNullOrEmpty(m.ReferenceForCard);
                case nameof(RFReceivablesReconciliationDetailDataModel.FormattedDueDate):
                    return !string.IsNullOrEmpty(m.FormattedDueDate);
                case nameof(RFReceivablesReconciliationDetailDataModel.InvoiceTerms):
                    return !string.IsNullOrEmpty(m.InvoiceTerms);
                case nameof(RFReceivablesReconciliationDetailDataModel.Category):
                    return !string.IsNullOrEmpty(m.Category);
                case nameof(RFReceivablesReconciliationDetailDataModel.CustomList1):
                    return !string.IsNullOrEmpty(m.CustomList1);
                case nameof(RFReceivablesReconciliationDetailDataModel.CustomList2):
                    return !string.IsNullOrEmpty(m.CustomList2);
                case nameof(RFReceivablesReconciliationDetailDataModel.CustomList3):
                    return !string.IsNullOrEmpty(m.CustomList3);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField1):
                    return !string.IsNullOrEmpty(m.Summary.CustomField1);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField2):
                    return !string.IsNullOrEmpty(m.Summary.CustomField2);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField3):
                    return !string.IsNullOrEmpty(m.Summary.CustomField3);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address1Contact):
                    return !string.IsNullOrEmpty(m.Summary.Address1Contact);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address1Phone1):
                    return !string.IsNullOrEmpty(m.Summary.Address1Phone1);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address1Address):
                    return !string.IsNullOrEmpty(m.Summary.Address1Address);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address1Email):
                    return !string.IsNullOrEmpty(m.Summary.Address1Email);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address2Contact):
                    return !string.IsNullOrEmpty(m.Summary.Address2Contact);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address2Phone1):
                    return !string.IsNullOrEmpty(m.Summary.Address2Phone1);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address2Address):
                    return !string.IsNullOrEmpty(m.Summary.Address2Address);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address2Email):
                    return !string.IsNullOrEmpty(m.Summary.Address2Email);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.TaxIdNumber):
                    return !string.IsNullOrEmpty(m.Summary.TaxIdNumber);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastSaleIdentifier):
                    return !string.IsNullOrEmpty(m.Summary.LastSaleIdentifier);
                case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastPaymentIdentifier):
                    return !string.IsNullOrEmpty(m.Summary.LastPaymentIdentifier);
                // Any column not listed here is not drillable.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Called when [report drilldown].
        /// </summary>
        /// <param name="drillDownArgs">The <see cref="ReportDrilldownEventArgs"/> instance containing the event data.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Two kinds of drilldown are handled: a data cell and a group header. Any other kind
            // does nothing.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string columnName = string.Empty;
                RFReceivablesReconciliationDetailDataModel dataModel = null;

                // Resolves the clicked column name and its row. If that lookup fails, the
                // drilldown stops here.
                if (!this.GetDrilldownCellDetails<RFReceivablesReconciliationDetailDataModel>(drillDownArgs, out columnName, out dataModel))
                {
                    return;
                }

                // Applies IsCellDrilldownEnable here too, so a cell it rejects opens no window
                // even when the click reaches this method.
                if (!IsCellDrilldownEnable(columnName, dataModel))
                {
                    return;
                }

                // These defaults, the row's own type and Id, are what the default branch uses. The
                // card branch replaces id with CardId.
                UIViewType viewType = UIViewType.cardList;
                Type entityType = dataModel.GetType();
                int id = dataModel.Id;
                object[] arrayOfArguments = null;

                switch (columnName)
                {
                    // Customer attribute columns open the customer card for the row's CardId in
                    // edit mode. The argument array picks which card section is shown.
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.VolumeDiscount):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address1Phone1):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address2Phone1):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.AvgDaysToPay):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastSaleDate):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField1):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField2):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField3):
                    case nameof(RFReceivablesReconciliationDetailDataModel.HighestInvoiceAmountString):
                    case nameof(RFReceivablesReconciliationDetailDataModel.HighestReceivablesBalanceString):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomerSince):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address1Email):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address2Email):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastPaymentDate):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address1Contact):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address1Address):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address2Contact):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.Address2Address):
                    case nameof(RFReceivablesReconciliationDetailDataModel.CustomList1):
                    case nameof(RFReceivablesReconciliationDetailDataModel.CustomList2):
                    case nameof(RFReceivablesReconciliationDetailDataModel.CustomList3):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.TaxIdNumber):
                        viewType = UIViewType.cardList;
                        id = dataModel.CardId;
                        // Dates, average days to pay and highest amounts open the history section
                        // of the card.
                        if (columnName == nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomerSince) || 
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.AvgDaysToPay) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastSaleDate) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastPaymentDate) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.HighestInvoiceAmountString) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.HighestReceivablesBalanceString))
                        {
                            arrayOfArguments = new object[] { CardType.Customer, CardDetailType.CardHistory_History };
                        }
                        else if (columnName == nameof(RFReceivablesReconciliationDetailDataModel.CustomList1) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.CustomList2) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.CustomList3) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField1) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField2) ||
                            columnName == nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.CustomField3))
                        {
                            // Custom lists and custom fields open the custom details section.
                            arrayOfArguments = new object[] { CardType.Customer, CardDetailType.CardDetails_Custom };
                        }
                        else if (columnName == nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.TaxIdNumber))
                        {
                            // The tax id opens the identification section.
                            arrayOfArguments = new object[] { CardType.Customer, CardDetailType.CardDetails_Identification };
                        }
                        else
                        {
                            // The remaining card columns here, namely volume discount, contacts,
                            // phones, emails and addresses, open the home section.
                            arrayOfArguments = new object[] { CardType.Customer, CardDetailType.CardDetails_Home };
                        }

                        // entityType is still the row's runtime type, while id now holds the
                        // card's id.
                        RFViewModels.ShowUIWindow(viewType, entityType, id, EditMode.edit, arrayOfArguments);
                        break;

                    // Invoice-level columns open the business event whose id is the row's own Id.
                    case nameof(RFReceivablesReconciliationDetailDataModel.Period1DetailString):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Period2DetailString):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Period3DetailString):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Period4DetailString):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Invoice):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Date):
                    case nameof(RFReceivablesReconciliationDetailDataModel.BalanceDueString):
                    case nameof(RFReceivablesReconciliationDetailDataModel.ReferenceForCard):
                    case nameof(RFReceivablesReconciliationDetailDataModel.FormattedDueDate):
                    case nameof(RFReceivablesReconciliationDetailDataModel.PromisedDate):
                    case nameof(RFReceivablesReconciliationDetailDataModel.Category):
                        App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Id);
                        break;
                    // The last sale and last payment identifiers open their own events. Nothing
                    // opens when no event id is recorded.
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastSaleIdentifier):
                        if (dataModel.Summary.LastSaleEventId != null)
                        {
                            App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Summary.LastSaleEventId.Value);
                        }
                        break;
                    case nameof(RFReceivablesReconciliationDetailDataModel.Summary) + "." + nameof(RFReceivablesReconciliationDetailDataModel.Summary.LastPaymentIdentifier):
                        if (dataModel.Summary.LastPaymentEventId != null)
                        {
                            App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.Summary.LastPaymentEventId.Value);
                        }
                        break;
                    // Reached for enabled columns not listed above: OriginalAmountString,
                    // PaidToDateString, CardName, CardIdentifier, CustomerTerms and InvoiceTerms.
                    default:
                        {
                            // Nothing opens when the factory reports no business event for the
                            // row's Id. Otherwise a find-transactions window opens with BillID set
                            // to that Id and the Invoices search type.
                            var entity = RFViewModels.CheckAvailableBusinessEvent(dataModel.Id);
                            if (entity == null)
                            {
                                break;
                            }

                            viewType = UIViewType.findTransactions;
                            var findTransactionsSearchFilterModel = new FindTransactionsSearchFilter();
                            findTransactionsSearchFilterModel.BillID = dataModel.Id;
                            arrayOfArguments = new object[] { findTransactionsSearchFilterModel, FindTransactionsType.Invoices };
                            RFViewModels.ShowUIWindow(viewType, entityType, id, EditMode.edit, arrayOfArguments);
                        }

                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // A group header click resolves a representative row of the group and opens that
                // row's customer card, passing only the customer card type.
                RFReceivablesReconciliationDetailDataModel dataModel = null;

                if (!this.GetDrilldownGroupHeader<RFReceivablesReconciliationDetailDataModel>(drillDownArgs, out dataModel))
                {
                    return;
                }

                UIViewType viewType = UIViewType.cardList;
                Type entityType = dataModel.GetType();
                int id = dataModel.CardId;
                var arrayOfArguments = new object[] { CardType.Customer };

                RFViewModels.ShowUIWindow(viewType, entityType, id, EditMode.edit, arrayOfArguments);
            }
        }

        /// <summary>
        /// Called after the DataContext for the root element changes.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // ReceivablesDataViewModel is read only after the base handler has processed the new
            // context.
            base.OnViewDataContextChanged(e);
            // A missing view model, or properties of another type, leaves reportArguments null,
            // and the footer update is then skipped.
            var reportArguments = ReceivablesDataViewModel?.ReportDataViewProperties as ReceivablesReconciliationDetailDataViewProperties;
            if (reportArguments != null)
            {
                // For these two footers, HideFooterTotal overrides the multi-currency visibility
                // set in the constructor.
                groupGrandTotal.GroupFooterVisiblity = reportArguments.HideFooterTotal ? Visibility.Collapsed : Visibility.Visible;
                groupGrandPercent.GroupFooterVisiblity = reportArguments.HideFooterTotal ? Visibility.Collapsed : Visibility.Visible;
                // Runs only after both footer visibilities above have been assigned.
                this.UpdateGroupStyles(false);
            }
        }
        #endregion
    }
}
