/*
 * Lets a report user pick a financial year and a from and to period inside it, turns those picks
 * into calendar dates, and raises a bubbling routed event when the resulting range changes. Every
 * constructor ends up in the longest one, which builds the view, works out MonthAdjuster from the
 * current financial year start, wires the three combo boxes, selects a default year and months,
 * and then applies saved dates if both were passed. The defaults chosen at construction are kept,
 * so IsDirty, HasFilters and ResetFilters can compare against them and restore them. From and To
 * map a year plus a period number onto dates by shifting the month by MonthAdjuster, and
 * IsValidPeriod checks the picks when Validate is called.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.Enum;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Presentation.Calendar.Controls;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for ReportFiscalPeriodRangeFilter.xaml
    /// </summary>
    public partial class ReportFiscalPeriodRangeFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        #region Fields

        /// <summary>
        /// Registered once for the type with bubble routing, so handlers on any ancestor element
        /// can listen for range changes; the FiscalDateRangeChanged accessors below add and remove
        /// handlers against this identifier.
        /// </summary>
        public static readonly RoutedEvent FiscalDateRangeChangedRoutedEvent = EventManager.RegisterRoutedEvent("FiscalDateRangeChanged", RoutingStrategy.Bubble, typeof(FiscalDateRangeChangedRoutedEventHandler), typeof(ReportFiscalPeriodRangeFilter));

        /// <summary>
        /// This var use to check the the remaining financial year 12 month that come after Current period end month
        /// </summary>
        protected int MonthAdjuster;

        /// <summary>
        /// This var use to replace the normal "Filter by Year" text. The use of this server reports like "Standard Accounts Comparitive"
        /// </summary>
        private string _overridedFinacialYearText;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFiscalPeriodRangeFilter" /> class.
        /// </summary>
        public ReportFiscalPeriodRangeFilter() : this(null, true, true, null, null, false, false)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFiscalPeriodRangeFilter" /> class.
        /// </summary>
        /// <param name="reportDataViewModel">The report data.</param>
        /// <param name="isLastYearOptionEnabled">if set to <c>true</c> [is last year option enabled].</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <param name="isFinancialYearOptionEnabled">if set to <c>true</c> [is financial year option enabled].</param>
        public ReportFiscalPeriodRangeFilter(IReportDataViewModel reportDataViewModel, bool isLastYearOptionEnabled,
            DateTime? dateFrom, DateTime? dateTo, bool isFinancialYearOptionEnabled, bool isReportSampling)
            : this(reportDataViewModel, isLastYearOptionEnabled, true, dateFrom, dateTo, isReportSampling, false)
        {
            // Without the financial year option, the year label and combo are hidden and the last
            // grid row definition is dropped, taking it to be the year row; NumberFilterRows then
            // reports the reduced count.
            if (!isFinancialYearOptionEnabled)
            {
                this.lblFilterByYear.Visibility = Visibility.Hidden;
                this.cmbFilterByYear.Visibility = Visibility.Hidden;
                this.grdMain.RowDefinitions.RemoveAt(this.grdMain.RowDefinitions.Count - 1);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFiscalPeriodRangeFilter" /> class.
        /// </summary>
        /// <param name="isFinancialYearStartFromConvertOrPurge"></param>
        /// <param name="reportDataViewModel">The report data.</param>
        /// <param name="isLastYearOptionEnabled">if set to <c>true</c> [is last year option enabled].</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        public ReportFiscalPeriodRangeFilter(bool isFinancialYearStartFromConvertOrPurge,IReportDataViewModel reportDataViewModel, bool isLastYearOptionEnabled,
            DateTime? dateFrom, DateTime? dateTo, bool isReportSampling)
            : this(reportDataViewModel, isLastYearOptionEnabled, true, dateFrom, dateTo, isReportSampling, false,false, isFinancialYearStartFromConvertOrPurge)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFiscalPeriodRangeFilter" /> class.
        /// </summary>
        /// <param name="reportDataViewModel">The report data.</param>
        /// <param name="isLastYearOptionEnabled">if set to <c>true</c> [is last year option enabled].</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        public ReportFiscalPeriodRangeFilter(IReportDataViewModel reportDataViewModel, bool isLastYearOptionEnabled,
            DateTime? dateFrom, DateTime? dateTo, bool isReportSampling)
            : this(reportDataViewModel, isLastYearOptionEnabled, true, dateFrom, dateTo, isReportSampling, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFiscalPeriodRangeFilter" /> class.
        /// </summary>
        /// <param name="reportDataViewModel">The report data.</param>
        /// <param name="isLastYearOptionEnabled">if set to <c>true</c> [is last year option enabled].</param>
        /// <param name="isThisYearOptionEnabled">if set to <c>true</c> [is this year option enabled].</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        public ReportFiscalPeriodRangeFilter(IReportDataViewModel reportDataViewModel, bool isLastYearOptionEnabled, bool isThisYearOptionEnabled,
            DateTime? dateFrom, DateTime? dateTo, bool isReportSampling, bool isSevenFinacialYearEnabled)
            : this(reportDataViewModel, isLastYearOptionEnabled, isThisYearOptionEnabled, dateFrom, dateTo,
            isReportSampling, isSevenFinacialYearEnabled,false)
        {
        }
        

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFiscalPeriodRangeFilter" /> class.
        /// </summary>
        /// <param name="reportDataViewModel">The report data.</param>
        /// <param name="isLastYearOptionEnabled">if set to <c>true</c> [is last year option enabled].</param>
        /// <param name="isThisYearOptionEnabled">if set to <c>true</c> [is this year option enabled].</param>
        /// <param name="dateFrom">The date from.</param>
        /// <param name="dateTo">The date to.</param>
        /// <param name="useCurrentMonth">true: if true, your hearing date will for example, start from 22 August and onwards, where previously
        /// if you had saved the date range from a report earlier then it would have saved 20th July and onwards.
        /// false: if false, the from date will retain its value as it was captured the last time the report was called.</param>
        public ReportFiscalPeriodRangeFilter(IReportDataViewModel reportDataViewModel, bool isLastYearOptionEnabled, bool isThisYearOptionEnabled,
            DateTime? dateFrom, DateTime? dateTo, bool isReportSampling, bool isSevenFinacialYearEnabled, bool useCurrentMonth,bool isFinancialYearStartFromConvertOrPurge=false)
            : base(reportDataViewModel)
        {
            // InitializeComponent has to come first because every later step reads or writes the
            // named controls; DetermineMonthAdjuster reads the current financial year start from
            // RFDataViewModelFactory.
            InitializeComponent();
            this.DateFilterBlinkyMessage = bmDateFilter;
            DetermineMonthAdjuster();

            // The year option flags are set before SetDefaultDates because that method chooses its
            // date window from IsThisYearEnabled and IsLastYearEnabled.
            if (!isLastYearOptionEnabled)
            {
                this.cmbFilterByYear.IsLastYearEnabled = false;
            }

            if (!isThisYearOptionEnabled)
            {
                this.cmbFilterByYear.IsThisYearEnabled = false;
            }

            if (isSevenFinacialYearEnabled)
            {
                this.IsSevenFinacialYearEnabled = true;
            }

            // All three combos lead to RaisePeriodRangeChangedRoutedEvent, which turns a selection
            // change into FiscalDateRangeChanged.
            this.cmbFromPeriod.SelectionChanged += this.OnSelectedPeriodChanged;
            this.cmbToPeriod.SelectionChanged += this.OnSelectedPeriodChanged;
            this.cmbFilterByYear.SelectionChanged += this.OnFiscalYearChanged;
            
            // The starting range is the client's current month, clamped into the window of the
            // enabled year option; the resulting combo items are stored as the defaults used by
            // IsDirty and ResetFilters.
            SetDefaultDates(DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()),
                DateUtility.GetLastDayOfThisMonth(DateUtility.NowForClient()), useCurrentMonth);
            
            // Saved dates are applied only when both are given; if either is missing, the combos
            // keep the defaults and InitStartFinancialYear is not run.
            if (dateFrom.HasValue && dateTo.HasValue)
            {
                InitStartFinancialYear(isFinancialYearStartFromConvertOrPurge);
                InitialiseDateRanges(dateFrom.Value, dateTo.Value, isReportSampling, useCurrentMonth);
                this.cmbFromPeriod.Visibility = Visibility.Visible;
                this.cmbToPeriod.Visibility = Visibility.Visible;
                this.cmbFilterByYear.Visibility = Visibility.Visible;
            }

            // The label override is applied at load time, so OverridedFinacialYearText can be set
            // by the caller after construction.
            this.Loaded += this.OnLoaded;
        }

        /// <summary>
        /// Sets the first year offered by the year combo to the fiscal year of the last convert or
        /// purge date. It does nothing unless the flag is set and that date exists, and it runs
        /// before InitialiseDateRanges selects a year.
        /// </summary>
        private void InitStartFinancialYear(bool isFinancialYearStartFromConvertOrPurge)
        {
            if (!isFinancialYearStartFromConvertOrPurge)
            {
                return;
            }

            var LastConvertOrPurgeDate = RFDataViewModelFactory.LastConvertOrPurgeDate;
            if (!LastConvertOrPurgeDate.HasValue)
            {
                return;
            }
            this.cmbFilterByYear.StartFinancialYear = RFDataViewModelFactory.GetFiscalYear(LastConvertOrPurgeDate.Value);
        }

        #region Properties

        /// <summary>
        /// The from date.
        /// </summary>
        public DateTime From
        {
            // Builds the first day of the chosen period's month in the selected year, then shifts
            // it by MonthAdjuster; with MonthAdjuster -9, year 2024 and period 1, 1 Jan 2024
            // becomes 1 Apr 2023. A period value outside 1 to 12 would make the DateTime
            // constructor throw.
            get
            {
                // Without a year or a from period, the current time is returned instead of a range
                // start.
                if (!this.cmbFilterByYear.SelectedYear.HasValue || !this.cmbFromPeriod.SelectedPeriod.HasValue)
                {
                    return DateTime.Now;
                }

                return new DateTime(this.cmbFilterByYear.SelectedYear.Value, this.cmbFromPeriod.SelectedPeriod.Value, 1).AddMonths(this.MonthAdjuster);
            }
        }

        /// <summary>
        /// The to date.
        /// </summary>
        public DateTime To
        {
            get
            {
                if (!this.cmbFilterByYear.SelectedYear.HasValue || !this.cmbToPeriod.SelectedPeriod.HasValue)
                {
                    return DateTime.Now;
                }

                // Gives the last second of the to period's month: with MonthAdjuster 0, year 2024
                // and period 3, 1 Mar 2024 becomes 1 Apr 2024 and then 31 Mar 2024 23:59:59. The
                // shift by MonthAdjuster comes first, so To uses the same period-to-month mapping
                // as From.
                DateTime date = new DateTime(this.cmbFilterByYear.SelectedYear.Value, this.cmbToPeriod.SelectedPeriod.Value, 1);
                date = date.AddMonths(MonthAdjuster);
                date = date.AddMonths(1);
                return date.AddSeconds(-1);
            }
        }

        /// <summary>
        /// Passes straight through to the year combo, which holds the setting.
        /// </summary>
        public bool IsSevenFinacialYearEnabled
        {
            get
            {
                return this.cmbFilterByYear.IsSevenFinacialYearEnabled;
            }

            set
            {
                this.cmbFilterByYear.IsSevenFinacialYearEnabled = value;
            }
        }

        public FinancialYearTypes SelectedFinancialYearType
        {
            get
            {
                return this.cmbFilterByYear.SelectedFinancialYearType;
            }
        }

        /// <summary>
        /// Returns 0 when no year is selected.
        /// </summary>
        public int SelectedFinancialYear
        {
            get
            {
                return this.cmbFilterByYear.SelectedYear.GetValueOrDefault();
            }
        }

        #endregion

        #region Private properties

        private bool IsDirty
        {
            get
            {
                // True when any of the three combos no longer holds the item recorded by the last
                // SetDefaultDates call, compared with the item types' != operator. When saved
                // dates are applied without sampling and differ from the current month, this is
                // already true after construction.
                return cmbFromPeriod.SelectedItem as FiscalPeriodFilterItem != _defaultFromPeriod
                       ||
                       cmbToPeriod.SelectedItem as FiscalPeriodFilterItem != _defaultToPeriod
                       ||
                       cmbFilterByYear.SelectedItem as FinancialYearFilterItem !=
                       _defaultYear;
            }
        }

        public override bool HasFilters
        {
            get
            {
                // Reports only whether the selection has moved from its defaults, not whether any
                // range is chosen.
                return IsDirty;
            }
        }

        #endregion

        /// <summary>
        /// Items selected when the defaults were last set; IsDirty compares against them and
        /// ResetFilters restores them.
        /// </summary>
        private FiscalPeriodFilterItem _defaultFromPeriod;
        private FiscalPeriodFilterItem _defaultToPeriod;
        private FinancialYearFilterItem _defaultYear;
        /// <summary>
        /// Last range sent out with FiscalDateRangeChanged, used to skip raising it again for an
        /// unchanged range; both are null until the first raise.
        /// </summary>
        private DateTime? _previousStartDate;
        private DateTime? _previousToDate;

        #region IValidate

        /// <summary>
        /// Called to validate the details of the report.
        /// </summary>
        /// <returns>True if the report details are validate successfully.</returns>
        public override bool Validate()
        {
            // Clears any earlier error before IsValidPeriod may show a new one.
            ResetMessage();
            return IsValidPeriod();
        }

        #endregion

        #region Routed events

        /// <summary>
        /// Occurs when when the financial year and/or the period was changed.
        /// </summary>
        public event FiscalDateRangeChangedRoutedEventHandler FiscalDateRangeChanged
        {
            add
            {
                this.AddHandler(FiscalDateRangeChangedRoutedEvent, value);
            }

            remove
            {
                this.RemoveHandler(FiscalDateRangeChangedRoutedEvent, value);
            }
        }

        #endregion

        #region Overrides and event handlers

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so the label override is applied on the first load only, even if
            // the control is later unloaded and loaded again.
            this.Loaded -= OnLoaded;
            if (!string.IsNullOrEmpty(OverridedFinacialYearText))
            {
                this.lblFilterByYear.Text = OverridedFinacialYearText;
            }
        }

        #endregion

        /// <summary>
        /// Picks a window from the year options: the current financial year if This Year is on,
        /// otherwise the previous one if Last Year is on, otherwise the next one. If the given
        /// range reaches outside that window, From becomes the window start (or, with
        /// useCurrentMonth, today's calendar month counted from that start) and To becomes the last
        /// day of that month. It then selects the year and both months and records them as the
        /// defaults.
        /// </summary>
        private void SetDefaultDates(DateTime dateFrom, DateTime dateTo, bool useCurrentMonth)
        {
            if (this.cmbFilterByYear.IsThisYearEnabled)
            {
                if (dateTo > RFDataViewModelFactory.CurrentFinancialYearEndDate || dateFrom < RFDataViewModelFactory.CurrentFinancialYearStartDate)
                {
                    dateFrom = RFDataViewModelFactory.CurrentFinancialYearStartDate;
                    if (useCurrentMonth)
                    {
                        // Moves the start forward to today's calendar month within the following
                        // twelve months: with an April start and August today it adds 8 - 4 = 4
                        // months; with an October start and March today it adds 12 - (10 - 3) = 5
                        // months, landing in March of the next calendar year.
                        dateFrom = dateFrom.AddMonths(dateFrom.Month <= DateUtility.NowForClient().Month ? DateUtility.NowForClient().Month - dateFrom.Month : 12 - (dateFrom.Month - DateUtility.NowForClient().Month));
                    }

                    dateTo = DateUtility.GetLastDayOfThisMonth(dateFrom);
                }
            }
            else if (this.cmbFilterByYear.IsLastYearEnabled)
            {
                if (dateTo > RFDataViewModelFactory.CurrentFinancialYearEndDate.AddYears(-1) || dateFrom < RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(-1))
                {
                    dateFrom = RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(-1);
                    if (useCurrentMonth)
                    {
                        dateFrom = dateFrom.AddMonths(dateFrom.Month <= DateUtility.NowForClient().Month ? DateUtility.NowForClient().Month - dateFrom.Month : 12 - (dateFrom.Month - DateUtility.NowForClient().Month));
                    }

                    dateTo = DateUtility.GetLastDayOfThisMonth(dateFrom);
                }
            }
            else
            {
                if (dateTo > RFDataViewModelFactory.CurrentFinancialYearEndDate.AddYears(1) || dateFrom < RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(1))
                {
                    dateFrom = RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(1);
                    if (useCurrentMonth)
                    {
                        dateFrom = dateFrom.AddMonths(dateFrom.Month <= DateUtility.NowForClient().Month ? DateUtility.NowForClient().Month - dateFrom.Month : 12 - (dateFrom.Month - DateUtility.NowForClient().Month));
                    }

                    dateTo = DateUtility.GetLastDayOfThisMonth(dateFrom);
                }
            }

            // The year selected is the fiscal year that contains To, so a range whose months cross
            // a calendar year boundary selects the fiscal year it ends in.
            this.cmbFilterByYear.ChangeYearWithEventSuppressed(
                RFDataViewModelFactory.GetFiscalYear(
                    dateTo));

            // Only month numbers go into the combos; the day and calendar year of the dates are
            // dropped, and From and To rebuild them from the selected year and MonthAdjuster.
            this.cmbFromPeriod.SelectedMonth = dateFrom.Month;
            this.cmbToPeriod.SelectedMonth = dateTo.Month;

            // Captured after the selections are made, so a freshly defaulted filter is not dirty.
            _defaultFromPeriod = this.cmbFromPeriod.SelectedItem as FiscalPeriodFilterItem;
            _defaultToPeriod = this.cmbToPeriod.SelectedItem as FiscalPeriodFilterItem;
            _defaultYear = this.cmbFilterByYear.SelectedItem as FinancialYearFilterItem;
        }

        /// <summary>
        /// Sets the default dates.
        /// </summary>
        /// <param name="fromDate">The from date.</param>
        /// <param name="toDate">The to date.</param>
        public void InitialiseDateRanges(DateTime fromDate, DateTime toDate, bool isReportSampling, bool useCurrentMonth)
        {
            // With sampling, saved dates outside the enabled year window are replaced just as in
            // SetDefaultDates, and the result also becomes the new default. Without sampling, the
            // saved dates are applied as given and the defaults stay the ones set in the
            // constructor.
            if (isReportSampling)
            {
                if (this.cmbFilterByYear.IsThisYearEnabled)
                {
                    if (toDate > RFDataViewModelFactory.CurrentFinancialYearEndDate || fromDate < RFDataViewModelFactory.CurrentFinancialYearStartDate)
                    {
                        fromDate = RFDataViewModelFactory.CurrentFinancialYearStartDate;
                        if (useCurrentMonth)
                        {
                            fromDate = fromDate.AddMonths(fromDate.Month <= DateUtility.NowForClient().Month ? DateUtility.NowForClient().Month - fromDate.Month : 12 - (fromDate.Month - DateUtility.NowForClient().Month));
                        }

                        toDate = DateUtility.GetLastDayOfThisMonth(fromDate);
                    }
                }
                else if (this.cmbFilterByYear.IsLastYearEnabled)
                {
                    if (toDate > RFDataViewModelFactory.CurrentFinancialYearEndDate.AddYears(-1) || fromDate < RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(-1))
                    {
                        fromDate = RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(-1);
                        if (useCurrentMonth)
                        {
                            fromDate = fromDate.AddMonths(fromDate.Month <= DateUtility.NowForClient().Month ? DateUtility.NowForClient().Month - fromDate.Month : 12 - (fromDate.Month - DateUtility.NowForClient().Month));
                        }

                        toDate = DateUtility.GetLastDayOfThisMonth(fromDate);
                    }
                }
                else
                {
                    if (toDate > RFDataViewModelFactory.CurrentFinancialYearEndDate.AddYears(1) || fromDate < RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(1))
                    {
                        fromDate = RFDataViewModelFactory.CurrentFinancialYearStartDate.AddYears(1);
                        if (useCurrentMonth)
                        {
                            fromDate = fromDate.AddMonths(fromDate.Month <= DateUtility.NowForClient().Month ? DateUtility.NowForClient().Month - fromDate.Month : 12 - (fromDate.Month - DateUtility.NowForClient().Month));
                        }

                        toDate = DateUtility.GetLastDayOfThisMonth(fromDate);
                    }
                }

                // Makes the clamped sampling range the baseline that IsDirty and ResetFilters
                // compare against.
                SetDefaultDates(fromDate, toDate, useCurrentMonth);
            }

            // Sets the year and months again; with sampling this repeats what SetDefaultDates just
            // did, and without it this applies the saved dates.
            this.cmbFilterByYear.ChangeYearWithEventSuppressed(RFDataViewModelFactory.GetFiscalYear(toDate));
            this.cmbFromPeriod.SelectedMonth = fromDate.Month;
            this.cmbToPeriod.SelectedMonth = toDate.Month;

            // If the applied range fails IsValidPeriod, for example because its year is a disabled
            // option, only the year falls back: to the current financial year, or to the one
            // before it when This Year is disabled. The months are kept, and IsValidPeriod may
            // already have shown its error message.
            if(!IsValidPeriod())
                this.cmbFilterByYear.SelectedYear = (this.cmbFilterByYear.IsThisYearEnabled ? RFDataViewModelFactory.CurrentFinancialYear : RFDataViewModelFactory.CurrentFinancialYear - 1);
        }

        /// <summary>
        /// Computes the offset from a period number to its calendar month: the financial year start
        /// month minus one, less 12 when that start month is after LastFiscalMonth. For an April
        /// start with LastFiscalMonth 3 this gives 3 - 12 = -9, so period 1 of year 2024 maps to
        /// April 2023; for a January start with LastFiscalMonth 12 it gives 0.
        /// </summary>
        private void DetermineMonthAdjuster()
        {
            var financialYearStartDate = RFDataViewModelFactory.CurrentFinancialYearStartDate;
            //NOTE: DO NOT QUERY DB!!! It's called in View Constructor


            this.MonthAdjuster = (financialYearStartDate.Month - 1) - (financialYearStartDate.Month > RFDataViewModelFactory.LastFiscalMonth ? 12 : 0);
        }

        #region Event handlers

        private void RaisePeriodRangeChangedRoutedEvent()
        {
            // Repeated selections that give the same From and To raise nothing; From and To are
            // read again to store them.
            if (_previousStartDate == this.From && _previousToDate == this.To)
            {
                return;
            }

            _previousStartDate = this.From;
            _previousToDate = this.To;

            // Carries the stored range and the selected year, or 0 when no year is selected.
            var eventArgs = new FiscalDateRangeChangedRoutedEventArgs(FiscalDateRangeChangedRoutedEvent, 
                _previousStartDate.Value, _previousToDate.Value, this.cmbFilterByYear.SelectedYear.HasValue ? this.cmbFilterByYear.SelectedYear.Value : 0);
            this.RaiseEvent(eventArgs);
        }


        private void OnFiscalYearChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection change that only removes an item is ignored.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            // Marking the SelectionChanged as handled keeps ancestor handlers that skip handled
            // events from seeing it; listeners get FiscalDateRangeChanged instead.
            e.Handled = true;
            RaisePeriodRangeChangedRoutedEvent();
        }

        private void OnSelectedPeriodChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike the year handler, this runs even when no item was added.
            e.Handled = true;
            RaisePeriodRangeChangedRoutedEvent();
        }

        #endregion

        private bool IsValidPeriod()
        {
            // Fails with no message when any of the three selections is missing, or when the year
            // combo's selected type is Last Year or This Year while that option is disabled; each
            // double negation reduces to "option disabled and that type selected".
            if (!this.cmbFromPeriod.SelectedPeriod.HasValue || !this.cmbToPeriod.SelectedPeriod.HasValue
                || !this.cmbFilterByYear.SelectedYear.HasValue
                || !((this.cmbFilterByYear.IsLastYearEnabled) || (this.cmbFilterByYear.SelectedFinancialYearType != FinancialYearTypes.LastYear))
                || !((this.cmbFilterByYear.IsThisYearEnabled) || (this.cmbFilterByYear.SelectedFinancialYearType != FinancialYearTypes.ThisYear)))
            {
                IsValid = false;
                return false;
            }

            // Periods are compared as numbers, so the from period must not come after the to
            // period within the fiscal year.
            if (this.cmbFromPeriod.SelectedPeriod.Value > this.cmbToPeriod.SelectedPeriod.Value)
            {
                ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                IsValid = false;
                return false;
            }

            // Both ends are then checked by IsDateChangeAllowed, with true for the start date and
            // false for the end date; IsValid is set on every path, so it mirrors the latest
            // result.
            if (IsDateChangeAllowed(this.From, true) && IsDateChangeAllowed(this.To, false))
            {
                IsValid = true;
                return true;
            }

            else
            {
                IsValid = false;
                return false;
            }
        }

        public override bool ResetFilters()
        {
            // The message is cleared even when nothing is dirty; the return value is true only
            // when selections had to be restored.
            ResetMessage();
            if (IsDirty)
            {
                // All three combos go back to the stored default items through
                // ChangeSelectionWithEventSupression.
                this.cmbFromPeriod.ChangeSelectionWithEventSupression(this._defaultFromPeriod);
                this.cmbToPeriod.ChangeSelectionWithEventSupression(this._defaultToPeriod);
                this.cmbFilterByYear.ChangeSelectionWithEventSupression(this._defaultYear);
                return true;
            }

            return false;
        }

        public void ChangeLabel(string lbl)
        {
            // Appends " :" to the given text, so callers pass the bare caption.
            this.label.Text = String.Concat(lbl, " :");
        }

        public int NumberFilterRows 
        {
            // Counts grid row definitions, which drop by one when the constructor removes the
            // financial year row.
            get { return this.grdMain.RowDefinitions.Count; }
        }

        public string OverridedFinacialYearText
        {
            get { return _overridedFinacialYearText; }
            set
            {
                // Widens the first grid column before storing the text: longer than
                // MaxLabelLengthForWideColumnWidth gets DefaultWiderFirstColWidth, longer than
                // MaxLabelLengthForNormalColumnWidth gets DefaultWideFirstColWidth, otherwise the
                // default width. The wider threshold is tested first, a null value throws when
                // Length is read, and the label text itself is only updated in OnLoaded.
                GridLength actuatlColWidth = DefaultFilterProperties.DefaultFirstColWidth;
                if (value.Length > DefaultFilterProperties.MaxLabelLengthForWideColumnWidth)
                {
                    actuatlColWidth = DefaultFilterProperties.DefaultWiderFirstColWidth;
                }
                else if (value.Length > DefaultFilterProperties.MaxLabelLengthForNormalColumnWidth)
                {
                    actuatlColWidth = DefaultFilterProperties.DefaultWideFirstColWidth;
                }
                this.grdMain.ColumnDefinitions[0].Width = actuatlColWidth;
                this._overridedFinacialYearText = value;
            }
        }
    }
}
