/*
 * Computes the group-footer texts of an hourly productivity detail report. Each footer control
 * raises a Calc event for a grouped collection view, and the matching handler sums one numeric
 * field of the activity-log records under that group through the recursive Sum helper. Hour totals
 * are formatted with DecimalConverter, and money totals with the current culture's currency
 * format. Two fields carry hour totals between handlers, so the percentage footers depend on the
 * total handlers having run earlier for the same group. The report's date-range header is filled
 * from the view model's start and end dates.
 */
using VALNEVIK.Huxley.RF.Core.Services.ChannelService;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System;
using System.Linq;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
    /// <summary>
    /// Interaction logic for ProductivityHourlyDetailView.xaml
    /// </summary>
    public partial class ProductivityHourlyDetailView : ReportView
    {
        /// <summary>
        /// Hour total kept from an earlier footer handler and used as the numerator by the three
        /// percentage footers; it is not reset between groups.
        /// </summary>
        private decimal _totalAdjustHours;
        /// <summary>
        /// Total Hours of the group most recently handled by HoursFooter_Calc, and the denominator
        /// of every percentage footer; like the field above, it carries over from one group to the
        /// next.
        /// </summary>
        private decimal _totalHours;

        /// <summary>
        /// Typed view of the base DataViewModel; the as cast yields null when no model is set or
        /// when it is of another type, which SetBaseReportFields checks for.
        /// </summary>
        private ProductivityHourlyDetailDataViewModel TimeBillingDataViewModel
        {
            get { return this.DataViewModel as ProductivityHourlyDetailDataViewModel; }
        }

        public ProductivityHourlyDetailView()
        {
            // InitializeComponent must run first because it creates the named footer controls from
            // the XAML; subscribing before it would dereference null fields.
            InitializeComponent();



            // Twelve footers are wired, each to its own handler; the three PerHours footers
            // compute percentages from totals that other handlers stored.
            HoursFooter.Calc += HoursFooter_Calc;
            AdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
            AdjustPerHoursFooter.Calc += AdjustPerHoursFooter_Calc;
            ChargeFooter.Calc += ChargeFooter_Calc;
            ChargePerHoursFooter.Calc += ChargePerHoursFooter_Calc;
            NonChargeFooter.Calc += NonChargeFooter_Calc;
            NonChargePerHoursFooter.Calc += NonChargePerHoursFooter_Calc;
            AmountFooter.Calc += AmountFooter_Calc;
            AdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
            ChargeableAmtFooter.Calc += ChargeableAmtFooter_Calc;
            BilledAmtFooter.Calc += BilledAmtFooter_Calc;
            BalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
        }

        private void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group returns without setting CalculationOutput and without touching
            // _totalHours, so the footer text stays as the event arguments already had it.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            // Kept in the field so that the percentage footers of the same group can divide by it.
            this._totalHours = this.Sum(e.Group, "Hours");
            e.CalculationOutput = DecimalConverter.Convert(this._totalHours, null);
        }

        private void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            this._totalAdjustHours = this.Sum(e.Group, "AdjustHours");
            e.CalculationOutput = DecimalConverter.Convert(this._totalAdjustHours, null);
        }

        private void AdjustPerHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            // Guards the division below, because decimal division by zero throws
            // DivideByZeroException; a group with no hours gets no percentage text.
            if (this._totalHours == 0)
            {
                return;
            }

            // For example, 3.5 adjusted hours over 14 total hours gives 3.5 / 14 * 100 = 25, which
            // is passed to PercentageConverter as 25 rather than 0.25.
            var adjustPercentage = this._totalAdjustHours / this._totalHours * 100;
            e.CalculationOutput = PercentageConverter.Convert(adjustPercentage, null);
        }

        private void ChargeFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            this._totalAdjustHours = this.Sum(e.Group, "Charge");
            e.CalculationOutput = DecimalConverter.Convert(this._totalAdjustHours, null);
        }

        private void ChargePerHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (this._totalHours == 0)
            {
                return;
            }

            var adjustPercentage = this._totalAdjustHours / this._totalHours * 100;
            e.CalculationOutput = PercentageConverter.Convert(adjustPercentage, null);
        }

        private void NonChargeFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            this._totalAdjustHours = this.Sum(e.Group, "NonCharge");
            e.CalculationOutput = DecimalConverter.Convert(this._totalAdjustHours, null);
        }

        private void NonChargePerHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            if (this._totalHours == 0)
            {
                return;
            }

            var adjustPercentage = this._totalAdjustHours / this._totalHours * 100;
            e.CalculationOutput = PercentageConverter.Convert(adjustPercentage, null);
        }

        private void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var amount = this.Sum(e.Group, "Amount");
            // The "c" format follows the current culture, so 1234.5 shows as $1,234.50 under en-US
            // and differs under other cultures.
            e.CalculationOutput = amount.ToString("c");
        }

        private void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var amount = this.Sum(e.Group, "AdjustAmount");
            e.CalculationOutput = amount.ToString("c");
        }

        private void ChargeableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var amount = this.Sum(e.Group, "ChargeableAmount");
            e.CalculationOutput = amount.ToString("c");
        }

        private void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var amount = this.Sum(e.Group, "BilledAmount");
            e.CalculationOutput = amount.ToString("c");
        }

        private void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var amount = this.Sum(e.Group, "BalanceAmount");
            e.CalculationOutput = amount.ToString("c");
        }

        /// <summary>
        /// Adds up one named field across a group, descending into nested CollectionViewGroup items
        /// so that an outer group's footer covers every record in its subgroups; a group holding
        /// two subgroups with Hours 2 + 3 and 4 returns 9.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal rslt = 0;
            foreach (var item in group.Items)
            {
                // Subgroups are summed recursively, and a null or empty subgroup contributes 0.
                if (item is CollectionViewGroup)
                {
                    rslt += this.Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFActivityLogBaseDataModel)
                {
                    // Items that are neither a group nor an activity-log record are skipped, and a
                    // field name not listed here adds nothing, leaving the result at 0.
                    switch (fieldName)
                    {
                        case "Hours":
                            rslt += (item as RFActivityLogBaseDataModel).Hours;
                            break;
                        case "AdjustHours":
                            rslt += (item as RFActivityLogBaseDataModel).AdjustHours;
                            break;
                        case "Charge":
                            rslt += (item as RFActivityLogBaseDataModel).Charge;
                            break;
                        case "NonCharge":
                            rslt += (item as RFActivityLogBaseDataModel).NonCharge;
                            break;
                        case "Amount":
                            rslt += (item as RFActivityLogBaseDataModel).Amount;
                            break;
                        case "AdjustAmount":
                            rslt += (item as RFActivityLogBaseDataModel).AdjustAmount;
                            break;
                        case "ChargeableAmount":
                            rslt += (item as RFActivityLogBaseDataModel).ChargeableAmount;
                            break;
                        case "BilledAmount":
                            rslt += (item as RFActivityLogBaseDataModel).BilledAmount;
                            break;
                        case "BalanceAmount":
                            rslt += (item as RFActivityLogBaseDataModel).BalanceAmount;
                            break;
                    }
                }
            }

            // Decimal addition throws OverflowException, rather than wrapping, if the running
            // total exceeds decimal's range.
            return rslt;
        }

        protected override void SetBaseReportFields()
        {
            // The date-range header is set only when the view model is present and both dates have
            // values; otherwise the base report's field is left as it was.
            if (TimeBillingDataViewModel != null)
            {
                if (TimeBillingDataViewModel.StartDate.HasValue)
                {
                    if (TimeBillingDataViewModel.EndDate.HasValue)
                    {
                        this.SetReportDateRangeField(TimeBillingDataViewModel.StartDate.Value, TimeBillingDataViewModel.EndDate.Value);
                    }
                }
            }
        }
    }
}
