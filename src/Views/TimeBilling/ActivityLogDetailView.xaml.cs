/*
 * Builds the activity-log detail report's group footers, cell drilldown rules and date-range
 * header. The constructor hooks a Calc handler onto each of fourteen footers. When a footer asks
 * for its text, the handler totals one column over the group's RFActivityLogBaseDataModel rows and
 * formats the result. Drilldown requests and the "can this cell drill down" check are both handed
 * to TimeBillingHelper for activity-log rows. SetBaseReportFields copies the view model's start
 * and end dates into the report's date-range field.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    using System;
    using System.Linq;

    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Core.Services.Data;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;

    public partial class ActivityLogDetailView : ReportView
    {
        public ActivityLogDetailView()
        {
            // This runs before the subscriptions below so that the named footer elements declared
            // in the markup are already loaded when their Calc events are hooked.
            this.InitializeComponent();
            // Each footer gets its own handler, and every handler sums a different column. The
            // five amount footers format with CurrencyConverter and the nine count and hours
            // footers use DecimalConverter, so a new footer must pick the converter that matches
            // its column.
            UnitsFooter.Calc += new GroupFooterTextCalcEventHandler(UnitsFooter_Calc);
            AdjustNoFooter.Calc += new GroupFooterTextCalcEventHandler(AdjustNoFooter_Calc);
            BillableNoFooter.Calc += new GroupFooterTextCalcEventHandler(BillableNoFooter_Calc);
            BilledNoFooter.Calc += new GroupFooterTextCalcEventHandler(BilledNoFooter_Calc);
            BalanceNoFooter.Calc += new GroupFooterTextCalcEventHandler(BalanceNoFooter_Calc);
            AmountFooter.Calc += new GroupFooterTextCalcEventHandler(AmountFooter_Calc);
            AdjustAmtFooter.Calc += new GroupFooterTextCalcEventHandler(AdjustAmtFooter_Calc);
            BillableAmtFooter.Calc += new GroupFooterTextCalcEventHandler(BillableAmtFooter_Calc);
            BilledAmtFooter.Calc += new GroupFooterTextCalcEventHandler(BilledAmtFooter_Calc);
            BalanceAmtFooter.Calc += new GroupFooterTextCalcEventHandler(BalanceAmtFooter_Calc);
            HoursFooter.Calc += new GroupFooterTextCalcEventHandler(HoursFooter_Calc);
            AdjustHoursFooter.Calc += new GroupFooterTextCalcEventHandler(AdjustHoursFooter_Calc);
            BilledHoursFooter.Calc += new GroupFooterTextCalcEventHandler(BilledHoursFooter_Calc);
            BalanceHoursFooter.Calc += new GroupFooterTextCalcEventHandler(BalanceHoursFooter_Calc);
        }

        #region Report Footer Event

        private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The total starts as null so that a missing group can still produce text. With no
            // group, total stays null and the ?? turns it into 0M, so the footer shows a formatted
            // zero rather than being left blank.
            decimal? total = null;
            if (e.Group != null)
            {
                // Cast throws InvalidCastException if any grouped item is not an
                // RFActivityLogBaseDataModel. An empty group sums to 0. For example, Units of 2,
                // 3.5 and 1 give 6.5, which DecimalConverter then formats.
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Units);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }

        private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                // This handler follows the same null-group and cast rules as the Units handler and
                // differs only in the column summed, here AdjustNo.
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.AdjustNo);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }

        private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BillableNo);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }

        private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BilledNo);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }

        private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BalanceNo);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }

        private void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Amount);
            }
            // Amount totals go through CurrencyConverter, so 120.5 plus 79.5 is shown as a
            // currency value of 200 instead of a plain decimal.
            e.CalculationOutput = CurrencyConverter.Convert(total ?? 0M);
        }

        private void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.AdjustAmount);
            }
            e.CalculationOutput = CurrencyConverter.Convert(total ?? 0M);
        }

        private void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BillableAmount);
            }
            e.CalculationOutput = CurrencyConverter.Convert(total ?? 0M);
        }

        private void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BilledAmount);
            }
            e.CalculationOutput = CurrencyConverter.Convert(total ?? 0M);
        }

        private void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BalanceAmount);
            }
            e.CalculationOutput = CurrencyConverter.Convert(total ?? 0M);
        }

        private void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                // Hours are summed like the unit columns and shown through DecimalConverter, not
                // as currency.
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Hours);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }

        private void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.AdjustHours);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }

        private void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BilledHours);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }

        private void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                // BalanceHours is the last of the fourteen footer columns and is formatted as a
                // decimal, like the other hours columns.
                total = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BalanceHours);
            }
            e.CalculationOutput = DecimalConverter.Convert(total ?? 0M);
        }
        
        #endregion

        #region Drilldown methods

        /// <summary>
        /// Only data-record drilldowns whose arguments are ReportDataRecordDrilldownEventArgs are
        /// handled here. Any other drilldown type or argument class falls through and does nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivityLogBaseDataModel activityLog = null;
                // These initial values are overwritten by the out parameters of
                // GetDrilldownCellDetails.
                string columnName = String.Empty;

                // If the clicked cell's column and activity-log row cannot be resolved, the
                // drilldown is dropped without calling the helper.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out activityLog))
                {
                    return;
                }

                // TimeBillingHelper decides what to open from the column name and the row, so this
                // view holds no per-column drilldown logic itself.
                TimeBillingHelper.CheckReportDrilldown(columnName, activityLog);
                return;
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Rows that are not activity-log models never allow drilldown. This keeps
            // TimeBillingHelper from receiving a null row.
            RFActivityLogBaseDataModel activityLog = dataModel as RFActivityLogBaseDataModel;
            if (activityLog == null)
                return false;

            // The same helper that performs drilldowns decides which columns are clickable, so the
            // enable check and the action stay consistent.
            return TimeBillingHelper.CheckCellDrilldownEnable(columnName, activityLog);
        }

        #endregion

        #region Properties

        protected ActivityLogDetailDataViewModel DataViewModel
        {
            // This property hides the base DataViewModel with a typed view. It returns null when
            // the base view model is absent or of another type, which is why callers check it for
            // null first.
            get { return base.DataViewModel as ActivityLogDetailDataViewModel; }
        }

        #endregion
        
        #region Private methods

        protected override void SetBaseReportFields()
        {
            // Without a view model of the expected type, the date-range field is left unset.
            if (DataViewModel != null)
            {
                // The range is set only when both dates are present. If only one end is known,
                // nothing is written rather than showing an open-ended range.
                if (DataViewModel.StartDate.HasValue)
                {
                    if (DataViewModel.EndDate.HasValue)
                    {
                        // For example, a start of the 1st and an end of the 31st of a month are
                        // passed through unchanged as that month's range.
                        SetReportDateRangeField(DataViewModel.StartDate.Value, DataViewModel.EndDate.Value);
                    }
                }
            }
        }

        #endregion
    }
}
