/*
 * Holds one payroll report period choice with its year and derives FromDate and ToDate from them.
 * Setting Year, Period or a custom range each calls SetDateRange, so the dates follow the latest
 * change. The switch places July to December in Year - 1 and January to June in Year. With Year
 * 2024, for example, March starts on 1 March 2024 while October starts on 1 October 2023. Custom
 * ranges keep the user's dates but are moved into that year and clamped to it.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Utilities;
using VALNEVIK.Huxley.Utilities;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class PayrollPeriodItem
    {
        private int _year;

        /// <summary>
        /// Uses the factory's current payroll year when no year is given.
        /// </summary>
        public PayrollPeriodItem(PayrollReportPeriod period)
            : this(period, RFDataViewModelFactory.CurrentPayrollYear)
        {
        }

        PayrollReportPeriod _period = PayrollReportPeriod.Custom;
        public PayrollPeriodItem(PayrollReportPeriod period, int year)
        {
            _year = year;
            _period = period;
            // These seed dates matter only for Custom, where SetDateRange moves them into Year;
            // every named period overwrites them.
            FromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient());
            ToDate = DateUtility.TodayForClient();
            SetDateRange();
        }

        public DateTime? FromDate { get; private set; }

        public DateTime? ToDate { get; private set; }

        public int Year
        {
            get { return _year; }
            // Under Custom, changing the year shifts the existing custom dates into the new year
            // instead of replacing them.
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

        public void SetCustomDateRange(DateTime? from, DateTime? to)
        {
            // The period becomes Custom before SetDateRange runs, so the given dates are kept and
            // only moved and clamped into Year.
            _period = PayrollReportPeriod.Custom;
            FromDate = from;
            ToDate = to;
            SetDateRange();
        }

        /// <summary>
        /// Moves a date to the same month and day inside finYear, where months after June land in
        /// finYear - 1 and the rest in finYear. For example, with finYear 2023, 15 March 2020
        /// becomes 15 March 2023 and 10 August 2020 becomes 10 August 2022. A null date is returned
        /// unchanged.
        /// </summary>
        private static DateTime? SetPayrollYear(DateTime? date, int finYear)
        {
            if (date.HasValue)
            {
                var dval = date.Value;
                if (dval.Month > 6)
                    finYear = finYear - 1;
                var yearDiff = finYear - dval.Year;
                if (yearDiff != 0)
                    date = dval.AddYears(yearDiff);
            }

            return date;
        }

        private void SetDateRange()
        {
            switch (_period)
            {
                case PayrollReportPeriod.Custom:
                    //Want to make sure that the setting of the years will work, and if outside the range will
                    //reset it
                    FromDate = SetPayrollYear(FromDate, Year);
                    ToDate = SetPayrollYear(ToDate, Year);

                    // Lifted comparisons involving a null date are false, so a missing ToDate or
                    // FromDate stays null here. A FromDate after the clamped ToDate is reset to
                    // the year start.
                    if (ToDate > DateUtility.PayrollYearEndDate(Year))
                        ToDate = DateUtility.PayrollYearEndDate(Year);
                    if ((FromDate > ToDate) || (FromDate < DateUtility.PayrollYearStartDate(Year)))
                        FromDate = DateUtility.PayrollYearStartDate(Year);

                    break;
                case PayrollReportPeriod.July:
                    // July, JulyToSeptember and FullYear start from
                    // DateUtility.PayrollYearStartDate rather than from an explicit 1 July.
                    FromDate = DateUtility.PayrollYearStartDate(Year);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 7);
                    break;
                case PayrollReportPeriod.August:
                    FromDate = new DateTime(Year - 1, 8, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 8);
                    break;
                case PayrollReportPeriod.September:
                    FromDate = new DateTime(Year - 1, 9, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 9);
                    break;
                case PayrollReportPeriod.October:
                    FromDate = new DateTime(Year - 1, 10, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 10);
                    break;
                case PayrollReportPeriod.November:
                    FromDate = new DateTime(Year - 1, 11, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 11);
                    break;
                case PayrollReportPeriod.December:
                    FromDate = new DateTime(Year - 1, 12, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 12);
                    break;
                case PayrollReportPeriod.January:
                    FromDate = new DateTime(Year, 1, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 1);
                    break;
                case PayrollReportPeriod.February:
                    FromDate = new DateTime(Year, 2, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 2);
                    break;
                case PayrollReportPeriod.March:
                    FromDate = new DateTime(Year, 3, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 3);
                    break;
                case PayrollReportPeriod.April:
                    FromDate = new DateTime(Year, 4, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 4);
                    break;
                case PayrollReportPeriod.May:
                    FromDate = new DateTime(Year, 5, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 5);
                    break;
                case PayrollReportPeriod.June:
                    FromDate = new DateTime(Year, 6, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 6);
                    break;
                case PayrollReportPeriod.JulyToSeptember:
                    FromDate = DateUtility.PayrollYearStartDate(Year);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 9);
                    break;
                case PayrollReportPeriod.OctoberToDecember:
                    FromDate = new DateTime(Year - 1, 10, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year - 1, 12);
                    break;
                case PayrollReportPeriod.JanuaryToMarch:
                    FromDate = new DateTime(Year, 1, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 3);
                    break;
                case PayrollReportPeriod.AprilToJune:
                    FromDate = new DateTime(Year, 4, 1);
                    ToDate = DateUtility.GetMonthEndDay(Year, 6);
                    break;
                case PayrollReportPeriod.FullYear:
                    FromDate = DateUtility.PayrollYearStartDate(Year);
                    // The full year ends with GetMonthEndDay for June of Year, the same end as
                    // AprilToJune.
                    ToDate = DateUtility.GetMonthEndDay(Year, 6);
                    break;
            }
        }

        public override string ToString()
        {
            // The display text is the localised name of the period alone, without the year or
            // dates.
            return _period.GetLocalisedText(RFDataViewModelFactory.ProductProfile);
        }
    }
}
