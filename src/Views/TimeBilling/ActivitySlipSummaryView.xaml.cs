/*
 * Lays out activity log rows as a grouped report and fills each activity-group footer and the
 * grand-total footer by summing fields of the RFActivityLogBaseDataModel rows under the group. The
 * constructor collapses the activity group header and footer, then subscribes Calc handlers on
 * both sets of footer cells. Amount, estimate and hour cells share one handler for group and grand
 * footers, while unit and count cells use separate Grand handlers. Each handler returns early on
 * an empty group, may write the not-available text when a TimeBillingHelper check on the group
 * returns true, and otherwise formats the result of the recursive Sum. Group visibility follows
 * the SUBTOTALBYGROUP report parameter when the data context changes and the SubtotalByGroup value
 * when it changes, and each case then refreshes group styles.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System;
using System.Windows;
using System.Windows.Data;


namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    public partial class ActivitySlipSummaryView : ReportView
    {
        public ActivitySlipSummaryView()
        {
            InitializeComponent();

            // Header and footer start collapsed and are shown only later, by the data-context or
            // SubtotalByGroup handlers below.
            activityGroup.GroupHeaderVisiblity = Visibility.Collapsed;
            activityGroup.GroupFooterVisiblity = Visibility.Collapsed;

            // Subscription uses +=, so these two calls run once here to give each footer cell a
            // single handler.
            ActivityGroupFooterCalc();
            FooterGrandTotalCalc();
        }
        protected override void OnReportDataViewPropertyChanged(object sender, ReportDataViewPropertyChangedEventArgs e)
        {

            // Only tagged property changes are handled; untagged changes neither toggle visibility
            // nor refresh styles.
            if (!string.IsNullOrEmpty(e.PropertyTag))
            {
                if (e.NewValue is SubtotalBy && e.PropertyTag == "SubtotalByGroup")
                {
                    // Any SubtotalBy other than SubtotalBy.Total shows the activity group header
                    // and footer; Total collapses both.
                    activityGroup.GroupHeaderVisiblity = ((SubtotalBy)e.NewValue) != SubtotalBy.Total ? Visibility.Visible : Visibility.Collapsed;
                    activityGroup.GroupFooterVisiblity = ((SubtotalBy)e.NewValue) != SubtotalBy.Total ? Visibility.Visible : Visibility.Collapsed;
                }
                // Runs for every tagged change, not only SubtotalByGroup, so other tagged
                // properties also refresh group styling.
                UpdateGroupStyles(false);
            }
        }
        //this includes all activity to sum up the footer
        private void FooterGrandTotalCalc()
        {
            // Grand cells for amounts, estimates and hours reuse the group-footer handlers, so the
            // grand total follows the same row filtering and not-available checks as each group
            // footer.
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
            // Units and count cells get the Grand handlers instead, which are gated only on
            // IsHourly and never write the not-available text.
            footerGrandUnitsFooter.Calc += GrandUnitsFooter_Calc;
            footerGrandBillableNoFooter.Calc += GrandBillableNoFooter_Calc;
            footerGrandAdjustNoFooter.Calc += GrandAdjustNoFooter_Calc;
            footerGrandBilledNoFooter.Calc += GrandBilledNoFooter_Calc;
            footerGrandBalanceNoFooter.Calc += GrandBalanceNoFooter_Calc;
        }

        private void ActivityGroupFooterCalc()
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
        /// Units are added for every row whatever its status or type, and no TimeBillingHelper
        /// check applies to this cell.
        /// </summary>
        private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            //if there are no rows in the group dont sum up the total
            if (e.Group == null || e.Group.Items.Count == 0 || (!IsHourly && DataViewModel.SubtotalByGroup.Equals(SubtotalBy.Activity)))
            {
                // Also skips when the selected type is not hourly while subtotals are by activity,
                // so the cell is left without output in that case.
                return;
            }


            var sum = Sum(e.Group, "Units");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            //if there are no rows in the group dont sum up the total

            if (e.Group == null || e.Group.Items.Count == 0 || (!IsHourly && DataViewModel.SubtotalByGroup.Equals(SubtotalBy.Activity)))
            {
                return;
            }
            // When the status check on the group returns true, the cell shows the localized
            // not-available text instead of a number.
            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }
            // Sum adds AdjustNo only for rows whose status is Open.
            var sum = Sum(e.Group, "AdjustNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            //if there are no rows in the group dont sum up the total

            if (e.Group == null || e.Group.Items.Count == 0 || (!IsHourly && DataViewModel.SubtotalByGroup.Equals(SubtotalBy.Activity)))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "BillableNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        /// <summary>
        /// Unlike the count handlers, amount handlers have no IsHourly or SubtotalBy gate; they
        /// only stop on an empty group or the status check.
        /// </summary>
        private void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "BillableAmount");
            // Format "c" uses the current culture's currency; for example 1234.5 gives "$1,234.50"
            // under en-US.
            e.CalculationOutput = sum.ToString("c");
        }
        private void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "BilledAmount");
            e.CalculationOutput = sum.ToString("c");
        }
        private void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "BalanceAmount");
            e.CalculationOutput = sum.ToString("c");
        }
        private void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "Amount");
            e.CalculationOutput = sum.ToString("c");
        }
        private void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            // The key "AdjustAmt" is read by Sum from the AdjustAmount property.
            var sum = Sum(e.Group, "AdjustAmt");
            e.CalculationOutput = sum.ToString("c");
        }
        private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            //if there are no rows in the group dont sum up the total

            if (e.Group == null || e.Group.Items.Count == 0 || (!IsHourly && DataViewModel.SubtotalByGroup.Equals(SubtotalBy.Activity)))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "BilledNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }
        private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            //if there are no rows in the group dont sum up the total

            if (e.Group == null || e.Group.Items.Count == 0 || (!IsHourly && DataViewModel.SubtotalByGroup.Equals(SubtotalBy.Activity)))
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "BalanceNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        /// <summary>
        /// Estimates use the activity-type check rather than the status check, matching Sum, which
        /// adds EstCost only for hourly rows.
        /// </summary>
        private void EstCostFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "EstCost");
            e.CalculationOutput = sum.ToString("c");
        }
        private void EstProfitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "EstProfit");
            e.CalculationOutput = sum.ToString("c");
        }

        /// <summary>
        /// Hours also uses only the type check; Sum adds Hours for hourly rows whatever their
        /// status.
        /// </summary>
        private void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            if (TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }
            var sum = Sum(e.Group, "Hours");
            e.CalculationOutput = DecimalConverter.Convert(sum);

        }
        /// <summary>
        /// Either check being true yields the not-available text, because Sum limits adjusted hours
        /// to rows that are both hourly and open.
        /// </summary>
        private void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e) || TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "AdjustHours");
            e.CalculationOutput = DecimalConverter.Convert(sum);

        }

        private void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e) || TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "BilledHours");
            e.CalculationOutput = DecimalConverter.Convert(sum);

        }
        private void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (TimeBillingHelper.CheckforGroupActivityStatus(e) || TimeBillingHelper.CheckforGroupActivityType(e))
            {
                e.CalculationOutput = RFStrings.Report_Text_NotAvailable;
                return;
            }

            var sum = Sum(e.Group, "BalanceHours");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        /// <summary>
        /// Grand unit and count cells ignore SubtotalByGroup; they are computed only when the
        /// filter's selected type is hourly.
        /// </summary>
        private void GrandUnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            //if there are no rows in the group dont sum up the total

            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly)
            {
                return;
            }

            var sum = Sum(e.Group, "Units");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void GrandAdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly)
            {
                return;
            }

            var sum = Sum(e.Group, "AdjustNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void GrandBillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {

            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly)
            {
                return;
            }

            var sum = Sum(e.Group, "BillableNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        private void GrandBilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {

            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly)
            {
                return;
            }

            var sum = Sum(e.Group, "BilledNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }
        private void GrandBalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {

            if (e.Group == null || e.Group.Items.Count == 0 || !IsHourly)
            {
                return;
            }

            var sum = Sum(e.Group, "BalanceNo");
            e.CalculationOutput = DecimalConverter.Convert(sum);
        }

        /// <summary>
        /// Recursive to aggregate sub groups
        /// </summary>
        private static decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                // A null or empty group, including an empty nested subgroup, adds 0 to its
                // parent's sum.
                return 0;
            }


            decimal sum = 0;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFActivityLogBaseDataModel)
                {
                    var data = item as RFActivityLogBaseDataModel;

                    // Type and status are tested per row, so a group that mixes types or statuses
                    // sums only the rows that qualify for the field.
                    var isHourly = data.ActivityType == ActivityType.Hourly;
                    var isActivityOpen = data.ActivityStatus == ActivityStatus.Open;
                    // Units and DaysOpen are the only fields added regardless of row status and
                    // type; a null DaysOpen adds 0.
                    if (fieldName == "Units") sum += data.Units;
                    else if (fieldName == "BillableNo") sum += isActivityOpen ? data.BillableNo : 0;
                    else if (fieldName == "BillableAmount") sum += isActivityOpen ? data.BillableAmount : 0;
                    else if (fieldName == "BilledAmount") sum += isActivityOpen ? data.BilledAmount : 0;
                    else if (fieldName == "BalanceAmount") sum += isActivityOpen ? data.BalanceAmount : 0;
                    else if (fieldName == "Amount") sum += isActivityOpen ? data.Amount : 0;
                    else if (fieldName == "AdjustNo") sum += isActivityOpen ? data.AdjustNo : 0;
                    else if (fieldName == "AdjustAmt") sum += isActivityOpen ? data.AdjustAmount : 0;
                    else if (fieldName == "BilledNo") sum += isActivityOpen ? data.BilledNo : 0;
                    else if (fieldName == "BalanceNo") sum += isActivityOpen ? data.BalanceNo : 0;
                    else if (fieldName == "Hours") sum += isHourly ? data.Hours : 0;
                    else if (fieldName == "AdjustHours") sum += isHourly && isActivityOpen ? data.AdjustHours : 0;
                    else if (fieldName == "BilledHours") sum += isHourly && isActivityOpen ? data.BilledHours : 0;
                    else if (fieldName == "BalanceHours") sum += isHourly && isActivityOpen ? data.BalanceHours : 0;
                    else if (fieldName == "EstCost") sum += isHourly ? data.EstCost : 0;
                    else if (fieldName == "EstProfit") sum += isHourly ? data.EstProfit : 0;
                    else if (fieldName == "DaysOpen") sum += data.DaysOpen.HasValue ? data.DaysOpen.Value : 0;

                }
            }

            return sum;
        }

        protected ActivitySlipSummaryDataViewModel DataViewModel
        {
            get
            {
                // The as cast yields null when the base view model is not an
                // ActivitySlipSummaryDataViewModel; callers here other than SetBaseReportFields
                // use it without a null check.
                return base.DataViewModel as ActivitySlipSummaryDataViewModel;
            }
        }
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            // The boolean report parameter defaults to false, so unless it is set to true the
            // activity group header and footer stay collapsed when a new context arrives.
            var subTotalbyGroup = DataViewModel.GetReportParameter<bool>("SUBTOTALBYGROUP", false);
            activityGroup.GroupHeaderVisiblity = subTotalbyGroup ? Visibility.Visible : Visibility.Collapsed;
            activityGroup.GroupFooterVisiblity = subTotalbyGroup ? Visibility.Visible : Visibility.Collapsed;
            // Styles are refreshed after both visibility flags are set so the group renders with
            // the new state.
            UpdateGroupStyles(false);
        }



        protected bool IsHourly
        {
            get
            {
                // Decided by the primary filter's selected type, not by the rows, so one setting
                // controls every unit and count footer.
                return DataViewModel.PrimaryFiltersView.SelectedType.Equals(ActivityType.Hourly);
            }
        }

        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                // The date range field is set only when both dates are present; the casts unwrap
                // the nullable values checked just above.
                if (DataViewModel.StartDate != null && DataViewModel.EndDate != null)
                    SetReportDateRangeField((DateTime)DataViewModel.StartDate, (DateTime)DataViewModel.EndDate);
            }
        }
    }
}
