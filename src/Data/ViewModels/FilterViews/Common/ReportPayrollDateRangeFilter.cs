/*
 * A WPF filter control keeps a from/to date pair and a payroll-year combo box in step. It is
 * seeded either from stored or current-month dates through InitialiseDateRanges, or from dates
 * given to the constructor, and records reset defaults. Changing one date pulls the other into the
 * same payroll year and updates the combo; changing the combo shifts both dates into the chosen
 * payroll year. Both paths end in RaiseDateRangeChangedRoutedEvent, which bubbles
 * PayrollDateRangeChanged only when the pair really changed. Validate checks order and the allowed
 * window, then stores a valid range for the next InitialiseDateRanges.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public partial class ReportPayrollDateRangeFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        /// <summary>
        /// Kept so OnLoaded can detach itself the first time it runs; null afterwards means the
        /// Loaded work is done.
        /// </summary>
        private RoutedEventHandler OnLoadedHandler;
        /// <summary>
        /// Last pair seen by RaiseDateRangeChangedRoutedEvent, used to skip raising the event when
        /// neither date has changed.
        /// </summary>
        private DateTime? _previousStartDate;
        private DateTime? _previousToDate;
        /// <summary>
        /// Reset targets written by SetDefaultDates and compared by IsDirty; the end default goes
        /// through SetTimeForDateToFilter so it compares equal with To.
        /// </summary>
        private DateTime? _defaultFrom;
        private DateTime? _defaultTo;

        /// <summary>
        /// An empty picker reads as the client's today; otherwise the time part is dropped.
        /// </summary>
        public DateTime From
        {
            get
            {
                if (!dtpFromDate.SelectedDate.HasValue)
                    return DateUtility.TodayForClient();
                return dtpFromDate.SelectedDate.Value.Date;
            }
        }

        /// <summary>
        /// Goes through SetTimeForDateToFilter, the same way _defaultTo is stored, so IsDirty
        /// compares like with like; an empty picker reads as the client's today without that
        /// adjustment.
        /// </summary>
        public DateTime To
        {
            get
            {
                if (!dtpToDate.SelectedDate.HasValue)
                    return DateUtility.TodayForClient();
                return DateUtility.SetTimeForDateToFilter(dtpToDate.SelectedDate.Value);
            }
        }

        public PayrollYearTypes SelectedPayrollYearType
        {
            get { return cmbFilterByYear.SelectedPayrollYearType; }
        }

        public bool IsNextPayrollYearEnabled
        {
            get { return cmbFilterByYear.IsNextYearEnabled; }
            set { cmbFilterByYear.IsNextYearEnabled = value; }
        }

        /// <summary>
        /// Returns 0 when the combo has no year selected.
        /// </summary>
        public int SelectedPayrollYear
        {
            get
            {
                if (!cmbFilterByYear.SelectedYear.HasValue)
                    return 0;
                return cmbFilterByYear.SelectedYear.Value;
            }
        }

        /// <summary>
        /// Always false, so IsValidDate's lower bound stays one year before the current payroll
        /// year start; setting it throws.
        /// </summary>
        public bool IsSevenPayrollYearEnabled
        {
            get { return false; }

            set { throw new NotSupportedException("Not supported!"); }
        }

        /// <summary>
        /// Shown in the payroll-year label on the first Loaded event, but only when non-empty.
        /// </summary>
        public string OverridedPayrollYearText { get; set; }

        public ReportPayrollDateRangeFilter()
            : this(null)
        {
        }

        public ReportPayrollDateRangeFilter(IReportDataViewModel reportDataViewModel, DateTime? startDate, DateTime? endDate)
            : base(reportDataViewModel)
        {
            InitializeComponent();

            DateFilterBlinkyMessage = bmDateFilter;

            dtpFromDate.DateChanged += OnDateChanged;
            dtpToDate.DateChanged += OnDateChanged;
            cmbFilterByYear.SelectionChanged += OnPayrollYearChanged;

            OnLoadedHandler = OnLoaded;
            Loaded += OnLoadedHandler;

            // With neither date given the range comes from InitialiseDateRanges, which also sets
            // the pickers; otherwise the pickers are set to the given range and it is recorded as
            // the reset defaults.
            if (!startDate.HasValue && !endDate.HasValue)
            {
                InitialiseDateRanges(DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()),
                                     DateUtility.GetLastDayOfThisMonth(DateUtility.NowForClient()), true);
                return;
            }

            // When only one date is given, the other falls back to its boundary of the current
            // month: a start of the 10th with no end gives the 10th to the month's last day.
            DateTime from = startDate.GetValueOrDefault(DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            DateTime to = endDate.GetValueOrDefault(DateUtility.GetLastDayOfThisMonth(DateUtility.NowForClient()));
            dtpFromDate.ChangeDateWithEventSuppressed(from);
            dtpToDate.ChangeDateWithEventSuppressed(to);
            // The combo follows the payroll year of the end date, as in InitialiseDateRanges.
            AutoReflectPayrollYear();
            SetDefaultDates(from, to);
        }

        public ReportPayrollDateRangeFilter(IReportDataViewModel reportDataViewModel)
            : this(reportDataViewModel, null, null)
        {
        }

        /// <summary>
        /// Detaching on the first run means later Loaded events (WPF raises one each time the
        /// control re-enters a visual tree) do not reapply the label.
        /// </summary>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (OnLoadedHandler != null)
            {
                Loaded -= OnLoadedHandler;
                OnLoadedHandler = null;
            }

            if (!string.IsNullOrEmpty(OverridedPayrollYearText))
                lblPayrollYear.Text = OverridedPayrollYearText;
        }

        private void SetDefaultDates(DateTime from, DateTime to)
        {
            _defaultFrom = from.Date;
            _defaultTo = DateUtility.SetTimeForDateToFilter(to);
            IsValid = true;
        }

        /// <summary>
        /// A stored entry overrides both arguments. With isReportSampling the accepted range also
        /// becomes the reset default, and a rejected one is replaced by the first month of the
        /// current payroll year; without it the dates are applied as given and the defaults are
        /// left as they were.
        /// </summary>
        public void InitialiseDateRanges(DateTime fromDate, DateTime toDate, bool isReportSampling)
        {
            DateFilterEntry storedEntry = DateFiltersStore.GetStoredEntry();
            if (storedEntry != null)
            {
                fromDate = storedEntry.FromDate;
                toDate = storedEntry.ToDate;
            }

            if (isReportSampling)
            {
                // Rejected when the range lies wholly outside the current payroll year (starts
                // after its end or ends before its start) or the base refuses either date; a
                // partial overlap is accepted.
                if (fromDate > RFDataViewModelFactory.CurrentPayrollYearEndDate ||
                    toDate < RFDataViewModelFactory.CurrentPayrollYearStartDate ||
                    !IsDateChangeAllowed(fromDate, true, false) ||
                    !IsDateChangeAllowed(toDate, false, false))
                {
                    dtpFromDate.ChangeDateWithEventSuppressed(RFDataViewModelFactory.CurrentPayrollYearStartDate);
                    dtpToDate.ChangeDateWithEventSuppressed(DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentPayrollYearStartDate));
                    cmbFilterByYear.ChangeYearWithEventSuppressed(RFDataViewModelFactory.CurrentPayrollYear);

                    // The values are read back from the pickers; the fallbacks apply only if a
                    // picker stayed empty.
                    fromDate = dtpFromDate.SelectedDate.GetValueOrDefault(RFDataViewModelFactory.CurrentPayrollYearStartDate);
                    toDate = dtpToDate.SelectedDate.GetValueOrDefault(
                        DateUtility.SetTimeForDateToFilter(DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentPayrollYearStartDate)));
                }
                else
                {
                    dtpFromDate.SelectedDate = fromDate;
                    dtpToDate.SelectedDate = toDate;
                    cmbFilterByYear.ChangeYearWithEventSuppressed(GetPayrollYear(toDate));
                }

                SetDefaultDates(fromDate, toDate);
            }
            else
            {
                dtpFromDate.SelectedDate = fromDate;
                dtpToDate.SelectedDate = toDate;
                cmbFilterByYear.ChangeYearWithEventSuppressed(GetPayrollYear(toDate));
            }

            IsValid = true;
        }

        /// <summary>
        /// The snapshot is updated even when a date is missing, so setting the same pair again
        /// after a date was cleared still counts as a change. The payroll year in the event comes
        /// from the start date, while the combo usually follows the end date.
        /// </summary>
        private void RaiseDateRangeChangedRoutedEvent()
        {
            if (_previousStartDate == dtpFromDate.SelectedDate && _previousToDate == dtpToDate.SelectedDate)
                return;

            _previousStartDate = dtpFromDate.SelectedDate;
            _previousToDate = dtpToDate.SelectedDate;

            if (!_previousStartDate.HasValue || !_previousToDate.HasValue)
                return;

            var args = new PayrollDateRangeChangedRoutedEventArgs(PayrollDateRangeChangedRoutedEvent,
                                                                  _previousStartDate.Value,
                                                                  _previousToDate.Value,
                                                                  GetPayrollYear(_previousStartDate.Value));
            RaiseEvent(args);
        }

        /// <summary>
        /// Marking the selection change handled stops it bubbling further. Each date keeps its
        /// month and day and moves into the chosen payroll year, where months after June fall in
        /// the calendar year before the payroll-year number. For payroll year N, 15 Sep becomes 15
        /// Sep of N−1 and 31 Mar becomes 31 Mar of N.
        /// </summary>
        private void OnPayrollYearChanged(object sender, SelectionChangedEventArgs e)
        {
            ResetMessage();
            e.Handled = true;

            if (!cmbFilterByYear.SelectedYear.HasValue || !dtpFromDate.SelectedDate.HasValue || !dtpToDate.SelectedDate.HasValue)
                return;

            int payrollYear = cmbFilterByYear.SelectedYear.Value;

            DateTime fromDate = dtpFromDate.SelectedDate.Value;
            int yearOffset = fromDate.Month > 6 ? 1 : 0;
            dtpFromDate.ChangeDateWithEventSuppressed(CreateDate(payrollYear - yearOffset, fromDate.Month, fromDate.Day));

            DateTime toDate = dtpToDate.SelectedDate.Value;
            yearOffset = toDate.Month > 6 ? 1 : 0;
            dtpToDate.ChangeDateWithEventSuppressed(CreateDate(payrollYear - yearOffset, toDate.Month, toDate.Day));

            RaiseDateRangeChangedRoutedEvent();
        }

        /// <summary>
        /// The payroll year of the new date decides where the other picker goes: a new end date
        /// pulls the start date into that payroll year, and a new start date pulls the end date. A
        /// cleared date skips the alignment but still marks the filter valid and raises the range
        /// event.
        /// </summary>
        private void OnDateChanged(object sender, DateChangedRoutedEventArgs e)
        {
            if (e.Date.HasValue)
            {
                int payrollYear = GetPayrollYear(e.Date.Value);
                // A sender other than the start picker means the end picker changed, so the start
                // date is the one adjusted.
                if (!sender.Equals(dtpFromDate))
                    ChangeDatePickerStartDate(payrollYear);
                else
                    ChangeDatePickerEndDate(payrollYear);

                cmbFilterByYear.ChangeYearWithEventSuppressed(payrollYear);
            }

            IsValid = true;
            RaiseDateRangeChangedRoutedEvent();
        }

        private static int GetPayrollYear(DateTime value)
        {
            return DateUtility.GetPayrollYear(value);
        }

        /// <summary>
        /// The day is clamped to the month's length, so 29 Feb moved into a non-leap year becomes
        /// 28 Feb.
        /// </summary>
        private static DateTime CreateDate(int year, int month, int day)
        {
            return new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)));
        }

        /// <summary>
        /// The value is only passed to the base check; the checks before it read both pickers
        /// directly. Each failure shows its message and returns false. The window runs from one
        /// year (five if IsSevenPayrollYearEnabled) before the current payroll year start to its
        /// end, plus one year when IsNextPayrollYearEnabled.
        /// </summary>
        private bool IsValidDate(DateTime? value, bool isFromDate)
        {
            if (!dtpToDate.SelectedDate.HasValue || !dtpFromDate.SelectedDate.HasValue)
            {
                ShowErrorMessage(RFStrings.Msg_EnterValidDate);
                return false;
            }

            if (dtpToDate.SelectedDate < dtpFromDate.SelectedDate)
            {
                ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                return false;
            }

            int yearsAfter = IsNextPayrollYearEnabled ? 1 : 0;
            int yearsBefore = IsSevenPayrollYearEnabled ? -5 : -1;

            if (dtpToDate.SelectedDate > RFDataViewModelFactory.CurrentPayrollYearEndDate.AddYears(yearsAfter) ||
                dtpFromDate.SelectedDate < RFDataViewModelFactory.CurrentPayrollYearStartDate.AddYears(yearsBefore))
            {
                ShowErrorMessage(RFStrings.Msg_EnterValidDate);
                return false;
            }

            return base.IsDateChangeAllowed(value, isFromDate);
        }

        /// <summary>
        /// The minimum is the start of the given payroll year, found by shifting the current
        /// payroll-year start by the difference in years. A start in an earlier payroll year jumps
        /// to the first day of the end date's month; a start in a later one moves back by the year
        /// difference. Either result is then clamped up to the minimum.
        /// </summary>
        private void ChangeDatePickerStartDate(int payrollYear)
        {
            DateTime minimumDate = RFDataViewModelFactory.CurrentPayrollYearStartDate.AddYears(payrollYear - RFDataViewModelFactory.CurrentPayrollYear);
            DateTime? fromDate = dtpFromDate.SelectedDate;

            if (!fromDate.HasValue)
            {
                dtpFromDate.ChangeDateWithEventSuppressed(minimumDate);
                return;
            }

            int fromPayrollYear = GetPayrollYear(fromDate.Value);
            if (fromPayrollYear < payrollYear)
            {
                dtpFromDate.ChangeDateWithEventSuppressed(
                    DateUtility.GetFirstDayOfThisMonth(dtpToDate.SelectedDate.GetValueOrDefault(DateUtility.NowForClient())));
            }
            else if (fromPayrollYear > payrollYear)
            {
                dtpFromDate.ChangeDateWithEventSuppressed(
                    CreateDate(fromDate.Value.Year - (fromPayrollYear - payrollYear), fromDate.Value.Month, fromDate.Value.Day));
            }

            if (dtpFromDate.SelectedDate < minimumDate)
                dtpFromDate.ChangeDateWithEventSuppressed(minimumDate);
        }

        /// <summary>
        /// Mirrors ChangeDatePickerStartDate. An end in an earlier payroll year moves forward by
        /// the difference, and one in a later year becomes the last day of the start date's month.
        /// The result is then clamped down to the payroll-year end.
        /// </summary>
        private void ChangeDatePickerEndDate(int payrollYear)
        {
            DateTime maximumDate = DateUtility.PayrollYearEndDate(payrollYear);
            DateTime? toDate = dtpToDate.SelectedDate;

            if (!toDate.HasValue)
            {
                dtpToDate.ChangeDateWithEventSuppressed(maximumDate);
                return;
            }

            int toPayrollYear = GetPayrollYear(toDate.Value);
            if (toPayrollYear < payrollYear)
            {
                dtpToDate.ChangeDateWithEventSuppressed(
                    CreateDate(toDate.Value.Year + (payrollYear - toPayrollYear), toDate.Value.Month, toDate.Value.Day));
            }
            else if (toPayrollYear > payrollYear)
            {
                dtpToDate.ChangeDateWithEventSuppressed(
                    DateUtility.GetLastDayOfThisMonth(dtpFromDate.SelectedDate.GetValueOrDefault(DateUtility.NowForClient())));
            }

            if (dtpToDate.SelectedDate > maximumDate)
                dtpToDate.ChangeDateWithEventSuppressed(maximumDate);
        }

        /// <summary>
        /// The text of both pickers is validated before their values are read. The &amp;&amp; skips
        /// the end check once the start check fails, so only one message shows. The stored entry is
        /// what InitialiseDateRanges prefers next time.
        /// </summary>
        public override bool Validate()
        {
            ResetMessage();

            dtpFromDate.ValidateText();
            dtpToDate.ValidateText();

            bool isValid = ValidateStartDate() && ValidateEndDate();
            if (isValid)
                DateFiltersStore.Store(new DateFilterEntry { FromDate = From, ToDate = To });

            return isValid;
        }

        public bool ValidateStartDate()
        {
            return IsValidDate(dtpFromDate.SelectedDate, true);
        }

        public bool ValidateEndDate()
        {
            return IsValidDate(dtpToDate.SelectedDate, false);
        }

        private void AutoReflectPayrollYear()
        {
            if (dtpToDate.SelectedDate.HasValue)
                cmbFilterByYear.ChangeYearWithEventSuppressed(GetPayrollYear(dtpToDate.SelectedDate.Value));
        }

        /// <summary>
        /// An empty picker compares as null rather than as the today fallback, so it counts as
        /// dirty against set defaults. Defaults that were never set, as on the non-sampling path,
        /// make any set pair dirty.
        /// </summary>
        private bool IsDirty
        {
            get
            {
                return !(dtpFromDate.SelectedDate == null ? (DateTime?)null : From).Equals(_defaultFrom) ||
                       !(dtpToDate.SelectedDate == null ? (DateTime?)null : To).Equals(_defaultTo);
            }
        }

        public override bool HasFilters
        {
            get { return IsDirty; }
        }

        /// <summary>
        /// Returns false when nothing differs from the defaults. Otherwise it restores them and
        /// re-syncs the combo without calling RaiseDateRangeChangedRoutedEvent.
        /// </summary>
        public override bool ResetFilters()
        {
            ResetMessage();

            if (!IsDirty)
                return false;

            dtpFromDate.ChangeDateWithEventSuppressed(_defaultFrom);
            dtpToDate.ChangeDateWithEventSuppressed(_defaultTo);

            AutoReflectPayrollYear();

            return true;
        }

        public int NumberFilterRows
        {
            // Reported as the number of row definitions in the layout grid.
            get { return grdMain.RowDefinitions.Count; }
        }

        #region RoutedEvent

        /// <summary>
        /// A bubbling event, so ancestors of the control can handle range changes.
        /// </summary>
        public static readonly RoutedEvent PayrollDateRangeChangedRoutedEvent =
          EventManager.RegisterRoutedEvent("PayrollDateRangeChanged", RoutingStrategy.Bubble,
                                           typeof(PayrollDateRangeChangedRoutedEventHandler),
                                           typeof(ReportPayrollDateRangeFilter));

        public event PayrollDateRangeChangedRoutedEventHandler PayrollDateRangeChanged
        {
            add { AddHandler(PayrollDateRangeChangedRoutedEvent, value); }
            remove { RemoveHandler(PayrollDateRangeChangedRoutedEvent, value); }
        }

        #endregion
    }

    /// <summary>
    /// Adds the payroll year to the date-range arguments; the base receives null for its second
    /// argument.
    /// </summary>
    public class PayrollDateRangeChangedRoutedEventArgs : DateRangeChangedRoutedEventArgs
    {
        public int PayrollYear { get; private set; }

        public PayrollDateRangeChangedRoutedEventArgs(RoutedEvent routedEvent, DateTime from, DateTime to, int payrollYear)
            : base(routedEvent, null, from, to)
        {
            PayrollYear = payrollYear;
        }
    }
}
