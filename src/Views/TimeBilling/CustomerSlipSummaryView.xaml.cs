/*
 * Drives the code-behind for a time-billing customer slip summary report. It shows or hides a
 * subtotal grouping level and fills group-footer and grand-total text cells with sums over the
 * activity-log rows. The constructor collapses the subtotal group and subscribes each footer
 * cell's Calc event, and the customer-group footers and grand-total footers share the same
 * handlers. Each handler names one RFActivityLogBaseDataModel field and a formatter, and
 * CalculateSum totals that field by walking the group through the recursive Sum. Subtotal
 * visibility comes from the SUBTOTALBYGROUP report parameter when the data context changes and
 * from a ShowSubtotal property change afterwards, and count-style columns are filled only when the
 * filter's activity type is hourly.
 */
using System;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.Invoicing;
using VALNEVIK.Huxley.RF.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    /// <summary>
    /// Interaction logic for CustomerSlipSummaryView.xaml
    /// </summary>
    public partial class CustomerSlipSummaryView : ReportView
    {
        public CustomerSlipSummaryView()
        {
            InitializeComponent();

            // The subtotal level starts hidden; OnViewDataContextChanged or a later ShowSubtotal
            // change can make it visible.
            SubTotalGroup.GroupHeaderVisiblity = Visibility.Collapsed;
            SubTotalGroup.GroupFooterVisiblity = Visibility.Collapsed;

            // Both wiring methods attach the same handler per column, so a customer footer and its
            // grand-total counterpart compute the same field, each over the group carried in its
            // own event args.
            CustomerGroupFooterCalc();
            FooterGrandTotalCalc();
        }

        /// <summary>
        /// Hides the base property with a cast to the concrete summary view model; the cast throws
        /// InvalidCastException if the base view model is of another type.
        /// </summary>
        protected new CustomerSlipSummaryDataViewModel DataViewModel =>
            (CustomerSlipSummaryDataViewModel)base.DataViewModel;

        /// <summary>
        /// Evaluated on each hourly-column footer calculation, so it reflects the filter at the
        /// moment the footer is computed; the cast throws if the filter provider is not
        /// CustomerSlipSummaryFilterProperties.
        /// </summary>
        private bool IsHourly =>
            ((CustomerSlipSummaryFilterProperties)DataViewModel.FilterPropertyProvider).ActivityType ==
            ActivityType.Hourly;

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // False is passed as the default, so the subtotal level stays collapsed when the
            // parameter is not supplied.
            var subTotal = DataViewModel.GetReportParameter("SUBTOTALBYGROUP", false);
            SubTotalGroup.GroupHeaderVisiblity = subTotal
                ? Visibility.Visible
                : Visibility.Collapsed;

            SubTotalGroup.GroupFooterVisiblity = subTotal
                ? Visibility.Visible
                : Visibility.Collapsed;

            UpdateGroupStyles(false);
        }

        protected override void OnReportDataViewPropertyChanged(object sender,
            ReportDataViewPropertyChangedEventArgs e)
        {
            // Changes without a tag are ignored entirely, including the style update below.
            if (!string.IsNullOrEmpty(e.PropertyTag))
            {
                // The new value is parsed from its string form: "True" or "true" gives true, while
                // null, "1", "yes" or any other text leaves boolValue false, because TryParse
                // writes false when it fails.
                var boolValue = false;
                if (e.NewValue != null)
                    bool.TryParse(e.NewValue.ToString(), out boolValue);

                // Only the ShowSubtotal tag toggles the subtotal header and footer; any other tag
                // goes straight to the style update.
                if (e.PropertyTag == "ShowSubtotal")
                {
                    SubTotalGroup.GroupHeaderVisiblity = boolValue
                        ? Visibility.Visible
                        : Visibility.Collapsed;

                    SubTotalGroup.GroupFooterVisiblity = boolValue
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                }

                // Runs for every non-empty tag, not only ShowSubtotal.
                UpdateGroupStyles(false);
            }
        }

        protected override void SetBaseReportFields()
        {
            // The date range field is written only when both dates are present; if either is
            // missing, nothing is set here.
            if (DataViewModel.StartDate.HasValue && DataViewModel.EndDate.HasValue)
                SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
        }

        #region Group Footer Methods

        /// <summary>
        /// Subscribes the grand-total footer cells; this and CustomerGroupFooterCalc are called
        /// once, from the constructor, so each handler is attached once per cell.
        /// </summary>
        private void FooterGrandTotalCalc()
        {
            footerGrandBillableAmt.Calc += BillableAmtFooter_Calc;
            footerGrandBilledAmt.Calc += BilledAmtFooter_Calc;
            footerGrandBalanceAmt.Calc += BalanceAmtFooter_Calc;
            footerGrandAmount.Calc += AmountFooter_Calc;
            footerGrandAdjustAmt.Calc += AdjustAmtFooter_Calc;
            footerGrandEstCost.Calc += EstCostFooter_Calc;
            footerGrandEstProfit.Calc += EstProfitFooter_Calc;
            footerGrandHours.Calc += HoursFooter_Calc;
            footerGrandAdjustHours.Calc += AdjustHoursFooter_Calc;
            footerGrandBilledHours.Calc += BilledHoursFooter_Calc;
            footerGrandBalanceHours.Calc += BalanceHoursFooter_Calc;
            footerGrandUnitsFooter.Calc += UnitsFooter_Calc;
            footerGrandBillableNoFooter.Calc += BillableNoFooter_Calc;
            footerGrandAdjustNoFooter.Calc += AdjustNoFooter_Calc;
            footerGrandBilledNoFooter.Calc += BilledNoFooter_Calc;
            footerGrandBalanceNoFooter.Calc += BalanceNoFooter_Calc;
        }

        private void CustomerGroupFooterCalc()
        {
            BillableAmtFooter.Calc += BillableAmtFooter_Calc;
            BilledAmtFooter.Calc += BilledAmtFooter_Calc;
            BalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
            AmountFooter.Calc += AmountFooter_Calc;
            AdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
            EstCostFooter.Calc += EstCostFooter_Calc;
            EstProfitFooter.Calc += EstProfitFooter_Calc;
            HoursFooter.Calc += HoursFooter_Calc;
            AdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
            BilledHoursFooter.Calc += BilledHoursFooter_Calc;
            BalanceHoursFooter.Calc += BalanceHoursFooter_Calc;
            UnitsFooter.Calc += UnitsFooter_Calc;
            BillableNoFooter.Calc += BillableNoFooter_Calc;
            AdjustNoFooter.Calc += AdjustNoFooter_Calc;
            BilledNoFooter.Calc += BilledNoFooter_Calc;
            BalanceNoFooter.Calc += BalanceNoFooter_Calc;
        }

        /// <summary>
        /// Count-style columns go through CalculateSumHourly, so their footers get no output unless
        /// the activity type is hourly; these handlers are instance methods because IsHourly reads
        /// the view model.
        /// </summary>
        private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSumHourly(e, nameof(RFActivityLogBaseDataModel.Units));
        }

        private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSumHourly(e, nameof(RFActivityLogBaseDataModel.BillableNo));
        }

        private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSumHourly(e, nameof(RFActivityLogBaseDataModel.AdjustNo));
        }

        private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSumHourly(e, nameof(RFActivityLogBaseDataModel.BilledNo));
        }

        private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSumHourly(e, nameof(RFActivityLogBaseDataModel.BalanceNo));
        }

        /// <summary>
        /// Money columns use the standard "c" currency format of the current culture, for example a
        /// total of 1234.5 shows as $1,234.50 under en-US.
        /// </summary>
        private static void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.BillableAmount),
                totalAmount => totalAmount.ToString("c"));
        }

        private static void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.BilledAmount),
                totalAmount => totalAmount.ToString("c"));
        }

        private static void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.BalanceAmount),
                totalAmount => totalAmount.ToString("c"));
        }

        private static void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.Amount),
                totalAmount => totalAmount.ToString("c"));
        }

        private static void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.AdjustAmount),
                totalAmount => totalAmount.ToString("c"));
        }

        private static void EstCostFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.EstCost),
                totalAmount => totalAmount.ToString("c"));
        }

        private static void EstProfitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.EstProfit),
                totalAmount => totalAmount.ToString("c"));
        }

        private static void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Hour totals are formatted through DecimalConverter with a null parameter instead of
            // as currency.
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.Hours),
                totalAmount => DecimalConverter.Convert(totalAmount, null));
        }

        private static void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.AdjustHours),
                totalAmount => DecimalConverter.Convert(totalAmount, null));
        }

        private static void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.BilledHours),
                totalAmount => DecimalConverter.Convert(totalAmount, null));
        }

        private static void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            CalculateSum(e, nameof(RFActivityLogBaseDataModel.BalanceHours),
                totalAmount => DecimalConverter.Convert(totalAmount, null));
        }

        private void CalculateSumHourly(GroupFooterTextCalcEventArgs e, string fieldName)
        {
            // When the activity type is not hourly, CalculationOutput is not assigned, so the
            // footer keeps whatever value the event args already held.
            if (IsHourly == false)
                return;

            CalculateSum(e, fieldName, totalAmount => DecimalConverter.Convert(totalAmount, null));
        }

        private static void CalculateSum(GroupFooterTextCalcEventArgs e, string fieldName,
            Func<decimal, string> func)
        {
            // A missing or empty group leaves CalculationOutput unassigned instead of writing a
            // zero.
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            // The formatter runs only after the full recursive total is known, so each footer is
            // formatted once.
            var totalAmount = Sum(e.Group, fieldName);
            e.CalculationOutput = func(totalAmount);
        }

        /// <summary>
        /// Totals one field over a group and recurses into nested groups, so an outer group sums
        /// every row beneath it. For example, a group holding a subgroup with Hours 1.5 and 2 plus
        /// a direct row with Hours 0.5 yields 4.0.
        /// </summary>
        private static decimal Sum(CollectionViewGroup group, string fieldName)
        {
            // This guard also covers the recursive calls, where an empty nested group contributes
            // 0.
            if (group == null || group.Items.Count == 0)
                return 0;

            var sum = decimal.Zero;
            foreach (var item in group.Items)
            {
                // Items that are neither a group nor an RFActivityLogBaseDataModel are skipped and
                // add nothing.
                if (item is CollectionViewGroup)
                {
                    sum += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFActivityLogBaseDataModel)
                {
                    var data = item as RFActivityLogBaseDataModel;
                    // The field name is matched against nameof constants, so a name with no
                    // matching case adds nothing and its total stays 0.
                    switch (fieldName)
                    {
                        case nameof(RFActivityLogBaseDataModel.Units):
                            sum += data.Units;
                            break;
                        case nameof(RFActivityLogBaseDataModel.BillableNo):
                            sum += data.BillableNo;
                            break;
                        case nameof(RFActivityLogBaseDataModel.AdjustNo):
                            sum += data.AdjustNo;
                            break;
                        case nameof(RFActivityLogBaseDataModel.BilledNo):
                            sum += data.BilledNo;
                            break;
                        case nameof(RFActivityLogBaseDataModel.BalanceNo):
                            sum += data.BalanceNo;
                            break;
                        case nameof(RFActivityLogBaseDataModel.BilledAmount):
                            sum += data.BilledAmount;
                            break;
                        case nameof(RFActivityLogBaseDataModel.BillableAmount):
                            sum += data.BillableAmount;
                            break;
                        case nameof(RFActivityLogBaseDataModel.BalanceAmount):
                            sum += data.BalanceAmount;
                            break;
                        case nameof(RFActivityLogBaseDataModel.Amount):
                            sum += data.Amount;
                            break;
                        case nameof(RFActivityLogBaseDataModel.AdjustAmount):
                            sum += data.AdjustAmount;
                            break;
                        case nameof(RFActivityLogBaseDataModel.Hours):
                            sum += data.Hours;
                            break;
                        case nameof(RFActivityLogBaseDataModel.AdjustHours):
                            sum += data.AdjustHours;
                            break;
                        case nameof(RFActivityLogBaseDataModel.BilledHours):
                            sum += data.BilledHours;
                            break;
                        case nameof(RFActivityLogBaseDataModel.BalanceHours):
                            sum += data.BalanceHours;
                            break;
                        case nameof(RFActivityLogBaseDataModel.EstCost):
                            sum += data.EstCost;
                            break;
                        case nameof(RFActivityLogBaseDataModel.EstProfit):
                            sum += data.EstProfit;
                            break;
                    }
                }
            }

            return sum;
        }
        #endregion
    }
}
