/*
 * Computes the footer totals and drilldown behaviour of an activity log diary report. The
 * constructor subscribes one handler per footer cell. When a footer needs its text, its handler
 * casts the group's items to activity log models, filters them, sums one field and writes
 * formatted text into the event args. Money totals count only posted entries, and hours totals
 * count only timesheet entries. Elapsed time is shown as hours:minutes. Drilldown checks and
 * actions go to TimeBillingHelper, and the report date range comes from the view model's start and
 * end dates.
 */
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using System;
using VALNEVIK.Huxley.RF.Core.Services.Data;


namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    public partial class ActivityLogDiaryView
    {
        public ActivityLogDiaryView()
        {
            // The footer objects subscribed to below are used only after this call, which builds
            // the declared view content.
            InitializeComponent();

            ElapsedFooter.Calc += ElapsedFooter_Calc;
            AmountFooter.Calc += AmountFooter_Calc;
            AdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
            BillableAmtFooter.Calc += BillableAmtFooter_Calc;
            BilledAmtFooter.Calc += BilledAmtFooter_Calc;
            BalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
            HoursFooter.Calc += HoursFooter_Calc;
            AdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
            BilledHoursFooter.Calc += BilledHoursFooter_Calc;
            BalanceHoursFooter.Calc += BalanceHoursFooter_Calc;
        }

        #region Footer Text Calculation
        
        private void ElapsedFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Both sums stay zero when there is no group, which leads to the blank-output branch
            // below.
            double minSum = 0;
            double hrSum = 0;
            if (e.Group != null)
            {
                // The Minutes and Hours components are summed separately and combined later, so
                // minute totals above 59 carry into hours through TimeSpan addition. For example,
                // entries of 1:45 and 2:30 give minSum 75 and hrSum 3, for a total of 4:15.
                minSum = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Elapsed.Minutes);
                hrSum = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Elapsed.Hours);
            }

            var minutes = TimeSpan.FromMinutes(minSum);
            var hours = TimeSpan.FromHours(hrSum);

            // A zero total gives blank footer text rather than a zero time.
            if (minutes == TimeSpan.Zero && hours == TimeSpan.Zero)
            {
                e.CalculationOutput = string.Empty;
                return;
            }

            var total = hours + minutes;
            // TotalHours is truncated to an int, so hours beyond a day stay in the hour figure: 26
            // hours 5 minutes prints as "26:05". Minutes are padded to two digits.
            e.CalculationOutput = string.Format("{0:#}:{1:0#}", (int)total.TotalHours, total.Minutes);

        }

        private void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // This stays null only when there is no group. Enumerable.Sum over nullable decimals
            // skips null values and returns 0 for an empty sequence, so a group with no posted
            // entries still totals 0.
            decimal? totAmount = null;
            if (e.Group != null)
            {
                // Only posted activities count toward money totals; the other amount footers
                // repeat this filter on a different field.
                totAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                  .Where(c => c.ActivityStatus.Equals(ActivityStatus.Posted))
                  .Sum(a => a.Amount);
            }

            // The null-coalesce covers the missing-group case, so the converter always receives a
            // number.
            e.CalculationOutput = CurrencyConverter.Convert(totAmount ?? 0, null);
        }

        private void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totAmount = null;
            if (e.Group != null)
            {
                totAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                   .Where(c => c.ActivityStatus.Equals(ActivityStatus.Posted))
                   .Sum(a => a.AdjustAmount);
            }

            e.CalculationOutput = CurrencyConverter.Convert(totAmount ?? 0, null);
        }

        private void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totAmount = null;
            if (e.Group != null)
            {
                totAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                 .Where(c => c.ActivityStatus.Equals(ActivityStatus.Posted))
                 .Sum(a => a.BillableAmount);
            }

            e.CalculationOutput = CurrencyConverter.Convert(totAmount ?? 0, null);
        }

        private void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totAmount = null;
            if (e.Group != null)
            {
                totAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                  .Where(c => c.ActivityStatus.Equals(ActivityStatus.Posted))
                  .Sum(a => a.BilledAmount);
            }

            e.CalculationOutput = CurrencyConverter.Convert(totAmount ?? 0, null);
        }

        private void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totAmount = null;
            if (e.Group != null)
            {
                totAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                    .Where(c => c.ActivityStatus.Equals(ActivityStatus.Posted))
                    .Sum(a => a.BalanceAmount);
            }

            e.CalculationOutput = CurrencyConverter.Convert(totAmount ?? 0, null);
        }

        private void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totHours = null;
            if (e.Group != null)
            {
                // Unlike the other hour footers, plain hours are filtered by type only, so
                // timesheet entries of any status are included.
                totHours = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                    .Where(c => c.ActivityType.Equals(ActivityType.Timesheet))
                    .Sum(a => a.Hours);
            }

            // Hours use the decimal converter rather than the currency converter used for amounts.
            e.CalculationOutput = DecimalConverter.Convert(totHours ?? 0, null);
        }

        private void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totHours = null;
            if (e.Group != null)
            {
                // Adjusted, billed and balance hours need both a timesheet type and a posted
                // status.
                totHours = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                .Where(c => c.ActivityType.Equals(ActivityType.Timesheet) && c.ActivityStatus.Equals(ActivityStatus.Posted))
                .Sum(a => a.AdjustHours);
            }

            e.CalculationOutput = DecimalConverter.Convert(totHours ?? 0, null);
        }

        private void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totHours = null;
            if (e.Group != null)
            {
                totHours = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                .Where(c => c.ActivityType.Equals(ActivityType.Timesheet) && c.ActivityStatus.Equals(ActivityStatus.Posted))
                .Sum(a => a.BilledHours);
            }

            e.CalculationOutput = DecimalConverter.Convert(totHours ?? 0, null);
        }

        private void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? totHours = null;
            if (e.Group != null)
            {
                totHours = e.Group.Items.Cast<RFActivityLogBaseDataModel>()
                 .Where(c => c.ActivityType.Equals(ActivityType.Timesheet) && c.ActivityStatus.Equals(ActivityStatus.Posted))
                 .Sum(a => a.BalanceHours);
            }

            e.CalculationOutput = DecimalConverter.Convert(totHours ?? 0, null);
        }

        #endregion Footer Text Calculation

        #region Drilldowns

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Null rows and rows of any other model type are never drillable.
            var adjModel = dataModel as RFActivityLogBaseDataModel;

            if (adjModel == null)
                return false;

            return TimeBillingHelper.CheckCellDrilldownEnable(columnName, adjModel);
        }


        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drilldowns whose args are the record-specific subtype are handled;
            // every other drilldown is ignored.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivityLogBaseDataModel drillDownModel = null;
                string columnName = string.Empty;

                // Returns without action when the clicked cell's column and row model cannot be
                // resolved.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out drillDownModel))
                    return;

                TimeBillingHelper.CheckReportDrilldown(columnName, drillDownModel);
            }
        }

        #endregion Drilldowns
        
        #region Base class overriding methods
        // Gets the base data view model
        // as the activity log detail data view model
        protected ActivityLogDetailDataViewModel DataViewModel
        {
            // Hides the base property with a typed view. It yields null when the base view model
            // is not an activity log detail model, and the method below checks for that.
            get { return base.DataViewModel as ActivityLogDetailDataViewModel; }
        }

        protected override void SetBaseReportFields()
        {

            if (DataViewModel != null)
            {
                // The date range field is set only when the view model exists and both dates have
                // values; otherwise it is left untouched.
                if (DataViewModel.StartDate != null)
                {
                    if (DataViewModel.EndDate != null)
                    {
                        SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
                    }
                }
            }
        }
        #endregion Base class overriding methods
    }
}
