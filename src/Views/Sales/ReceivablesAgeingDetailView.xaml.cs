/*
 * Shows the receivables ageing detail report as a grouped grid and fills in its group footers and
 * drilldowns. The constructor wires one Calc handler per footer cell. Group footers sum the four
 * period buckets, original amount and paid to date over a group's direct rows. Grand-total footers
 * walk nested CollectionViewGroups recursively, and percent footers divide a period total by the
 * balance-due total of the same group. With multi-currency on, period and balance footers are
 * formatted through RFDataViewModelFactory using a currency taken from a group's first row. Other
 * footers use the current culture's currency format. Drilldowns go to SalesViewHelper for cells
 * and open a customer window for group headers.
 */
using System;
using System.Globalization;
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.UI.API.Base;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    public partial class ReceivablesAgeingDetailView : ReportView
    {

        /// <summary>
        /// Null when the DataContext's view model is not a ReceivablesAgeingDetailDataViewModel;
        /// several handlers dereference it without a check.
        /// </summary>
        private ReceivablesAgeingDetailDataViewModel ReceivablesDataViewModel
        {
            get
            {
                return DataViewModel as ReceivablesAgeingDetailDataViewModel;
            }
        }

        public ReceivablesAgeingDetailView()
        {
            InitializeComponent();
            // Each row gets its currency flag as it loads; the multi-currency footer handlers
            // later read that flag from a group's first row.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            // Grand-total and percent footers start hidden in multi-currency mode, where amounts
            // in different currencies would be summed. OnViewDataContextChanged can overwrite both
            // values with HideFooterTotal once view properties are available.
            groupGrandTotal.GroupFooterVisiblity = DataModelsService.RFDataViewModelFactory.UseMultiCurrency
                                                       ? Visibility.Collapsed
                                                       : Visibility.Visible;
            groupGrandPercent.GroupFooterVisiblity = DataModelsService.RFDataViewModelFactory.UseMultiCurrency
                                                         ? Visibility.Collapsed
                                                         : Visibility.Visible;
            // Every footer cell needs its own Calc subscription; a footer with no handler here
            // gets no computed text.
            TotalPeriod1.Calc += TotalPeriod1_Calc;
            TotalPeriod2.Calc += TotalPeriod2_Calc;
            TotalPeriod3.Calc += TotalPeriod3_Calc;
            TotalPeriod4.Calc += TotalPeriod4_Calc;
            TotalOriginalAmount.Calc += TotalOriginalAmount_Calc;
            TotalPaidToDate.Calc += TotalPaidToDate_Calc;
            GrandTotalAmount.Calc += GrandTotalAmount_Calc;
            GrandTotalPeriod1.Calc += GrandTotalPeriod1_Calc;
            GrandTotalPeriod2.Calc += GrandTotalPeriod2_Calc;
            GrandTotalPeriod3.Calc += GrandTotalPeriod3_Calc;
            GrandTotalPeriod4.Calc += GrandTotalPeriod4_Calc;
            GrandTotalOriginalAmount.Calc += GrandTotalOriginalAmount_Calc;
            GrandTotalPaidToDate.Calc += GrandTotalPaidToDate_Calc;
            PercentPeriod1.Calc += PercentPeriod1_Calc;
            PercentPeriod2.Calc += PercentPeriod2_Calc;
            PercentPeriod3.Calc += PercentPeriod3_Calc;
            PercentPeriod4.Calc += PercentPeriod4_Calc;
        }

        /// <summary>
        /// Rows that are not RFReceivablesAgeingDetailDataModel, such as placeholder rows, are
        /// skipped.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var dataItem = e.Row.Item as RFReceivablesAgeingDetailDataModel;
            if (dataItem == null)
            {
                return;
            }

            // The flag is copied from the current filter each time a row loads, so rows reloaded
            // after the filter changes pick up the new setting.
            dataItem.IsUsingOriginalCurrency = ReceivablesDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency;
        }

        #region Methods

        /// <summary>
        /// Runs only when a receivables view model is bound, and then requires AsOf to have a
        /// value, since .Value throws on an empty nullable.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (ReceivablesDataViewModel != null)
            {
                // Column headers are then filled from the view model by zero-based index: periods
                // 0–3, custom lists 0–2 and custom fields 0–2. Each index must match the order the
                // view model uses.
                SetReportDateField(ReceivablesDataViewModel.AsOf.Value);
                // Set period1-4 corresponding header
                colperiod1.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(0);
                colperiod2.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(1);
                colperiod3.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(2);
                colperiod4.GetColumn(this).Header = ReceivablesDataViewModel.GetPeriodTitle(3);

                // Set CustomList corresponding header.
                colCustomList1.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(0);
                colCustomList2.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(1);
                colCustomList3.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomListTitle(2);

                // Set Custom field corresponding header
                colCustomField1.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(0);
                colCustomField2.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(1);
                colCustomField3.GetColumn(this).Header = ReceivablesDataViewModel.GetCustomFieldTitle(2);
            }
        }

        /// <summary>
        /// Footer for the period 1 column of one group. It sums Period1Detail over the group's
        /// direct items, so every direct item must be a data row, because Cast throws on any other
        /// type.
        /// </summary>
        private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = e.Group.Items.Cast<RFReceivablesAgeingDetailDataModel>().Sum(a => a.Period1Detail);
            // In multi-currency mode the whole total is formatted with the currency of a single
            // row rather than per row.
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                // The row is the group's first item, or, when that item is a subgroup, the first
                // item of that subgroup; only one level of nesting is searched.
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
                            (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
                            RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    // When the row is not in original-currency mode, null is passed in place of
                    // the row's currency.
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                                              ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(
                                                  model.Currency, total)
                                              : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }

            // Reached when multi-currency is off or no row was found. "c" formats with the current
            // culture's currency symbol and decimals, for example 1234.5 as $1,234.50 under en-US.
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Same steps as the period 1 footer, applied to Period2Detail.
        /// </summary>
        private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = e.Group.Items.Cast<RFReceivablesAgeingDetailDataModel>().Sum(a => a.Period2Detail);

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
          (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
          RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                                              ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(
                                                  model.Currency, total)
                                              : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }

            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Same steps as the period 1 footer, applied to Period3Detail.
        /// </summary>
        private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = e.Group.Items.Cast<RFReceivablesAgeingDetailDataModel>().Sum(a => a.Period3Detail);

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
          (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
          RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                                              ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(
                                                  model.Currency, total)
                                              : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }

            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Same steps as the period 1 footer, applied to Period4Detail.
        /// </summary>
        private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = e.Group.Items.Cast<RFReceivablesAgeingDetailDataModel>().Sum(a => a.Period4Detail);

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
          (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
          RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                                              ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(
                                                  model.Currency, total)
                                              : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }

            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Original amount is always shown in the culture currency format, even in multi-currency
        /// mode.
        /// </summary>
        private void TotalOriginalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = e.Group.Items.Cast<RFReceivablesAgeingDetailDataModel>().Sum(a => a.OriginalAmount);

            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Like the original amount footer, paid to date skips multi-currency formatting.
        /// </summary>
        private void TotalPaidToDate_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = e.Group.Items.Cast<RFReceivablesAgeingDetailDataModel>().Sum(a => a.PaidToDate);
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Grand balance-due footer. Unlike the per-group footers, it sums through nested groups,
        /// so it can sit on a group whose items are subgroups.
        /// </summary>
        private void GrandTotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // For example, subgroups with rows of 100 and 50, and of 30, give 180.
            var total = TotalCalc(e.Group);
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
                            (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
                            RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                        ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(model.Currency, total)
                        : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Grand period 1 footer, recursive over subgroups, then formatted in the same way as the
        /// per-group footers.
        /// </summary>
        private void GrandTotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = TotalPeriod1Calc(e.Group);

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
                            (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
                            RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                        ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(model.Currency, total)
                        : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// As the grand period 1 footer, using the recursive Period2Detail total.
        /// </summary>
        private void GrandTotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = TotalPeriod2Calc(e.Group);

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
                            (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
                            RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                        ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(model.Currency, total)
                        : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// As the grand period 1 footer, using the recursive Period3Detail total.
        /// </summary>
        private void GrandTotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = TotalPeriod3Calc(e.Group);

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
                            (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
                            RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                        ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(model.Currency, total)
                        : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// As the grand period 1 footer, using the recursive Period4Detail total.
        /// </summary>
        private void GrandTotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = TotalPeriod4Calc(e.Group);

            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                var model = e.Group.Items.FirstOrDefault() as RFReceivablesAgeingDetailDataModel ??
                            (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as
                            RFReceivablesAgeingDetailDataModel;
                if (model != null)
                {
                    e.CalculationOutput = model.IsUsingOriginalCurrency
                        ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(model.Currency, total)
                        : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Recursive original amount total, always in the culture currency format.
        /// </summary>
        private void GrandTotalOriginalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = OriginalAmountCalc(e.Group);

            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Recursive paid-to-date total, always in the culture currency format.
        /// </summary>
        private void GrandTotalPaidToDate_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = PaidToDateCalc(e.Group);

            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Share of the group's balance due that falls in period 1. For example, Period1Detail
        /// totalling 300 against a BalanceDue total of 1200 shows "25.0%".
        /// </summary>
        private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total1 = TotalPeriod1Calc(e.Group);
            var total2 = TotalCalc(e.Group);

            e.CalculationOutput = CalcPercentage(total1, total2);
        }

        /// <summary>
        /// As the period 1 percentage, with Period2Detail as the numerator.
        /// </summary>
        private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total1 = TotalPeriod2Calc(e.Group);
            var total2 = TotalCalc(e.Group);
            e.CalculationOutput = CalcPercentage(total1, total2);
        }

        /// <summary>
        /// As the period 1 percentage, with Period3Detail as the numerator.
        /// </summary>
        private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total1 = TotalPeriod3Calc(e.Group);
            var total2 = TotalCalc(e.Group);
            e.CalculationOutput = CalcPercentage(total1, total2);
        }

        /// <summary>
        /// As the period 1 percentage, with Period4Detail as the numerator.
        /// </summary>
        private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total1 = TotalPeriod4Calc(e.Group);
            var total2 = TotalCalc(e.Group);

            e.CalculationOutput = CalcPercentage(total1, total2);
        }

        /// <summary>
        /// Depth-first sum of Period1Detail over a group and all its subgroups. A null or empty
        /// group gives zero.
        /// </summary>
        private decimal TotalPeriod1Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = 0;
            foreach (var item in group.Items)
            {
                // Items are subgroups or data rows; anything else adds nothing to the total.
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod1Calc(item as CollectionViewGroup);
                }
                else if (item is RFReceivablesAgeingDetailDataModel)
                {
                    total += (item as RFReceivablesAgeingDetailDataModel).Period1Detail;
                }
            }

            return total;
        }

        /// <summary>
        /// Same recursion as TotalPeriod1Calc, summing Period2Detail.
        /// </summary>
        private decimal TotalPeriod2Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod2Calc(item as CollectionViewGroup);
                }
                else if (item is RFReceivablesAgeingDetailDataModel)
                {
                    total += (item as RFReceivablesAgeingDetailDataModel).Period2Detail;
                }
            }

            return total;
        }

        /// <summary>
        /// Same recursion as TotalPeriod1Calc, summing Period3Detail.
        /// </summary>
        private decimal TotalPeriod3Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod3Calc(item as CollectionViewGroup);
                }
                else if (item is RFReceivablesAgeingDetailDataModel)
                {
                    total += (item as RFReceivablesAgeingDetailDataModel).Period3Detail;
                }
            }

            return total;
        }

        /// <summary>
        /// Same recursion as TotalPeriod1Calc, summing Period4Detail.
        /// </summary>
        private decimal TotalPeriod4Calc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalPeriod4Calc(item as CollectionViewGroup);
                }
                else if (item is RFReceivablesAgeingDetailDataModel)
                {
                    total += (item as RFReceivablesAgeingDetailDataModel).Period4Detail;
                }
            }

            return total;
        }

        /// <summary>
        /// Recursive BalanceDue total. It is used both for the grand-total footer and as the
        /// denominator of every percent footer.
        /// </summary>
        private decimal TotalCalc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += TotalCalc(item as CollectionViewGroup);
                }
                else if (item is RFReceivablesAgeingDetailDataModel)
                {
                    total += (item as RFReceivablesAgeingDetailDataModel).BalanceDue;
                }
            }

            return total;
        }

        /// <summary>
        /// Same recursion as TotalPeriod1Calc, summing OriginalAmount.
        /// </summary>
        private decimal OriginalAmountCalc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += OriginalAmountCalc(item as CollectionViewGroup);
                }
                else if (item is RFReceivablesAgeingDetailDataModel)
                {
                    total += (item as RFReceivablesAgeingDetailDataModel).OriginalAmount;
                }
            }

            return total;
        }

        /// <summary>
        /// Same recursion as TotalPeriod1Calc, summing PaidToDate.
        /// </summary>
        private decimal PaidToDateCalc(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += PaidToDateCalc(item as CollectionViewGroup);
                }
                else if (item is RFReceivablesAgeingDetailDataModel)
                {
                    total += (item as RFReceivablesAgeingDetailDataModel).PaidToDate;
                }
            }

            return total;
        }

        /// <summary>
        /// Anything other than a receivables row cannot be drilled into. For rows, the decision per
        /// column is made by SalesViewHelper.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dataItem = dataModel as RFReceivablesAgeingDetailDataModel;
            if (dataItem == null)
            {
                return false;
            }

            return SalesViewHelper.CheckReceivablesCellDrilldownEnable(columnName, dataItem);
        }

        /// <summary>
        /// Two kinds of drilldown are handled: a data cell, which goes through SalesViewHelper, and
        /// a group header, which opens the customer. Other drilldown types, or argument objects of
        /// another class, are ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string propertyName;
                RFReceivablesAgeingDetailDataModel dataModel;
                // Drilldown stops quietly if the clicked cell cannot be resolved to a property
                // name and a receivables row.
                if (!GetDrilldownCellDetails(drillDownArgs, out propertyName, out dataModel))
                {
                    return;
                }

                // The enable check is repeated here, so a click on a cell that is not drillable
                // does nothing even when the event fires.
                if (!IsCellDrilldownEnable(propertyName, dataModel))
                {
                    return;
                }

                SalesViewHelper.OnReceivablesReportDrilldown(propertyName, dataModel);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                     drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // The group header is resolved to a receivables row. Its CardId identifies the
                // customer, and its runtime type is passed along to the window factory.
                RFReceivablesAgeingDetailDataModel groupModel;
                if (!GetDrilldownGroupHeader(drillDownArgs, out groupModel))
                {
                    return;
                }

                var type = groupModel.GetType();
                var customerCardId = groupModel.CardId;
                // Opens the customer window in Maintain mode for the CardId taken from the group's
                // row.
                DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.Customer, type, customerCardId, EditMode.Maintain);
            }
        }

        /// <summary>
        /// The base handler runs first so that DataViewModel reflects the new context before the
        /// receivables properties are read.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // Null when no receivables view model is bound, or when its view properties are of
            // another type; in both cases the footers keep their current visibility.
            var viewProperties = ReceivablesDataViewModel == null
                                     ? null
                                     : ReceivablesDataViewModel.ReportDataViewProperties as ReceivablesAgeingDetailDataViewProperties;
            if (viewProperties != null)
            {
                // HideFooterTotal decides both footers here, replacing the multi-currency choice
                // made in the constructor.
                groupGrandTotal.GroupFooterVisiblity = viewProperties.HideFooterTotal
                                                           ? Visibility.Collapsed
                                                           : Visibility.Visible;
                groupGrandPercent.GroupFooterVisiblity = viewProperties.HideFooterTotal
                                                             ? Visibility.Collapsed
                                                             : Visibility.Visible;
                // Group styles are updated only after both footer visibilities have been set.
                UpdateGroupStyles(false);
            }
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Returns amount1 as a percentage of amount2, rounded to one decimal place, with a
        /// trailing "%".
        /// </summary>
        private static string CalcPercentage(decimal amount1, decimal amount2)
        {
            // A zero denominator gives the "not available" text instead of dividing by zero.
            if (amount2 == decimal.Zero)
            {
                return RFStrings.Report_Text_NotAvailable;
            }
            // For example, 1 / 3 × 100 = 33.333…, which rounds to 33.3 and shows as "33.3%".
            decimal result = (amount1/amount2)*100m;
            NumberFormatInfo numberformat = GetNumberFormatInfo();
            // AwayFromZero sends midpoints outward, so 12.25 becomes 12.3. A negative result such
            // as -4.2 prints as "(4.2)%" because of the negative pattern.
            return Math.Round(result, 1, MidpointRounding.AwayFromZero).ToString("N", numberformat) + "%";
        }

        private static NumberFormatInfo GetNumberFormatInfo()
        {
            // A fresh NumberFormatInfo starts from invariant defaults (a "." decimal and "," group
            // separator), so percentages ignore the current culture. NumberNegativePattern 0 puts
            // negatives in parentheses.
            return new NumberFormatInfo {NumberNegativePattern = 0, NumberDecimalDigits = 1};
        }

        #endregion
    }
}
