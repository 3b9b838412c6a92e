/*
 * Renders the payables reconciliation detail report. It turns grouped bill rows into footer
 * totals, sets the period and custom column headers, and handles drill-down navigation. The
 * constructor attaches one handler to each named footer control. Per-group period footers sum one
 * level of rows with LINQ, while the grand-total, percentage and balance footers walk nested
 * CollectionViewGroup trees through the recursive Calc helpers. In multi-currency mode, amount
 * footers are formatted by GetForeignCurrencyAmount using the first record found in the group;
 * otherwise they fall back to the "c" format. Drill-downs are gated by IsCellDrilldownEnable, and
 * OnReportDrilldown then opens a business event, a supplier card or a transaction list.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using RFReportsDataViewModelFactory = VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for PayablesReconciliationDetailView.xaml
    /// </summary>
    public partial class PayablesReconciliationDetailView : ReportView
    {
        /// <summary>
        /// Typed view of the base DataViewModel. The as cast yields null when no view model is set
        /// or when it is of another type, which SetBaseReportFields checks before reading titles
        /// from it.
        /// </summary>
        private PayablesReconciliationDetailDataViewModel PayablesDataViewModel
        {
            get
            {
                return this.DataViewModel as PayablesReconciliationDetailDataViewModel;
            }
        }
        public PayablesReconciliationDetailView()
        {
            // InitializeComponent must run first because it creates the named grid and footer
            // controls. Before it runs those fields are null, so the subscriptions below would
            // throw.
            this.InitializeComponent();
            // LoadingRow fires as each DataGridRow is prepared for an item, so the currency flag
            // is adjusted record by record as rows are created rather than over the whole
            // collection at once.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            // Per-group period footers: each one sums only the direct rows of its group and
            // formats the result as currency.
            TotalPeriod1.Calc += TotalPeriod1_Calc;
            TotalPeriod2.Calc += TotalPeriod2_Calc;
            TotalPeriod3.Calc += TotalPeriod3_Calc;
            TotalPeriod4.Calc += TotalPeriod4_Calc;

            // Grand-total footers use the recursive helpers, so they total every detail record
            // below the group however deeply the groups are nested.
            GrandTotalAmount.Calc += GrandTotalAmount_Calc;
            GrandTotalPeriod1.Calc += GrandTotalPeriod1_Calc;
            GrandTotalPeriod2.Calc += GrandTotalPeriod2_Calc;
            GrandTotalPeriod3.Calc += GrandTotalPeriod3_Calc;
            GrandTotalPeriod4.Calc += GrandTotalPeriod4_Calc;

            // Percentage footers pass a recursive period total and the recursive BalanceDue total
            // of the same group to CalculationUtility.CalcPercentage.
            PercentPeriod1.Calc += PercentPeriod1_Calc;
            PercentPeriod2.Calc += PercentPeriod2_Calc;
            PercentPeriod3.Calc += PercentPeriod3_Calc;
            PercentPeriod4.Calc += PercentPeriod4_Calc;

            //Calculate total on group footer for "Out Of Balance"
            footerBalance.Calc += footerBalance_Calc;
            // footerBalance shows the account balance read from a record of the group, and
            // footerOutOfBalance shows the BalanceDue total minus that same balance.
            footerOutOfBalance.Calc += footerOutOfBalance_Calc;
        }
        /// <summary>
        /// Row hook that keeps each record's currency flag in line with the report-wide
        /// multi-currency switch; the footer handlers read the flag later.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Items that are not detail records fail the as cast and are skipped by the null check
            // below.
            var reconciliationDetail = e.Row.Item as RFPayablesReconciliationDetailDataModel;

            if (reconciliationDetail == null)
            {
                return;
            }

            // Without multi-currency, every row that is loaded is switched back to the base
            // currency. In multi-currency mode the record keeps its own setting, which the footer
            // handlers read from the first record of a group.
            if (!RFDataViewModelFactory.UseMultiCurrency)
            {
                reconciliationDetail.IsUsingOriginalCurrency = false;
            }
        }

        /// <summary>
        /// Fills the report date and the variable column headers from the view model. Without a
        /// typed view model the method changes nothing.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.PayablesDataViewModel == null)
            {
                return;
            }

            // AsOf is read through .Value, so the view model's AsOf date must be set before this
            // runs; reading Value on an empty nullable throws InvalidOperationException.
            this.SetReportDateField(this.PayablesDataViewModel.AsOf.Value);

            // Header indexes are zero-based. Period columns 1 to 4 take period titles 0 to 3, and
            // custom list and custom field columns 1 to 3 take titles 0 to 2.
            this.colperiod1.GetColumn(this).Header = this.PayablesDataViewModel.GetPeriodTitle(0);
            this.colperiod2.GetColumn(this).Header = this.PayablesDataViewModel.GetPeriodTitle(1);
            this.colperiod3.GetColumn(this).Header = this.PayablesDataViewModel.GetPeriodTitle(2);
            this.colperiod4.GetColumn(this).Header = this.PayablesDataViewModel.GetPeriodTitle(3);
            this.colCustomList1.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomListTitle(0);
            this.colCustomList2.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomListTitle(1);
            this.colCustomList3.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomListTitle(2);
            this.colCustomField1.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomFieldTitle(0);
            this.colCustomField2.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomFieldTitle(1);
            this.colCustomField3.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomFieldTitle(2);
        }

        /// <summary>
        /// Footer text for a group's Period 1. Cast requires every direct item to be a detail
        /// record (a subgroup would throw InvalidCastException), so this handler sums only rows
        /// that sit directly in the group.
        /// </summary>
        private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalPeriod1 = e.Group.Items.Cast<RFPayablesReconciliationDetailDataModel>().Sum((a) =>
            {
                return a.Period1Detail;
            });

            // The currency choice depends on a record, so it is only looked up when the report
            // uses multiple currencies.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // The currency record is the group's first item or, when that item is a subgroup,
                // that subgroup's first item. Only these two levels are searched.
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    // The record's Currency is used only when IsUsingOriginalCurrency is true; in
                    // every other case GetForeignCurrencyAmount receives null instead of a
                    // currency.
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalPeriod1)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalPeriod1);
                    // Returning here keeps the multi-currency text and skips the plain currency
                    // format below.
                    return;
                }
            }

            // Fallback when multi-currency is off or no currency record was found: "c" uses the
            // current culture's currency format.
            e.CalculationOutput = totalPeriod1.ToString("c");
        }

        /// <summary>
        /// Same pattern as TotalPeriod1_Calc, applied to Period2Detail. A change to the currency
        /// rule has to be repeated in all four per-group handlers.
        /// </summary>
        private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalPeriod2 = e.Group.Items.Cast<RFPayablesReconciliationDetailDataModel>().Sum((a) =>
            {
                return a.Period2Detail;
            });

            // Multi-currency lookup identical to the Period 1 handler.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalPeriod2)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalPeriod2);
                    return;
                }
            }

            e.CalculationOutput = totalPeriod2.ToString("c");
        }

        /// <summary>
        /// Same pattern as TotalPeriod1_Calc, applied to Period3Detail over the group's direct
        /// rows.
        /// </summary>
        private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalPeriod3 = e.Group.Items.Cast<RFPayablesReconciliationDetailDataModel>().Sum((a) =>
            {
                return a.Period3Detail;
            });

            // Multi-currency lookup identical to the Period 1 handler.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalPeriod3)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalPeriod3);
                    return;
                }
            }

            e.CalculationOutput = totalPeriod3.ToString("c");
        }

        /// <summary>
        /// Same pattern as TotalPeriod1_Calc, applied to Period4Detail over the group's direct
        /// rows.
        /// </summary>
        private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalPeriod4 = e.Group.Items.Cast<RFPayablesReconciliationDetailDataModel>().Sum((a) =>
            {
                return a.Period4Detail;
            });

            // Multi-currency lookup identical to the Period 1 handler.
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalPeriod4)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalPeriod4);
                    return;
                }
            }

            e.CalculationOutput = totalPeriod4.ToString("c");
        }

        /// <summary>
        /// Grand total of BalanceDue for the group and all nested groups. The "c" text is assigned
        /// first and is overwritten only when a currency record is found, so it remains the result
        /// otherwise.
        /// </summary>
        private void GrandTotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalAmount = this.TotalCalc(e.Group);
            e.CalculationOutput = totalAmount.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // Same two-level first-record lookup as the per-group footers; if no detail record
                // is found, the plain currency text set above is kept.
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalAmount)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalAmount);
                }
            }
        }

        /// <summary>
        /// Recursive Period 1 total. For example, a group holding a subgroup with rows of 10 and 5
        /// plus a direct row of 3 gives 18 before formatting.
        /// </summary>
        private void GrandTotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalPeriod1 = this.TotalPeriod1Calc(e.Group);
            e.CalculationOutput = totalPeriod1.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    // The grand total is converted with the currency of the same first record used
                    // by the per-group footers.
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalPeriod1)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalPeriod1);
                }
            }
        }

        /// <summary>
        /// Same as GrandTotalPeriod1_Calc, using the recursive Period 2 total.
        /// </summary>
        private void GrandTotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalPeriod2 = this.TotalPeriod2Calc(e.Group);
            e.CalculationOutput = totalPeriod2.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalPeriod2)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalPeriod2);
                }
            }
        }

        /// <summary>
        /// Same as GrandTotalPeriod1_Calc, using the recursive Period 3 total.
        /// </summary>
        private void GrandTotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalPeriod3 = this.TotalPeriod3Calc(e.Group);
            e.CalculationOutput = totalPeriod3.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalPeriod3)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalPeriod3);
                }
            }
        }

        /// <summary>
        /// Same as GrandTotalPeriod1_Calc, using the recursive Period 4 total.
        /// </summary>
        private void GrandTotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalPeriod4 = this.TotalPeriod4Calc(e.Group);
            e.CalculationOutput = totalPeriod4.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, totalPeriod4)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalPeriod4);
                }
            }
        }

        /// <summary>
        /// Passes the recursive Period 1 total and BalanceDue total straight to CalcPercentage.
        /// This footer has no currency format and no multi-currency branch, and a zero BalanceDue
        /// total is passed on as is.
        /// </summary>
        private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalPeriod1 = this.TotalPeriod1Calc(e.Group);
            decimal totalAmount = this.TotalCalc(e.Group);

            e.CalculationOutput = CalculationUtility.CalcPercentage(totalPeriod1, totalAmount);
        }
        /// <summary>
        /// Period 2 share, computed the same way as the Period 1 percentage.
        /// </summary>
        private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalPeriod2 = this.TotalPeriod2Calc(e.Group);
            decimal totalAmount = this.TotalCalc(e.Group);

            e.CalculationOutput = CalculationUtility.CalcPercentage(totalPeriod2, totalAmount);
        }

        /// <summary>
        /// Period 3 share, computed the same way as the Period 1 percentage.
        /// </summary>
        private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalPeriod3 = this.TotalPeriod3Calc(e.Group);
            decimal totalAmount = this.TotalCalc(e.Group);

            e.CalculationOutput = CalculationUtility.CalcPercentage(totalPeriod3, totalAmount);
        }
        /// <summary>
        /// Period 4 share, computed the same way as the Period 1 percentage.
        /// </summary>
        private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalPeriod4 = this.TotalPeriod4Calc(e.Group);
            decimal totalAmount = this.TotalCalc(e.Group);

            e.CalculationOutput = CalculationUtility.CalcPercentage(totalPeriod4, totalAmount);
        }

        /// <summary>
        /// Depth-first sum of Period1Detail. Subgroups recurse, detail records add their value, and
        /// items of any other type are ignored. A null or empty group yields zero, which also ends
        /// the recursion on empty subgroups. Example: items [subgroup {10, 5}, record 3] give 15 +
        /// 3 = 18.
        /// </summary>
        private decimal TotalPeriod1Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal totalPeriod = decimal.Zero;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    // Recursing into subgroups lets the same helper serve footers at any grouping
                    // level.
                    totalPeriod += this.TotalPeriod1Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesReconciliationDetailDataModel)
                {
                    totalPeriod += (item as RFPayablesReconciliationDetailDataModel).Period1Detail;
                }
            }

            return totalPeriod;
        }

        /// <summary>
        /// Same recursive walk as TotalPeriod1Calc, summing Period2Detail.
        /// </summary>
        private decimal TotalPeriod2Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal totalPeriod = decimal.Zero;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    totalPeriod += this.TotalPeriod2Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesReconciliationDetailDataModel)
                {
                    totalPeriod += (item as RFPayablesReconciliationDetailDataModel).Period2Detail;
                }
            }

            return totalPeriod;
        }

        /// <summary>
        /// Same recursive walk as TotalPeriod1Calc, summing Period3Detail.
        /// </summary>
        private decimal TotalPeriod3Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal totalPeriod = decimal.Zero;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    totalPeriod += this.TotalPeriod3Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesReconciliationDetailDataModel)
                {
                    totalPeriod += (item as RFPayablesReconciliationDetailDataModel).Period3Detail;
                }
            }

            return totalPeriod;
        }

        /// <summary>
        /// Same recursive walk as TotalPeriod1Calc, summing Period4Detail.
        /// </summary>
        private decimal TotalPeriod4Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal totalPeriod = decimal.Zero;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    totalPeriod += this.TotalPeriod4Calc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesReconciliationDetailDataModel)
                {
                    totalPeriod += (item as RFPayablesReconciliationDetailDataModel).Period4Detail;
                }
            }

            return totalPeriod;
        }

        /// <summary>
        /// Same recursive walk as the period helpers, summing BalanceDue. Its result is the
        /// denominator passed to the percentage footers and the amount from which the
        /// out-of-balance footer subtracts the account balance.
        /// </summary>
        private decimal TotalCalc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal amount = decimal.Zero;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    amount += this.TotalCalc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesReconciliationDetailDataModel)
                {
                    amount += (item as RFPayablesReconciliationDetailDataModel).BalanceDue;
                }
            }

            return amount;
        }

        /// <summary>
        /// Reads one AccountBalance rather than summing. A detail record directly in the group
        /// returns its value at once. Each subgroup's result overwrites the running value, so with
        /// subgroups A (first record 100) and B (first record 40) the result is 40. A null or empty
        /// group gives zero.
        /// </summary>
        private decimal AmountBalanceCalc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal amount = decimal.Zero;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    // This is an assignment, not +=, so the last subgroup scanned supplies the
                    // value unless a detail record at this level returns first.
                    amount = this.AmountBalanceCalc(item as CollectionViewGroup);
                }
                else if (item is RFPayablesReconciliationDetailDataModel)
                {
                    amount = (item as RFPayablesReconciliationDetailDataModel).AccountBalance;
                    // Returning on the first record means the AccountBalance values of later
                    // records in the same group are never read.
                    return amount;
                }
            }

            return amount;
        }

        /// <summary>
        /// Footer for the account balance taken from AmountBalanceCalc, formatted the same way as
        /// the other amount footers.
        /// </summary>
        private void footerBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal amountBalance = this.AmountBalanceCalc(e.Group);

            e.CalculationOutput = amountBalance.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, amountBalance)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amountBalance);
                }
            }
        }

        /// <summary>
        /// Out-of-balance amount: the group's recursive BalanceDue total minus the account balance.
        /// Example: rows with BalanceDue 120 and 30 and an AccountBalance of 140 give 150 − 140 =
        /// 10. A negative result means the account balance is larger than the rows' total.
        /// </summary>
        private void footerOutOfBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal amountBalance = this.AmountBalanceCalc(e.Group);
            decimal totalAmount = this.TotalCalc(e.Group);

            var amountOutBalance = totalAmount - amountBalance;
            e.CalculationOutput = amountOutBalance.ToString("c");

            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                var singleRecord = e.Group.Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel
                                 ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFPayablesReconciliationDetailDataModel;
                if (singleRecord != null)
                {
                    // The difference is converted using the currency of the same first record that
                    // the other footers use.
                    e.CalculationOutput = singleRecord.IsUsingOriginalCurrency == true ? RFDataViewModelFactory.GetForeignCurrencyAmount(singleRecord.Currency, amountOutBalance)
                                                                                       : RFDataViewModelFactory.GetForeignCurrencyAmount(null, amountOutBalance);
                }
            }
        }

        /// <summary>
        /// Decides per column whether a cell can be drilled into. A cell qualifies only when it
        /// holds something to open: non-empty text, a non-zero amount or a date that has a value.
        /// Non-detail items and unlisted column names return false. OnReportDrilldown calls this
        /// again before routing, so the column names here and in its switch must match.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFPayablesReconciliationDetailDataModel;

            if (model == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "Bill":
                    {
                        return !String.IsNullOrEmpty(model.Bill);
                    }
                // Date, Summary.VolumeDiscount and Summary.AvgDaysToPay are always enabled,
                // whatever their value.
                case "Date":
                    {
                        return true;
                    }
                // A zero amount is not drillable. For example, a bill with Period3Detail of 0 has
                // no link in that column.
                case "BalanceDue":
                    {
                        return model.BalanceDue != decimal.Zero;
                    }
                case "Period1Detail":
                    {
                        return model.Period1Detail != decimal.Zero;
                    }
                case "Period2Detail":
                    {
                        return model.Period2Detail != decimal.Zero;
                    }
                case "Period3Detail":
                    {
                        return model.Period3Detail != decimal.Zero;
                    }
                case "Period4Detail":
                    {
                        return model.Period4Detail != decimal.Zero;
                    }
                case "OriginalAmountString":
                    {
                        return !String.IsNullOrEmpty(model.OriginalAmountString);
                    }
                case "PaidToDateString":
                    {

                        return !String.IsNullOrEmpty(model.PaidToDateString);
                    }
                case "Summary.VolumeDiscount":
                    {
                        return true;
                    }
                case "Summary.AvgDaysToPay":
                    {
                        return true;
                    }
                case "HighestBillAmountString":
                    {
                        return !String.IsNullOrEmpty(model.HighestBillAmountString);
                    }
                case "HighestPayablesBalanceString":
                    {
                        return !String.IsNullOrEmpty(model.HighestPayablesBalanceString);
                    }
                case "Summary.CardName":
                    {
                        return !String.IsNullOrEmpty(model.Summary.CardName);
                    }
                case "Summary.CardIdentifier":
                    {
                        return !String.IsNullOrEmpty(model.Summary.CardIdentifier);
                    }
                case "Summary.SupplierTerms":
                    {
                        return !String.IsNullOrEmpty(model.Summary.SupplierTerms);
                    }
                case "PromisedDate":
                    {
                        // Nullable dates enable drill-down only when they are set.
                        return model.PromisedDate.HasValue;
                    }
                case "Summary.SupplierSince":
                    {
                        return model.Summary.SupplierSince.HasValue;
                    }
                case "Summary.LastPurchaseDate":
                    {
                        return model.Summary.LastPurchaseDate.HasValue;
                    }
                case "Summary.LastPaymentDate":
                    {
                        return model.Summary.LastPaymentDate.HasValue;
                    }
                case "ReferenceForCard":
                    {
                        return !String.IsNullOrEmpty(model.ReferenceForCard);
                    }
                case "FormattedDueDate":
                    {
                        return !String.IsNullOrEmpty(model.FormattedDueDate);
                    }
                case "BillTerms":
                    {
                        return !String.IsNullOrEmpty(model.BillTerms);
                    }
                case "Category":
                    {
                        return !string.IsNullOrEmpty(model.Category);
                    }
                case "CustomList1":
                    {
                        return !String.IsNullOrEmpty(model.CustomList1);
                    }
                case "CustomList2":
                    {
                        return !String.IsNullOrEmpty(model.CustomList2);
                    }
                case "CustomList3":
                    {
                        return !String.IsNullOrEmpty(model.CustomList3);
                    }
                case "Summary.CustomField1":
                    {
                        return !String.IsNullOrEmpty(model.Summary.CustomField1);
                    }
                case "Summary.CustomField2":
                    {
                        return !String.IsNullOrEmpty(model.Summary.CustomField2);
                    }
                case "Summary.CustomField3":
                    {
                        return !String.IsNullOrEmpty(model.Summary.CustomField3);
                    }
                case "Summary.Address1Contact":
                    {
                        return !String.IsNullOrEmpty(model.Summary.Address1Contact);
                    }
                case "Summary.Address1Phone1":
                    {
                        return !String.IsNullOrEmpty(model.Summary.Address1Phone1);
                    }
                case "Summary.Address1Address":
                    {
                        return !String.IsNullOrEmpty(model.Summary.Address1Address);
                    }
                case "Summary.Address1Email":
                    {
                        return !String.IsNullOrEmpty(model.Summary.Address1Email);
                    }
                case "Summary.Address2Contact":
                    {
                        return !String.IsNullOrEmpty(model.Summary.Address2Contact);
                    }
                case "Summary.Address2Phone1":
                    {
                        return !String.IsNullOrEmpty(model.Summary.Address2Phone1);
                    }
                case "Summary.Address2Address":
                    {
                        return !String.IsNullOrEmpty(model.Summary.Address2Address);
                    }
                case "Summary.Address2Email":
                    {
                        return !String.IsNullOrEmpty(model.Summary.Address2Email);
                    }
                case "Summary.TaxIdNumber":
                    {
                        return !String.IsNullOrEmpty(model.Summary.TaxIdNumber);
                    }
                case "Summary.LastPurchaseIdentifier":
                    {
                        return !String.IsNullOrEmpty(model.Summary.LastPurchaseIdentifier);
                    }
                case "Summary.LastPaymentIdentifier":
                    {
                        return !String.IsNullOrEmpty(model.Summary.LastPaymentIdentifier);
                    }
            }

            return false;
        }

        /// <summary>
        /// Routes a drill-down. A click on a data record opens a business event, a supplier card
        /// tab or a transaction list, depending on the column. A click on a group header opens the
        /// supplier card. Any failed lookup or disabled cell returns without opening anything.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                var dataRecordArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
                if (dataRecordArgs != null)
                {
                    string columnName;
                    RFPayablesReconciliationDetailDataModel model;
                    // GetDrilldownCellDetails supplies the clicked column name and record; a false
                    // result ends the drill-down.
                    if (!this.GetDrilldownCellDetails<RFPayablesReconciliationDetailDataModel>(drillDownArgs, out columnName, out model))
                    {
                        return;
                    }

                    // Repeats the enable check, so a click on a cell that is not drillable opens
                    // nothing.
                    if (!this.IsCellDrilldownEnable(columnName, model))
                    {
                        return;
                    }

                    // viewType and columnParams are assigned only in the branches that open a card
                    // or a transaction window. id starts as the record's Id and is replaced by
                    // CardId for card views.
                    UIViewType viewType;
                    var dataModelType = model.GetType();
                    var id = model.Id;
                    object[] columnParams;

                    switch (columnName)
                    {
                        // Transaction columns open the bill's business event through the
                        // Reports.App factory alias, keyed by the record's Id.
                        case "Bill":
                        case "Date":
                        case "ReferenceForCard":
                        case "FormattedDueDate":
                        case "PromisedDate":
                        case "Category":
                        case "BalanceDue":
                        case "Period1Detail":
                        case "Period2Detail":
                        case "Period3Detail":
                        case "Period4Detail":
                            {
                                RFReportsDataViewModelFactory.ShowBusinessEventUIView(model.Id);
                                break;
                            }
                        // Supplier summary columns open the supplier's card by CardId in read
                        // mode. The second element of columnParams chooses which card detail
                        // section is shown.
                        case "Summary.VolumeDiscount":
                        case "Summary.Address1Phone1":
                        case "Summary.Address2Phone1":
                        case "Summary.AvgDaysToPay":
                        case "Summary.CustomField1":
                        case "Summary.CustomField2":
                        case "Summary.CustomField3":
                        case "HighestBillAmountString":
                        case "Summary.LastPaymentDate":
                        case "Summary.Address1Contact":
                        case "Summary.Address1Address":
                        case "Summary.Address2Contact":
                        case "Summary.Address2Address":
                        case "HighestPayablesBalanceString":
                        case "Summary.SupplierSince":
                        case "Summary.Address1Email":
                        case "Summary.Address2Email":
                        case "Summary.LastPurchaseDate":
                        case "CustomList1":
                        case "CustomList2":
                        case "CustomList3":
                        case "Summary.TaxIdNumber":
                            {
                                viewType = UIViewType.CardDetailsView;
                                id = model.CardId;
                                // Section choice: SupplierDetail for the history and
                                // highest-amount columns, Customize for custom lists and fields,
                                // TaxID for the tax number, and Address for every other column in
                                // this case, including the phones, contacts, addresses, emails and
                                // Summary.VolumeDiscount.
                                if (columnName == "Summary.SupplierSince" || columnName == "Summary.AvgDaysToPay" || columnName == "Summary.LastPurchaseDate"
                                    || columnName == "Summary.LastPaymentDate" || columnName == "HighestBillAmountString" || columnName == "HighestPayablesBalanceString")
                                {
                                    columnParams = new object[] { CardType.Supplier, CardDetailType.SupplierDetail };
                                }
                                else if (columnName == "CustomList1" || columnName == "CustomList2" || columnName == "CustomList3" ||
                                        columnName == "Summary.CustomField1" || columnName == "Summary.CustomField2" || columnName == "Summary.CustomField3")
                                {
                                    columnParams = new object[] { CardType.Supplier, CardDetailType.Customize };
                                }
                                else if (columnName == "Summary.TaxIdNumber")
                                {
                                    columnParams = new object[] { CardType.Supplier, CardDetailType.TaxID };
                                }
                                else
                                {
                                    columnParams = new object[] { CardType.Supplier, CardDetailType.Address };
                                }

                                RFDataViewModelFactory.ShowUIWindow(viewType, dataModelType, id, EditMode.Read, columnParams);
                                break;
                            }
                        case "Summary.LastPurchaseIdentifier":
                            {
                                // The last purchase and last payment identifiers open those
                                // transactions by their own Ids, not the bill's Id.
                                RFReportsDataViewModelFactory.ShowBusinessEventUIView(model.Summary.LastPurchaseId);
                                break;
                            }
                        case "Summary.LastPaymentIdentifier":
                            {
                                RFReportsDataViewModelFactory.ShowBusinessEventUIView(model.Summary.LastPaymentId);
                                break;
                            }
                        // Reached by enabled columns that have no case above:
                        // OriginalAmountString, PaidToDateString, BillTerms, Summary.CardName,
                        // Summary.CardIdentifier and Summary.SupplierTerms.
                        default:
                            {
                                // A null from CheckAvailableBusinessEvent for the bill's Id means
                                // no window is opened.
                                if (RFDataViewModelFactory.CheckAvailableBusinessEvent(model.Id) == null)
                                {
                                    return;
                                }

                                viewType = UIViewType.BusinessEventTransactionDetailsView;
                                // The transaction list is filtered to this bill through BillID and
                                // opened as an all-transactions report.
                                var filter = new FindTransactionsSearchFilter() { BillID = model.Id };
                                columnParams = new object[] { filter, FindTransactionsType.AllTransactionReport };
                                RFDataViewModelFactory.ShowUIWindow(viewType, dataModelType, id, EditMode.Read, columnParams);
                                break;
                            }
                    }
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
            {
                var groupHeaderArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                if (groupHeaderArgs != null)
                {
                    RFPayablesReconciliationDetailDataModel model;
                    // The record returned for the header supplies the CardId. The supplier card
                    // then opens with only the card type, so no detail section is chosen.
                    if (!this.GetDrilldownGroupHeader<RFPayablesReconciliationDetailDataModel>(drillDownArgs, out model))
                    {
                        return;
                    }

                    var viewType = UIViewType.CardDetailsView;
                    var dataModelType = model.GetType();
                    var id = model.CardId;
                    var columnParams = new object[] { CardType.Supplier };

                    RFDataViewModelFactory.ShowUIWindow(viewType, dataModelType, id, EditMode.Read, columnParams);
                }
            }
        }

        protected override void OnViewDataContextChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // The base handler runs first; the group styles are then refreshed only when the
            // report properties are of the payables reconciliation detail type.
            if (this.PayablesDataViewModel.ReportDataViewProperties is PayablesReconciliationDetailDataViewProperties)
            {
                UpdateGroupStyles(false);
            }
        }
    }
}
