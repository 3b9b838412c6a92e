/*
 * Code-behind for a WPF filter that picks a report date range from a payroll year combo, a period
 * combo and two date pickers, keeping all three in step. The constructor fills the pickers from a
 * stored range or the passed dates, sets the year from the To date, limits the pickers to that
 * year and then hooks the handlers. Choosing a period rewrites the dates, and editing a date
 * re-guesses the period through GetReportPeriod. Each change raises the bubbling
 * PeriodRangeChanged event, and a valid Validate stores the range in DateFiltersStore for the next
 * instance.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    #region Using Directives

    using Enums = VALNEVIK.Huxley.UI.API.Enums;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Huxley.RF.API.Reports.ViewModels;
    using Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
    using Huxley.UI.API.Enums;
    using Huxley.Utilities;
    using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Resources.Languages;

    #endregion Using Directives

    /// <summary>
    /// Interaction logic for ReportPayrollPeriodRangeFilter.xaml
    /// </summary>
    public partial class ReportPayrollPeriodRangeFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        #region Private Fields

        #region CLR Properties

        /// <summary>
        /// Bubbling routed event raised after any period or date change, so parent elements can
        /// handle it without a direct reference to this control.
        /// </summary>
        public static readonly RoutedEvent PeriodRangeChangedEvent = EventManager.RegisterRoutedEvent("PeriodRangeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ReportPayrollPeriodRangeFilter));

        #endregion CLR Properties

        /// <summary>
        /// Lazily built by PeriodItems and kept for the control's lifetime; RefreshPeriod moves the
        /// items to a new year instead of rebuilding them.
        /// </summary>
        private List<PayrollPeriodItem> _periodItems;

        /// <summary>
        /// Period item selected when construction finished; with DefaultFrom and DefaultTo it is
        /// the baseline that IsDirty and ResetFilters use.
        /// </summary>
        private PayrollPeriodItem _defaultItem;

        #endregion Private Fields

        #region Constructor and Destructors

        #region Constructors

        /// <summary>
        /// Passes a null view model through the chain to the base view.
        /// </summary>
        public ReportPayrollPeriodRangeFilter()
            : this(null)
        {
        }

        public ReportPayrollPeriodRangeFilter(IReportDataViewModel reportDataViewModel)
            : this(reportDataViewModel, null, null, null, false)
        {
        }

        public ReportPayrollPeriodRangeFilter(IReportDataViewModel reportDataViewModel, DateTime? startDate, DateTime? endDate)
            : this(reportDataViewModel, null, startDate, endDate, false)
        {
        }

        /// <summary>
        /// Turns on isSetDateDirectly, so every shorter constructor skips the out-of-range fallback
        /// in InitialiseDateRanges; only the six-argument form can turn it off.
        /// </summary>
        public ReportPayrollPeriodRangeFilter(IReportDataViewModel reportDataViewModel, PayrollReportPeriod? period, DateTime? startDate, DateTime? endDate, bool isReportSampling)
            : this(reportDataViewModel, period, startDate, endDate, isReportSampling, true)
        {
        }

        public ReportPayrollPeriodRangeFilter(IReportDataViewModel reportDataViewModel, PayrollReportPeriod? period, DateTime? startDate, DateTime? endDate, bool isReportSampling, bool isSetDateDirectly)
            : base(reportDataViewModel)
        {
            InitializeComponent();
            // These flags must be set before InitialiseDateRanges, which reads IsSetDateDirectly
            // and IsLastPayrollYearEnabled to decide whether the dates fall back to the current
            // year.
            IsSetDateDirectly = isSetDateDirectly;
            IsNextPayrollYearEnabled = false;
            IsLastPayrollYearEnabled = true;
            IsPayrollYearSelectionEnabled = false;

            InitialiseDateRanges(startDate, endDate, isReportSampling);
            // The year comes from the To date and must be set before LimitDatesRange and
            // GetReportPeriod, which both read PayrollYear.
            SetYearDirectly(To);
            LimitDatesRange();

            // Handlers are attached only after the dates and year are in place, so setting them up
            // does not run the change handlers.
            InitialiseCombos();

            // An explicit period wins. Otherwise the period is guessed from the dates now in the
            // pickers, which may come from a stored range or the fallback.
            InitialisePeriod(period != null ? (PayrollReportPeriod)period : GetReportPeriod(dtpFromDate.SelectedDate, dtpToDate.SelectedDate));

            // Runs last, so the baseline holds the fully initialised state.
            SetDefaultValues();
        }

        #endregion Constructors

        #region Events

        public event RoutedEventHandler PeriodRangeChanged
        {
            add { AddHandler(PeriodRangeChangedEvent, value); }
            remove { RemoveHandler(PeriodRangeChangedEvent, value); }
        }

        #endregion Events

        #endregion Constructor and Destructors

        #region Public Properties

        #region Interface implementation

        public int PayrollYear
        {
            // Falls back to the current payroll year while the year combo has no selection.
            get { return cmbFilterByYear.SelectedYear ?? RFDataViewModelFactory.CurrentPayrollYear; }
        }

        public PayrollReportPeriod Period
        {
          get {
                if (cmbPeriod.SelectedItem is PayrollPeriodItem selectedPeriod)     
                    return selectedPeriod.Period;
                return PayrollReportPeriod.None; } 

      	}

        public DateTime? From
        {
            get { return dtpFromDate.SelectedDate; }
        }

        public DateTime? To
        {
            // The picker date passes through SetTimeForDateToFilter, so To may differ from the raw
            // picker value; DefaultTo and the stored entry use this same adjusted value.
            get { return dtpToDate.SelectedDate.SetTimeForDateToFilter(); }
        }

        public DateTime? DefaultFrom { get; private set; }

        public DateTime? DefaultTo { get; private set; }

        public bool IsNextPayrollYearEnabled
        {
            get { return cmbFilterByYear.IsNextYearEnabled; }
            set { cmbFilterByYear.IsNextYearEnabled = value; }
        }

        public bool IsSetDateDirectly { get; set; }

        public bool IsLastPayrollYearEnabled
        {
            get { return cmbFilterByYear.IsLastYearEnabled; }
            set { cmbFilterByYear.IsLastYearEnabled = value; }
        }

        public bool IsPayrollYearSelectionEnabled
        {
            get { return cmbFilterByYear.Visibility == Visibility.Visible; }
            // Hidden rather than Collapsed, so the combo keeps its space in the layout when
            // switched off.
            set { cmbFilterByYear.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
        }

        #endregion Interface implementation

        #region Public Methods

        /// <summary>
        /// Moves every period item to the current PayrollYear, then clears and restores the
        /// selection; the restore goes through the plain setter, so OnPeriodSelectionChanged can
        /// copy the re-dated item into the pickers.
        /// </summary>
        private void RefreshPeriod()
        {
            foreach (var item in PeriodItems)
            {
                item.Year = PayrollYear;
            }

            var selectedItem = cmbPeriod.SelectedItem;
            cmbPeriod.ChangeSelectionWithEventSupression(null);
            cmbPeriod.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Maps a date range onto a named period, testing in order single months, then YearToDate,
        /// LastQuarter, Quarter1, Quarter2 and CurrentHalfYear, and returns the first match or
        /// None. Only whole dates are compared, and every check after the month test depends on the
        /// year combo's current value.
        /// </summary>
        public PayrollReportPeriod GetReportPeriod(DateTime? startDate, DateTime? endDate)
        {
            if (!startDate.HasValue || !endDate.HasValue)
            {
                return PayrollReportPeriod.None;
            }

            var start = (startDate ?? DateUtility.TodayForClient()).Date;
            var end = (endDate ?? DateUtility.TodayForClient()).Date;

            // The month test compares both ends with the start date's month and ignores the year,
            // so 1 Feb 2019 to 28 Feb 2019 gives February whatever PayrollYear is, while a range
            // spanning two months never matches a month.
            var isFirstDayOfMonth = DateUtility.GetFirstDayOfThisMonth(start).Date == start;
            var isLastDayOfMonth = DateUtility.GetLastDayOfThisMonth(start).Date == end;

            //Individual months
            if (isFirstDayOfMonth && isLastDayOfMonth)
            {
                switch (start.Month)
                {
                    case 1:
                        return PayrollReportPeriod.January;

                    case 2:
                        return PayrollReportPeriod.February;

                    case 3:
                        return PayrollReportPeriod.March;

                    case 4:
                        return PayrollReportPeriod.April;

                    case 5:
                        return PayrollReportPeriod.May;

                    case 6:
                        return PayrollReportPeriod.June;

                    case 7:
                        return PayrollReportPeriod.July;

                    case 8:
                        return PayrollReportPeriod.August;

                    case 9:
                        return PayrollReportPeriod.September;

                    case 10:
                        return PayrollReportPeriod.October;

                    case 11:
                        return PayrollReportPeriod.November;

                    case 12:
                        return PayrollReportPeriod.December;
                }
            }

            // YearToDate needs the start of the selected payroll year and an end at the last day
            // of September in the year before PayrollYear.
            isFirstDayOfMonth = DateUtility.PayrollYearStartDate(PayrollYear).Date == start;
            isLastDayOfMonth = DateUtility.GetMonthEndDay(PayrollYear - 1, 9).Date == end;
            if (isFirstDayOfMonth && isLastDayOfMonth)
            {
                return PayrollReportPeriod.YearToDate;
            }

            //Last quarter
            isFirstDayOfMonth = new DateTime(PayrollYear - 1, 10, 1).Date == start;
            isLastDayOfMonth = DateUtility.GetMonthEndDay(PayrollYear - 1, 12).Date == end;
            if (isFirstDayOfMonth && isLastDayOfMonth)
            {
                return PayrollReportPeriod.LastQuarter;
            }

            //Quarter 1
            isFirstDayOfMonth = new DateTime(PayrollYear, 1, 1).Date == start;
            isLastDayOfMonth = DateUtility.GetMonthEndDay(PayrollYear, 3).Date == end;
            if (isFirstDayOfMonth && isLastDayOfMonth)
            {
                return PayrollReportPeriod.Quarter1;
            }

            //Quarter 2
            isFirstDayOfMonth = new DateTime(PayrollYear, 4, 1).Date == start;
            isLastDayOfMonth = DateUtility.GetMonthEndDay(PayrollYear, 6).Date == end;
            if (isFirstDayOfMonth && isLastDayOfMonth)
            {
                return PayrollReportPeriod.Quarter2;
            }

            // Shares its end date with Quarter2 but starts at the payroll year start, so it only
            // differs from Quarter2 when those two start dates differ.
            isFirstDayOfMonth = DateUtility.PayrollYearStartDate(PayrollYear).Date == start;
            isLastDayOfMonth = DateUtility.GetMonthEndDay(PayrollYear, 6).Date == end;
            if (isFirstDayOfMonth && isLastDayOfMonth)
            {
                return PayrollReportPeriod.CurrentHalfYear;
            }

            return PayrollReportPeriod.None;
        }

        #endregion Public Methods

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// Built once with the year in effect at first access; None comes first, then the months
        /// from July to June, then the multi-month periods, which is the order shown in the combo.
        /// </summary>
        private IEnumerable<PayrollPeriodItem> PeriodItems
        {
            get
            {
                return _periodItems ?? (_periodItems = new List<PayrollPeriodItem>
                {
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.None, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.July, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.August, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.September, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.October, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.November, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.December, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.January, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.February, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.March, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.April, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.May, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.June, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.YearToDate, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.LastQuarter, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.Quarter1, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.Quarter2, PayrollYear),
                    new PayrollPeriodItem(Enums.PayrollReportPeriod.CurrentHalfYear, PayrollYear),
                });
            }
        }


        private bool IsDirty
        {
            get
            {
                // The nullable Equals calls treat two missing dates as equal, so an empty range
                // that was also empty at construction still counts as unchanged.
                return !(cmbPeriod.SelectedItem.Equals(_defaultItem) && From.Equals(DefaultFrom) && To.Equals(DefaultTo));
            }
        }

        #endregion Private Properties

        #region Public Methods

        #region Dependency properties

        public override bool HasFilters
        {
            get { return IsDirty; }
        }

        /// <summary>
        /// Returns false and touches nothing when the state already matches the baseline.
        /// </summary>
        public override bool ResetFilters()
        {
            if (!IsDirty)
            {
                return false;
            }

            ResetMessage();
            // Year and picker limits are restored first, so the items refreshed next are dated for
            // the default year.
            SetYearDirectly(DefaultTo);
            LimitDatesRange();
            RefreshPeriod();
            // Selecting the default item and then writing the dates with events suppressed means
            // any dates set by handlers during RefreshPeriod are overwritten by the stored
            // defaults.
            cmbPeriod.ChangeSelectionWithEventSupression(_defaultItem);
            SetDatesDirectly(DefaultFrom, DefaultTo);

            return true;
        }

        public override bool Validate()
        {
            dtpFromDate.ValidateText();
            dtpToDate.ValidateText();

            // Each Validate call begins with ResetMessage, so validating the To date clears the
            // From date's message; the restriction type is captured after each call for that
            // reason.
            var isFromDateValid = ValidateFromDate();
            var lastFromDateRestrictionHitted = LastDateRestrictionHitted;
            var isToDateValid = ValidateToDate();
            var lastToDateRestrictionHitted = LastDateRestrictionHitted;

            // Rerunning a check that hit a restriction restores its message; the To check reruns
            // last, so its message wins when both dates hit one.
            if (lastFromDateRestrictionHitted != DateRestrictionType.None)
            {
                ValidateFromDate();
            }

            if (lastToDateRestrictionHitted != DateRestrictionType.None)
            {
                ValidateToDate();
            }

            var valid = isFromDateValid && isToDateValid;

            if (!valid && bmDateFilter != null)
            {
                bmDateFilter.ShowPopup(true);
            }

            // Only a valid range with both dates present is stored, and InitialiseDateRanges of
            // later instances will prefer it over passed-in dates.
            if (valid)
            {
                if (From != null && To != null)
                {
                    // write the date to memory.
                    DateFiltersStore.Store(new DateFilterEntry() { FromDate = (DateTime)this.From, ToDate = (DateTime)this.To });
                }
            }

            return valid;
        }


        #endregion Dependency properties

        /// <summary>
        /// Selects the first combo item whose Period matches; when none matches the selection is
        /// left as it was.
        /// </summary>
        public void InitialisePeriod(PayrollReportPeriod period)
        {
            foreach (var periodItem in cmbPeriod.GetItems<PayrollPeriodItem>().Where(item => item.Period == period))
            {
                if (period == PayrollReportPeriod.None)
                {
                    // None is selected through ChangeSelectionWithEventSupression, while named
                    // periods below use the plain setter, which raises SelectionChanged when the
                    // item differs so OnPeriodSelectionChanged copies the period's dates into the
                    // pickers.
                    cmbPeriod.ChangeSelectionWithEventSupression(periodItem);
                    return;
                }
                else
                {
                    cmbPeriod.SelectedItem = periodItem;
                    return;
                }
            }
        }
        #endregion Public Methods

        #region Private Methods
        private void InitialiseCombos()
        {
            foreach (var periodItem in PeriodItems)
            {
                cmbPeriod.Items.Add(periodItem);
            }

            // Hands the message control to the base class, which ShowErrorMessage and ResetMessage
            // are expected to use.
            DateFilterBlinkyMessage = bmDateFilter;

            cmbPeriod.SelectionChanged += OnPeriodSelectionChanged;
            dtpFromDate.SelectedDateChanged += OnFromDateSelectedDateChanged;
            dtpToDate.SelectedDateChanged += OnToDateSelectedDateChanged;
            cmbFilterByYear.SelectionChanged += OnPayrollYearChanged;
            // Read-only keeps the combo to its listed items, so SelectedItem stays a
            // PayrollPeriodItem or null.
            cmbPeriod.IsReadOnly = true;
        }

        private bool ValidateFromDate()
        {
            ResetMessage();
            return IsDateChangeAllowed(dtpFromDate.SelectedDate, true);
        }

        private bool ValidateToDate()
        {
            ResetMessage();
            return IsDateChangeAllowed(dtpToDate.SelectedDate);
        }

        private void SetDefaultValues()
        {
            _defaultItem = cmbPeriod.GetSelectedItem<PayrollPeriodItem>();
            DefaultFrom = From;
            DefaultTo = To;
        }

        /// <summary>
        /// A stored range from an earlier successful Validate replaces the dates passed in.
        /// </summary>
        public void InitialiseDateRanges(DateTime? from, DateTime? to, bool isReportSampling)
        {
            DateFilterEntry retEntry = DateFiltersStore.GetStoredEntry();

            if (retEntry != null)
            {
                from = retEntry.FromDate;
                to = retEntry.ToDate;
            }

            if (isReportSampling)
            {
                // In sampling mode the stored or given dates are kept only if both pass the base
                // checks; otherwise the range becomes the first month of the selected payroll
                // year.
                if (IsDateChangeAllowed(from, true, false) && IsDateChangeAllowed(to, false, false))
                {
                    SetDatesDirectly(from, to);
                }
                else
                {
                    var startOfYear = DateUtility.PayrollYearStartDate(PayrollYear);
                    var endOfMonth = DateUtility.GetLastDayOfThisMonth(startOfYear);
                    InitialisePeriod(PayrollReportPeriod.July);

                    SetDatesDirectly(startOfYear, endOfMonth);
                }
            }
            else
            {
                if (!IsSetDateDirectly)
                {
                    // Dates outside the allowed window fall back to the first month of the current
                    // payroll year; with last year enabled the From date may reach one year before
                    // the current start. A null date makes these lifted comparisons false, so it
                    // never triggers the fallback.
                    if (IsLastPayrollYearEnabled && (to > RFDataViewModelFactory.CurrentPayrollYearEndDate ||
                                                     from < RFDataViewModelFactory.CurrentPayrollYearStartDate.AddYears(-1)) ||
                        !IsLastPayrollYearEnabled && (to > RFDataViewModelFactory.CurrentPayrollYearEndDate ||
                                                      from < RFDataViewModelFactory.CurrentPayrollYearStartDate))
                    {
                        from = RFDataViewModelFactory.CurrentPayrollYearStartDate;
                        to = DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentPayrollYearStartDate);
                        InitialisePeriod(PayrollReportPeriod.July);
                    }
                }
                // Written with events suppressed, since the change handlers are not attached yet
                // during construction.
                SetDatesDirectly(from, to);
            }

            IsValid = true;
        }

        /// <summary>
        /// Checks the pair of pickers rather than newDate: a missing date or To before From fails
        /// and sets IsValid to false before the base rules run.
        /// </summary>
        protected override bool IsDateChangeAllowed(DateTime? newDate)
        {
            if (dtpToDate.SelectedDate == null || dtpFromDate.SelectedDate == null)
            {
                ShowErrorMessage(RFStrings.Msg_EnterValidDate);
                IsValid = false;
                return false;
            }

            if (dtpToDate.SelectedDate < dtpFromDate.SelectedDate)
            {
                ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                IsValid = false;
                return false;
            }

            return base.IsDateChangeAllowed(newDate);
        }

        /// <summary>
        /// Suppressing the picker events stops OnFromDateSelectedDateChanged and
        /// OnToDateSelectedDateChanged from re-guessing the period while dates are written
        /// programmatically.
        /// </summary>
        private void SetDatesDirectly(DateTime? from, DateTime? to)
        {
            dtpFromDate.ChangeDateWithEventSuppressed(from);
            dtpToDate.ChangeDateWithEventSuppressed(to);
        }

        private void SetYearDirectly(DateTime? date)
        {
            // A null date uses the current payroll year; the change is made with events suppressed
            // so OnPayrollYearChanged does not run.
            var year = date.HasValue ? date.Value.GetPayrollYear() : RFDataViewModelFactory.CurrentPayrollYear;
            cmbFilterByYear.ChangeYearWithEventSuppressed(year);
        }

        private void LimitDatesRange()
        {
            // DisplayDateStart and DisplayDateEnd bound the calendars of both pickers to the
            // selected payroll year.
            dtpFromDate.DisplayDateStart = DateUtility.PayrollYearStartDate(PayrollYear);
            dtpFromDate.DisplayDateEnd = DateUtility.PayrollYearEndDate(PayrollYear);

            dtpToDate.DisplayDateStart = DateUtility.PayrollYearStartDate(PayrollYear);
            dtpToDate.DisplayDateEnd = DateUtility.PayrollYearEndDate(PayrollYear);
        }

        #region Event Handling

        private void OnPayrollYearChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            // A cleared year selection is ignored, so the picker limits and period items stay on
            // the last valid year.
            if (cmbFilterByYear.SelectedYear == null)
            {
                return;
            }

            ResetMessage();

            LimitDatesRange();
            // Re-dates the period items for the new year and reapplies the selected one, so the
            // pickers move to the same period in that year.
            RefreshPeriod();
        }

        private void OnPeriodSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            var newPeriodItem = cmbPeriod.SelectedItem as PayrollPeriodItem;
            if (newPeriodItem == null)
            {
                return;
            }

            ResetMessage();

            if (newPeriodItem.Period == PayrollReportPeriod.None)
            {
                // Choosing None keeps the current picker dates as the item's custom range instead
                // of clearing them.
                newPeriodItem.SetCustomDateRange(dtpFromDate.SelectedDate, dtpToDate.SelectedDate);
            }

            // Events are suppressed here so writing the dates does not call back into the date
            // handlers and loop.
            SetDatesDirectly(newPeriodItem.FromDate, newPeriodItem.ToDate);
            RaisePeriodRangeChangedEvent();
        }

        private void OnToDateSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // Editing a date re-derives the period; a named period selected this way runs
            // OnPeriodSelectionChanged, which rewrites the pickers from the period item.
            var newPeriod = GetReportPeriod(dtpFromDate.SelectedDate, dtpToDate.SelectedDate);
            InitialisePeriod(newPeriod);
            RaisePeriodRangeChangedEvent();
        }

        private void OnFromDateSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // Same handling as the To date: both dates are read from the pickers, not from the
            // event arguments.
            var newPeriod = GetReportPeriod(dtpFromDate.SelectedDate, dtpToDate.SelectedDate);
            InitialisePeriod(newPeriod);
            RaisePeriodRangeChangedEvent();
        }

        private void RaisePeriodRangeChangedEvent()
        {
            //create a newly raised event
            var newEventArgs = new RoutedEventArgs(PeriodRangeChangedEvent);

            //raise the event.
            RaiseEvent(newEventArgs);
        }

        #endregion Event Handling

        #endregion Private Methods

        #region Validation

        /// <summary>
        /// Reports the main grid's row count for the IReportFilterViewLayoutDetails layout
        /// contract.
        /// </summary>
        public int NumberFilterRows
        {
            get
            {
                return grdMain.RowDefinitions.Count;
            }
        }
        #endregion Validation
    }
}
