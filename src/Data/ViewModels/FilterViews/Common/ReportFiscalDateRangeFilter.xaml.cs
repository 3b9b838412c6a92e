/*
 * Runs a report filter with a from-date picker, a to-date picker and a financial-year combo, and
 * keeps the three in step within a window of financial years. A date pick moves the combo to that
 * date's year and pulls the pickers into it. A year pick shifts both dates into that year.
 * Code-driven changes use event-suppressed setters, so one control's update does not run the other
 * handlers again. InitialiseDateRanges sets the starting dates. Validate checks the range and
 * stores it for reuse on the next initialisation. Real changes bubble out as
 * FiscalDateRangeChanged.
 */
#region

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.BaseClasses;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    ///     Interaction logic for ReportFiscalDateRangeFilter.xaml
    /// </summary>
    public partial class ReportFiscalDateRangeFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        #region Fields

        /// <summary>
        /// Registered once in the static constructor, and the FiscalDateRangeChanged accessors add
        /// and remove handlers against it.
        /// </summary>
        public static readonly RoutedEvent FiscalDateRangeChangedRoutedEvent;
        /// <summary>
        /// Baseline for IsDirty and ResetFilters, written only by SetDefaultDates. The to-date
        /// already carries the filter end time, so it compares equal to To.
        /// </summary>
        private DateTime? _defaultFrom;
        private DateTime? _defaultTo;
        /// <summary>
        /// Makes InitialiseDateRanges clamp its arguments and read the conversion and purge dates
        /// only on its first call.
        /// </summary>
        private bool _initialisedDateRanges;
        /// <summary>
        /// Last range reported by RaiseDateRangeChangedRoutedEvent, kept so that an unchanged range
        /// raises no second event.
        /// </summary>
        private DateTime? _previousToDate;
        private DateTime? _previousStartDate;
        /// <summary>
        /// Stays null unless the convert-or-purge option was passed on first initialisation. While
        /// it has a value, IsValidDate skips its earliest-allowed-date check.
        /// </summary>
        private DateTime? _startFinancialDate;

        #endregion

        static ReportFiscalDateRangeFilter()
        {
            // Bubbling strategy lets containers handle the change with a handler attached above
            // this control.
            FiscalDateRangeChangedRoutedEvent = EventManager.RegisterRoutedEvent(nameof(FiscalDateRangeChanged),
                RoutingStrategy.Bubble, typeof(FiscalDateRangeChangedRoutedEventHandler),
                typeof(ReportFiscalDateRangeFilter));
        }

        #region Constructors

        /// <summary>
        /// Used by XAML: no report view model, and the default end is the last day of the current
        /// month.
        /// </summary>
        public ReportFiscalDateRangeFilter()
            : this(null, true)
        {
        }

        public ReportFiscalDateRangeFilter(IReportDataViewModel reportDataViewModel,
            bool defaultToDateIsLastDayOfMonth)
            : base(reportDataViewModel)
        {
            InitializeComponent();
            // Hands the base class this view's message element, so ResetMessage and
            // ShowErrorMessage show text here.
            DateFilterBlinkyMessage = bmDateFilter;

            // Both pickers share one handler, which tells them apart by sender.
            dtpFromDate.DateChanged += OnDateChanged;
            dtpToDate.DateChanged += OnDateChanged;
            cmbFilterByYear.SelectionChanged += OnFiscalYearChanged;

            // Example: on 17 Oct the default is 1–31 Oct, or 1–17 Oct when
            // defaultToDateIsLastDayOfMonth is false. SetDefaultDates may replace both.
            var today = DateUtility.NowForClient();
            SetDefaultDates(DateUtility.GetFirstDayOfThisMonth(today),
                defaultToDateIsLastDayOfMonth ? DateUtility.GetLastDayOfThisMonth(today) : today);
        }
        #endregion

        #region Properties

        /// <summary>
        /// An empty picker reads as today, so callers always get a date. IsDirty checks the picker
        /// itself to tell empty from chosen.
        /// </summary>
        public DateTime From =>
            dtpFromDate.SelectedDate == null ? DateUtility.TodayForClient() : dtpFromDate.SelectedDate.Value.Date;

        /// <summary>
        /// Same fallback as From. A chosen date gets the filter end time from
        /// SetTimeForDateToFilter.
        /// </summary>
        public DateTime To =>
            dtpToDate.SelectedDate == null
                ? DateUtility.TodayForClient()
                : DateUtility.SetTimeForDateToFilter(dtpToDate.SelectedDate.Value);

        public FinancialYearTypes SelectedFinancialYearType => cmbFilterByYear.SelectedFinancialYearType;

        public bool IsNextFinacialYearEnabled
        {
            get => cmbFilterByYear.IsNextYearEnabled;
            set => cmbFilterByYear.IsNextYearEnabled = value;
        }

        /// <summary>
        /// Returns 0 when the combo has no year selected.
        /// </summary>
        public int SelectedFinancialYear => cmbFilterByYear.SelectedYear ?? 0;

        public bool IsSevenFinacialYearEnabled
        {
            get => cmbFilterByYear.IsSevenFinacialYearEnabled;
            set => cmbFilterByYear.IsSevenFinacialYearEnabled = value;
        }

        public string OverridedFinacialYearText
        {
            get => lblFinancialYear.Text;
            // Widens the label column in steps by text length. The longer threshold is tested
            // first, so the longest labels get the widest column. The width is set before the
            // text.
            set
            {
                GridLength firstColWidth = DefaultFilterProperties.DefaultFirstColWidth;
                if (value.Length > DefaultFilterProperties.MaxLabelLengthForWideColumnWidth)
                {
                    firstColWidth = DefaultFilterProperties.DefaultWiderFirstColWidth;
                }
                else if (value.Length > DefaultFilterProperties.MaxLabelLengthForNormalColumnWidth)
                {
                    firstColWidth = DefaultFilterProperties.DefaultWideFirstColWidth;
                }

                grdMain.ColumnDefinitions[0].Width = firstColWidth;
                lblFinancialYear.Text = value;
            }
        }

        private bool IsDirty
        {
            get
            {
                // Empty pickers become null here rather than today, so clearing a picker counts as
                // a change from the defaults.
                var fromDate = dtpFromDate.SelectedDate == null ? null : (DateTime?)From;
                DateTime? toDate = dtpToDate.SelectedDate == null ? null : (DateTime?)To;

                return !fromDate.Equals(_defaultFrom) || !toDate.Equals(_defaultTo);
            }
        }

        public override bool HasFilters => IsDirty;

        #endregion

        #region Methods

        public override bool Validate()
        {
            // Clears any earlier message first. Each later check can then show its own.
            ResetMessage();

            dtpFromDate.ValidateText();
            dtpToDate.ValidateText();

            // Short-circuits: the end date is checked only when the start passes. Both calls run
            // the same range checks and differ only in the final IsDateChangeAllowed call.
            var isValid = ValidateStartDate() && ValidateEndDate();
            if (isValid)
            {
                // Only a valid range is kept. InitialiseDateRanges reads this entry back and
                // prefers it over the dates it is given.
                DateFiltersStore.Store(new DateFilterEntry {FromDate = From, ToDate = To});
            }

            return isValid;
        }

        public event FiscalDateRangeChangedRoutedEventHandler FiscalDateRangeChanged
        {
            add => AddHandler(FiscalDateRangeChangedRoutedEvent, value);
            remove => RemoveHandler(FiscalDateRangeChangedRoutedEvent, value);
        }

        protected void SetDefaultDates(DateTime from, DateTime to)
        {
            // Falls back when the range misses the current financial year entirely or either end
            // is refused by IsDateChangeAllowed. Example: with the year starting 1 Apr, the
            // defaults become 1–30 Apr.
            if (from > DataModelsService.RFDataViewModelFactory.CurrentFinancialYearEndDate ||
                to < DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate ||
                !IsDateChangeAllowed(from, true) || !IsDateChangeAllowed(to, false))
            {
                _defaultFrom = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate;
                _defaultTo =
                    DateUtility.SetTimeForDateToFilter(DateUtility.GetLastDayOfThisMonth(
                        DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate));
            }
            else
            {
                _defaultFrom = from.Date;
                _defaultTo = DateUtility.SetTimeForDateToFilter(to);
            }

            // Setting defaults marks the filter valid, whatever the pickers hold.
            IsValid = true;
        }

        public void InitialiseDateRanges(DateTime fromDate, DateTime toDate, bool isReportSampling,
            bool isFinancialYearStartFromConvertOrPurge = false)
        {
            // On first use, a range wholly outside last-year-start to next-year-end is replaced by
            // the first month of the current year. A range that sticks out on one side is trimmed
            // on the start side, or otherwise on the end side, never both.
            if (!_initialisedDateRanges)
            {
                if (fromDate > DataModelsService.RFDataViewModelFactory.NextFinancialYearEndDate ||
                    toDate < DataModelsService.RFDataViewModelFactory.LastFinancialYearStartDate)
                {
                    fromDate = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate;
                    toDate = DateUtility.GetLastDayOfThisMonth(
                        DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate);
                }
                else if (fromDate < DataModelsService.RFDataViewModelFactory.LastFinancialYearStartDate)
                {
                    fromDate = DataModelsService.RFDataViewModelFactory.LastFinancialYearStartDate;
                }
                else if (toDate > DataModelsService.RFDataViewModelFactory.NextFinancialYearEndDate)
                {
                    toDate = DataModelsService.RFDataViewModelFactory.NextFinancialYearEndDate;
                }

                InitStartFinancialYear(isFinancialYearStartFromConvertOrPurge);
                _initialisedDateRanges = true;
            }

            // A range stored by an earlier successful Validate wins over the arguments. It is not
            // clamped again.
            var retainedDates = DateFiltersStore.GetStoredEntry();
            if (retainedDates != null)
            {
                fromDate = retainedDates.FromDate;
                toDate = retainedDates.ToDate;
            }

            // Sampling confines the range to the current financial year and also resets the
            // defaults. Otherwise the dates are shown as given and the constructor's defaults
            // stay.
            if (isReportSampling)
            {
                if (fromDate > DataModelsService.RFDataViewModelFactory.CurrentFinancialYearEndDate ||
                    toDate < DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate ||
                    !IsDateChangeAllowed(fromDate, true) ||
                    !IsDateChangeAllowed(toDate, false))
                {
                    dtpFromDate.ChangeDateWithEventSuppressed(
                        DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate);
                    dtpToDate.ChangeDateWithEventSuppressed(
                        DateUtility.GetLastDayOfThisMonth(
                            DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate));
                    cmbFilterByYear.ChangeYearWithEventSuppressed(
                        DataModelsService.RFDataViewModelFactory.CurrentFinancialYear);
                }
                else
                {
                    dtpFromDate.ChangeDateWithEventSuppressed(fromDate);
                    dtpToDate.ChangeDateWithEventSuppressed(toDate);
                    // The combo follows the to-date's fiscal year.
                    cmbFilterByYear.ChangeYearWithEventSuppressed(GetFinancialYear(toDate));
                }

                SetDefaultDates(fromDate, toDate);
            }
            else
            {
                dtpFromDate.ChangeDateWithEventSuppressed(fromDate);
                dtpToDate.ChangeDateWithEventSuppressed(toDate);
                cmbFilterByYear.ChangeYearWithEventSuppressed(GetFinancialYear(toDate));
            }

            // Marks the filter valid after any initialisation; IsValidDate runs only from
            // Validate.
            IsValid = true;
        }

        private void InitStartFinancialYear(bool isFinancialYearStartFromConvertOrPurge)
        {
            if (!isFinancialYearStartFromConvertOrPurge)
            {
                return;
            }

            // The later of the conversion and purge dates becomes the earliest start. Only a purge
            // date later than the conversion date replaces it.
            _startFinancialDate = DataModelsService.RFDataViewModelFactory.ConversionDate;

            var purgeDate = DataModelsService.RFDataViewModelFactory.PurgeDate;
            if (purgeDate != null && purgeDate > _startFinancialDate)
            {
                _startFinancialDate = purgeDate;
            }

            if (_startFinancialDate != null)
            {
                // Uses the date's own calendar year when IsInFinancialYear accepts it for that
                // year with the last fiscal month, and the following year otherwise.
                cmbFilterByYear.StartFinancialYear = DateUtility.IsInFinancialYear(_startFinancialDate.Value,
                        _startFinancialDate.Value.Year, DataModelsService.RFDataViewModelFactory.LastFiscalMonth)
                    ? _startFinancialDate.Value.Year
                    : _startFinancialDate.Value.Year + 1;
            }
        }

        private void RaiseDateRangeChangedRoutedEvent()
        {
            // Nothing is raised when neither picker moved since the last call. The previous values
            // are still updated when one picker is empty, but no event goes out.
            if (_previousStartDate == dtpFromDate.SelectedDate && _previousToDate == dtpToDate.SelectedDate)
            {
                return;
            }

            _previousStartDate = dtpFromDate.SelectedDate;
            _previousToDate = dtpToDate.SelectedDate;
            if (_previousStartDate == null)
            {
                return;
            }

            if (_previousToDate == null)
            {
                return;
            }

            // The event's year comes from the start date, while the combo is synced from the
            // to-date elsewhere.
            var eventArgs = new FiscalDateRangeChangedRoutedEventArgs(FiscalDateRangeChangedRoutedEvent,
                                    _previousStartDate.Value, _previousToDate.Value,
                                    GetFinancialYear(_previousStartDate.Value));
            RaiseEvent(eventArgs);
        }

        private void OnFiscalYearChanged(object sender, SelectionChangedEventArgs e)
        {
            ResetMessage();
            //suppress event because during changing dates, we don't want to execute this event
            e.Handled = true;

            // Runs only when a year and both dates exist. Each date keeps its month and day and
            // moves into the chosen year.
            if ((cmbFilterByYear.SelectedYear != null) && (dtpFromDate.SelectedDate != null && dtpToDate.SelectedDate != null))
            {
                var newStartYear = cmbFilterByYear.SelectedYear.Value;
                var yearOffset = 0;
                // A month after the last fiscal month falls in the previous calendar year.
                // Example: last fiscal month 3, chosen 2025, from 15 May → 15 May 2024, and 10 Feb
                // → 10 Feb 2025.
                if (dtpFromDate.SelectedDate.Value.Month >
                    DataModelsService.RFDataViewModelFactory.LastFiscalMonth)
                {
                    yearOffset = 1;
                }

                // The day is clamped to the target month's length, so 29 Feb becomes 28 Feb in a
                // non-leap year.
                var newStartDate = new DateTime(newStartYear - yearOffset, dtpFromDate.SelectedDate.Value.Month,
                    Math.Min(dtpFromDate.SelectedDate.Value.Day,
                        DateTime.DaysInMonth(newStartYear - yearOffset, dtpFromDate.SelectedDate.Value.Month)));

                dtpFromDate.ChangeDateWithEventSuppressed(newStartDate);

                yearOffset = dtpToDate.SelectedDate.Value.Month >
                             DataModelsService.RFDataViewModelFactory.LastFiscalMonth
                    ? 1
                    : 0;
                var newEndYear = newStartYear - yearOffset;
                // The end date gets no such clamp, so 29 Feb is stepped back a day on the picker
                // itself before the new date is built. The picker is set directly here, not
                // through its event-suppressed setter.
                if (!DateTime.IsLeapYear(newEndYear))
                {
                    if (dtpToDate.SelectedDate.Value.Month == 2)
                    {
                        if (dtpToDate.SelectedDate.Value.Day == 29)
                        {
                            dtpToDate.SelectedDate = dtpToDate.SelectedDate.Value.AddDays(-1);
                        }
                    }
                }

                var newEndDate = new DateTime(newEndYear, dtpToDate.SelectedDate.Value.Month,
                    dtpToDate.SelectedDate.Value.Day);
                dtpToDate.ChangeDateWithEventSuppressed(newEndDate);

                // Raised once, after both pickers are updated.
                RaiseDateRangeChangedRoutedEvent();
            }
        }

        private void OnDateChanged(object sender, DateChangedRoutedEventArgs e)
        {
            // A cleared picker leaves the other picker and the combo alone, but the range-changed
            // check still runs.
            if (e.Date.HasValue)
            {
                var newFinancialYear = GetFinancialYear(e.Date.Value);
                // A from-date change adjusts the from picker through ChangeDatePickerStartDate. A
                // to-date change adjusts the to picker through ChangeDatePickerEndDate.
                if (sender.Equals(dtpFromDate))
                {
                    ChangeDatePickerStartDate(newFinancialYear);
                }
                else
                {
                    ChangeDatePickerEndDate(newFinancialYear);
                }

                // Suppressed so OnFiscalYearChanged does not shift the dates again.
                cmbFilterByYear.ChangeYearWithEventSuppressed(newFinancialYear);
            }

            IsValid = true;

            RaiseDateRangeChangedRoutedEvent();
        }

        private static int GetFinancialYear(DateTime value)
        {
            // All fiscal-year mapping in this class goes through the factory.
            return DataModelsService.RFDataViewModelFactory.GetFiscalYear(value);
        }

        /// <summary>
        /// Checks run in order and the first failure shows its message. The order is: both dates
        /// present, end not before start, range inside the allowed years, then the single-year
        /// restriction. Only the final IsDateChangeAllowed call uses value and isFromDate.
        /// </summary>
        private bool IsValidDate(DateTime? value, bool isFromDate)
        {
            ResetMessage();

            if (dtpToDate.SelectedDate == null || dtpFromDate.SelectedDate == null)
            {
                ShowErrorMessage(RFStrings.Msg_EnterValidDate);
                return false;
            }

            if (dtpToDate.SelectedDate < dtpFromDate.SelectedDate)
            {
                ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                return false;
            }

            // The upper bound is the current year's end, plus one year when next year is enabled.
            // The lower bound is the current year's start minus five years, or minus one
            // otherwise. Example: start 1 Apr 2024 gives earliest 1 Apr 2019 or 1 Apr 2023.
            var yearNextOffSet = IsNextFinacialYearEnabled ? 1 : 0;
            var yearSevenOffSet = IsSevenFinacialYearEnabled ? -5 : -1;
            // Because && binds tighter than ||, the end-date bound always applies. The start-date
            // bound applies only when _startFinancialDate is unset.
            if (dtpToDate.SelectedDate > DataModelsService.RFDataViewModelFactory.CurrentFinancialYearEndDate.AddYears(
                    yearNextOffSet) ||
                dtpFromDate.SelectedDate <
                DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(yearSevenOffSet) &&
                !_startFinancialDate.HasValue)
            {
                if (!_startFinancialDate.HasValue && IsSevenFinacialYearEnabled)
                {
                    ShowErrorMessage(RFStrings.Msg_InvalidSevenPeriodDate);
                }
                else
                {
                    ShowErrorMessage(RFStrings.Msg_EnterValidDate);
                }

                return false;
            }

            // Applies only when this restriction is set; both ends must then map to the same
            // fiscal year.
            if (DateRestrictions.ToListWithCheck().Contains(DateRestrictionType.MustBeWithinASingleFinancialYear))
            {
                if (DataModelsService.RFDataViewModelFactory.GetFiscalYear(dtpToDate.SelectedDate.Value) !=
                    DataModelsService.RFDataViewModelFactory.GetFiscalYear(dtpFromDate.SelectedDate.Value))
                {
                    ShowErrorMessage(RFStrings.ErrMsg_SameFinancialYear);
                    return false;
                }
            }

            return IsDateChangeAllowed(value, isFromDate);
        }

        private void ChangeDatePickerStartDate(int financialYear)
        {
            // This is the start date of the given fiscal year. Example: current year 2025 starting
            // 1 Apr 2024, financialYear 2023 → 1 Apr 2022.
            var minimumDate = DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(
                financialYear - DataModelsService.RFDataViewModelFactory.CurrentFinancialYear);

            if (dtpFromDate.SelectedDate == null)
            {
                dtpFromDate.ChangeDateWithEventSuppressed(minimumDate);
                return;
            }

            DateTime? newDate = null;
            var currentYear = GetFinancialYear(dtpFromDate.SelectedDate.Value);
            // A later target year moves the start to the first of the to-date's month, or clears
            // it when the to-date is empty. An earlier target year shifts the start back by the
            // year difference.
            if (currentYear < financialYear)
            {
                if (dtpToDate.SelectedDate != null)
                {
                    newDate = DateUtility.GetFirstDayOfThisMonth(dtpToDate.SelectedDate.Value);
                }

                dtpFromDate.ChangeDateWithEventSuppressed(newDate);
            }
            else if (currentYear > financialYear)
            {
                newDate = new DateTime(dtpFromDate.SelectedDate.Value.Year - (currentYear - financialYear),
                    dtpFromDate.SelectedDate.Value.Month,
                    dtpFromDate.SelectedDate.Value.Day);
                dtpFromDate.ChangeDateWithEventSuppressed(newDate);
            }

            // The start date is never left before the start of the target year. This also catches
            // a date moved forward that still falls short of it.
            if (dtpFromDate.SelectedDate < minimumDate)
            {
                dtpFromDate.ChangeDateWithEventSuppressed(minimumDate);
            }
        }

        private void ChangeDatePickerEndDate(int financialYear)
        {
            // Last day of the last fiscal month in the target year. Example: month 3, year 2025 →
            // 31 Mar 2025.
            var maximumDate =
                DateUtility.GetLastDayOfThisMonth(new DateTime(financialYear,
                    DataModelsService.RFDataViewModelFactory.LastFiscalMonth, 1));

            if (dtpToDate.SelectedDate == null)
            {
                dtpToDate.ChangeDateWithEventSuppressed(maximumDate);
                return;
            }

            DateTime? newDate = null;
            var currentYear = GetFinancialYear(dtpToDate.SelectedDate.Value);
            // This is the reverse of the start-date case. An earlier target year moves the end to
            // the last day of the from-date's month, or clears it when the from-date is empty. A
            // later target year shifts the end forward by the year difference.
            if (currentYear < financialYear)
            {
                newDate = new DateTime(dtpToDate.SelectedDate.Value.Year + (financialYear - currentYear),
                    dtpToDate.SelectedDate.Value.Month,
                    dtpToDate.SelectedDate.Value.Day);
                dtpToDate.ChangeDateWithEventSuppressed(newDate);
            }
            else if (currentYear > financialYear)
            {
                if (dtpFromDate.SelectedDate != null)
                {
                    newDate = DateUtility.GetLastDayOfThisMonth(dtpFromDate.SelectedDate.Value);
                }

                dtpToDate.ChangeDateWithEventSuppressed(newDate);
            }

            // The end date is capped at the end of the target year.
            if (dtpToDate.SelectedDate > maximumDate)
            {
                dtpToDate.ChangeDateWithEventSuppressed(maximumDate);
            }
        }

        public bool ValidateStartDate()
        {
            return IsValidDate(dtpFromDate.SelectedDate, true);
        }

        public bool ValidateEndDate()
        {
            return IsValidDate(dtpToDate.SelectedDate, false);
        }

        /// <summary>
        /// Called after a reset so the combo matches the restored to-date without firing
        /// OnFiscalYearChanged.
        /// </summary>
        private void AutoReflectFiscalYear()
        {
            if (dtpToDate.SelectedDate == null)
            {
                return;
            }

            var financialYear = GetFinancialYear(dtpToDate.SelectedDate.Value);
            cmbFilterByYear.ChangeYearWithEventSuppressed(financialYear);
        }

        /// <summary>
        /// Returns true only when the pickers differed from the defaults. The restore is
        /// event-suppressed, so no FiscalDateRangeChanged event is raised.
        /// </summary>
        public override bool ResetFilters()
        {
            ResetMessage();

            if (IsDirty)
            {
                dtpFromDate.ChangeDateWithEventSuppressed(_defaultFrom);
                dtpToDate.ChangeDateWithEventSuppressed(_defaultTo);
                AutoReflectFiscalYear();
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Row count of the layout grid, reported for the containing filter layout.
        /// </summary>
        public int NumberFilterRows => grdMain.RowDefinitions.Count;
    }
}
