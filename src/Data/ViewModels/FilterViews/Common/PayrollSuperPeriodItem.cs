/*
 * Turns a payroll year and a report period choice into a FromDate/ToDate pair for a report filter.
 * The year spans two calendar years: July to December fall in Year - 1 and January to June in
 * Year, as SetPayrollYear and the fixed cases show. Every change to Year or Period, every custom
 * range and both constructors go through SetDateRange, so the dates follow the latest setting.
 * With Period None, the current dates are kept but moved into the chosen year and clamped to its
 * bounds. Every other listed period overwrites both dates.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class PayrollSuperPeriodItem
    {
        private int _year;
        /// <summary>
        /// Starts as None, but both constructors overwrite it before SetDateRange runs.
        /// </summary>
        private PayrollReportPeriod _period = PayrollReportPeriod.None;

        /// <summary>
        /// Uses the factory's current payroll year as Year.
        /// </summary>
        public PayrollSuperPeriodItem(PayrollReportPeriod period)
            : this(period, RFDataViewModelFactory.CurrentPayrollYear)
        {
        }

        public PayrollSuperPeriodItem(PayrollReportPeriod period, int year)
        {
            _year = year;
            _period = period;
            // These are seed values for the None case: the first of this month to today.
            // SetDateRange then moves them into the given payroll year and clamps them.
            FromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient());
            ToDate = DateUtility.TodayForClient();
            SetDateRange();
        }

        public DateTime? FromDate { get; private set; }

        public DateTime? ToDate { get; private set; }

        public int Year
        {
            get { return _year; }
            // With Period None, changing the year moves the existing custom dates into the new
            // year rather than resetting them.
            set
            {
                _year = value;
                SetDateRange();
            }
        }

        public PayrollReportPeriod Period
        {
            get { return _period; }
            set
            {
                _period = value;
                SetDateRange();
            }
        }

        /// <summary>
        /// Clearing the period first sends SetDateRange through the None branch. The given dates
        /// are moved into the current payroll year and clamped, not replaced by a fixed period. A
        /// null end stays null.
        /// </summary>
        public void SetCustomDateRange(DateTime? from, DateTime? to)
        {
            _period = PayrollReportPeriod.None;
            FromDate = from;
            ToDate = to;
            SetDateRange();
        }

        /// <summary>
        /// Keeps the month and day but sets the calendar year so the date falls in payroll year
        /// finYear: months after June map to finYear - 1, and the rest map to finYear. Example with
        /// finYear 2025: 15 Mar 2024 gives diff 1 and becomes 15 Mar 2025, while 10 Aug 2024 maps
        /// to 2024, so diff is 0 and it is unchanged. AddYears turns 29 Feb into 28 Feb in a
        /// non-leap year.
        /// </summary>
        private static DateTime? SetPayrollYear(DateTime? date, int finYear)
        {
            if (date.HasValue)
            {
                var nDate = date.Value;

                if (nDate.Month > 6)
                {
                    finYear--;
                }

                var diff = finYear - nDate.Year;
                if (diff != 0)
                {
                    date = nDate.AddYears(diff);
                }
            }
            return date;
        }

        private void SetDateRange()
        {
            switch (_period)
            {
                case PayrollReportPeriod.None:

                    FromDate = SetPayrollYear(FromDate, Year);
                    ToDate = SetPayrollYear(ToDate, Year);

                    // A lifted comparison with a null date is false, so a null end skips both
                    // clamps.
                    if (ToDate > DateUtility.PayrollYearEndDate(Year)) ToDate = DateUtility.PayrollYearEndDate(Year);

                    // A start after the clamped end, or before the year start, falls back to the
                    // year start. Example: with Year 2025, 20 Mar 2025 to 5 Mar 2025 becomes year
                    // start to 5 Mar 2025.
                    if (FromDate > ToDate || FromDate < DateUtility.PayrollYearStartDate(Year))
                        FromDate = DateUtility.PayrollYearStartDate(Year);

                    break;
                // Q1 starts at the payroll year start and ends at the end of July in Year - 1.
                case PayrollReportPeriod.Q1:
                    FromDate = DateUtility.PayrollYearStartDate(Year);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 7);
                    break;

                // Each of these month cases covers one whole calendar month, August to December,
                // in Year - 1.
                case PayrollReportPeriod.JulyToAugust:
                    FromDate = new DateTime(Year - 1, 8, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 8);
                    break;

                case PayrollReportPeriod.JulyToSeptember:
                    FromDate = new DateTime(Year - 1, 9, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 9);
                    break;

                case PayrollReportPeriod.JulyToOctober:
                    FromDate = new DateTime(Year - 1, 10, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 10);
                    break;

                case PayrollReportPeriod.JulyToNovember:
                    FromDate = new DateTime(Year - 1, 11, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 11);
                    break;

                case PayrollReportPeriod.JulyToDecember:
                    FromDate = new DateTime(Year - 1, 12, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 12);
                    break;

                // Each of these covers one whole calendar month, January to June, in Year.
                case PayrollReportPeriod.JanuaryToFebruary:
                    FromDate = new DateTime(Year, 1, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 1);
                    break;

                case PayrollReportPeriod.JanuaryToMarch:
                    FromDate = new DateTime(Year, 2, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 2);
                    break;

                case PayrollReportPeriod.JanuaryToApril:
                    FromDate = new DateTime(Year, 3, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 3);
                    break;

                case PayrollReportPeriod.JanuaryToMay:
                    FromDate = new DateTime(Year, 4, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 4);
                    break;

                case PayrollReportPeriod.JanuaryToJune:
                    FromDate = new DateTime(Year, 5, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 5);
                    break;

                case PayrollReportPeriod.JanuaryToJuly:
                    FromDate = new DateTime(Year, 6, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 6);
                    break;

                // Half1 runs from the payroll year start to the end of September in Year - 1.
                // Half2 runs from October to December of that same calendar year.
                case PayrollReportPeriod.Half1:
                    FromDate = DateUtility.PayrollYearStartDate(Year);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 9);
                    break;

                case PayrollReportPeriod.Half2:
                    FromDate = new DateTime(Year - 1, 10, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 12);
                    break;

                case PayrollReportPeriod.Q2:
                    FromDate = new DateTime(Year, 1, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 3);
                    break;

                case PayrollReportPeriod.Q3:
                    FromDate = new DateTime(Year, 4, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 6);
                    break;

                // The whole year runs from the payroll year start to the end of June in Year.
                case PayrollReportPeriod.Year:
                    FromDate = DateUtility.PayrollYearStartDate(Year);
                    ToDate = DateUtility.GetMonthEndDay(Year, 6);
                    break;
            }
        }

        /// <summary>
        /// The display text is the period's localised name for the factory's product profile. A
        /// custom range therefore shows the text for None.
        /// </summary>
        public override string ToString()
        {
            return ((Enum)_period).GetLocalisedText(RFDataViewModelFactory.ProductProfile);
        }
    }
}
