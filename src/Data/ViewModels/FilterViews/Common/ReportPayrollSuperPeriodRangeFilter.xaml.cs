/*
 * Keeps a payroll-year combo, a period combo and a from/to date pair in step for payroll
 * superannuation reports, and turns them into report parameters. The constructor places the
 * starting dates first, with a stored earlier range winning over passed ones. It then sets the
 * year from the To date, bounds the pickers, wires the handlers, selects the period and snapshots
 * the defaults. After that, choosing a period rewrites the dates, editing either date re-infers
 * the period, and changing the year re-dates the period items. Validate checks the pair and stores
 * it on success, and ResetFilters returns to the constructor-time snapshot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.Interfaces;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Services.UI;
using VALNEVIK.Huxley.RF.Core.Utility;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.ExtensionMethods;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Framework;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for 
    /// /Data/ViewModels/FilterViews/Common/ReportPayrollSuperPeriodRangeFilter.xaml
    /// </summary>
    public partial class ReportPayrollSuperPeriodRangeFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails, IReportPreFiltersView
    {
        #region Events

        /// <summary>
        /// Bubbling routed event registered once for the type. The PeriodRangeChanged accessors
        /// attach handlers to it, and RaisePeriodRangeChangedEvent raises it after period or date
        /// edits, so an ancestor element can listen without a reference to this control.
        /// </summary>
        public static readonly RoutedEvent PeriodRangeChangedEvent = EventManager.RegisterRoutedEvent("PeriodRangeChanged",
                                                                          RoutingStrategy.Bubble,
                                                                          typeof(RoutedEventHandler),
                                                                          typeof(ReportPayrollSuperPeriodRangeFilter)); 

        #endregion

        #region Private Variables

        /// <summary>
        /// Built lazily by PeriodItems and kept for the control's lifetime. RefreshPeriod changes
        /// the Year of these same instances instead of rebuilding the list, so the combo keeps
        /// holding them.
        /// </summary>
        private List<PayrollSuperPeriodItem> _periodItems;
        /// <summary>
        /// The period item that was selected when SetDefaultValues ran at the end of construction.
        /// IsDirty compares against it with Equals, and ResetFilters reselects it.
        /// </summary>
        private PayrollSuperPeriodItem _defaultItem;        

        #endregion

        #region Constructor

        /// <summary>
        /// Passes a null view model down the chain, which ends in the six-argument constructor with
        /// no period, no dates, no sampling and isSetDateDirectly false.
        /// </summary>
        public ReportPayrollSuperPeriodRangeFilter() : this(null)
        {
        }

        public ReportPayrollSuperPeriodRangeFilter(IReportDataViewModel reportDataViewModel)
            : this(reportDataViewModel, null, null, null, false)
        {
        }

        public ReportPayrollSuperPeriodRangeFilter(IReportDataViewModel reportDataViewModel, DateTime? startDate, DateTime? endDate)
            : this(reportDataViewModel, null, startDate, endDate, false)
        {
        }

        public ReportPayrollSuperPeriodRangeFilter(IReportDataViewModel reportDataViewModel,
                                          PayrollReportPeriod? period,
                                          DateTime? startDate,
                                          DateTime? endDate,
                                          bool isReportSampling) : this(reportDataViewModel, period, startDate, endDate, isReportSampling, false )
        {
        }

        /// <param name="isSetDateDirectly">when isSetDateDirectly is equal to true, set dates based on input paramers (startDate,endDate)</param>
        public ReportPayrollSuperPeriodRangeFilter(IReportDataViewModel reportDataViewModel,
                                          PayrollReportPeriod? period,
                                          DateTime? startDate,
                                          DateTime? endDate,
                                          bool isReportSampling,
                                          bool isSetDateDirectly)
            : base(reportDataViewModel)
        {
            // Must come first, because every later step uses the named controls it creates.
            InitializeComponent();

            IsSetDateDirectly = isSetDateDirectly;
            // These setters write straight to cmbFilterByYear. Hiding the year combo also switches
            // off the payroll-year checks in IsDateChangeAllowed, which run only while it is
            // Visible.
            IsNextPayrollYearEnabled = false;
            IsLastPayrollYearEnabled = true;
            IsPayrollYearSelectionEnabled = false;

            // Order matters from here. Dates are placed first, then the year combo is set from the
            // To date, and LimitDatesRange reads PayrollYear, so the year must be set before the
            // bounds.
            InitialiseDateRanges(startDate, endDate, isReportSampling);
            SetYearDirectly(To);
            LimitDatesRange();

            // Handlers are wired only here, after the dates are in place. The InitialisePeriod
            // call below selects a non-Custom item normally, so OnPeriodSelectionChanged runs and
            // writes that item's range into the pickers.
            InitialiseCombos();
            // With no explicit period, the period is inferred from the dates now shown. For example,
            // 1 Oct to 31 Dec of the first half-year maps to SecondQuarter.
            InitialisePeriod(!period.HasValue ? GetReportPeriod(dtpFromDate.SelectedDate, dtpToDate.SelectedDate) : period.Value);

            // Runs last so the defaults capture the state after period selection may have
            // rewritten the dates.
            SetDefaultValues();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Payroll Year
        /// </summary>
        public int PayrollYear
        {
            get
            {
                // Falls back to the factory's current payroll year whenever the combo has no
                // selected year. PeriodItems, GetReportPeriod and LimitDatesRange all depend on
                // this value.
                return cmbFilterByYear.SelectedYear ?? DataModelsService.RFDataViewModelFactory.CurrentPayrollYear;
            }
        }

        /// <summary>
        /// Reporting Period
        /// </summary>
        public PayrollReportPeriod Period
        {
            get
            {
                // An empty selection is reported as Custom, so GetReportParams always has a period
                // to send.
                PayrollSuperPeriodItem periodItem = cmbPeriod.SelectedItem as PayrollSuperPeriodItem;
                if (periodItem == null)
                    return PayrollReportPeriod.Custom;

                return periodItem.Period;
            }

        }

        /// <summary>
        /// Payment Type : All, Pay on this day, Paid on the last payday, to be paid on the next payday
        /// </summary>

        public SuperannuationPaymentsType PaymentType
        {
            get
            {
                return cmbType.SelectedSuperPaymentType;
            }
        }

        /// <summary>
        /// From Date
        /// </summary>
        public DateTime? From
        {
            get
            {
                return dtpFromDate.SelectedDate;
            }
        }

        /// <summary>
        /// To date
        /// </summary>
        public DateTime? To
        {
            get
            {
                // Unlike From, the picker value goes through SetTimeForDateToFilter first.
                // IsDirty, SetDefaultValues, Validate and GetReportParams all read this adjusted
                // value.
                return dtpToDate.SelectedDate.SetTimeForDateToFilter();
            }
        }

        /// <summary>
        /// Get/Set EnableNextPayrollYear
        /// </summary>
        public bool IsNextPayrollYearEnabled
        {
            get
            {
                return cmbFilterByYear.IsNextYearEnabled;
            }
            set
            {

                cmbFilterByYear.IsNextYearEnabled = value;
            }
        }
        /// <summary>
        /// when isSetDateDirectly is equal to true, set dates based on input paramers (startDate,endDate)
        /// </summary>
        public bool IsSetDateDirectly { get; set; }

        /// <summary>
        /// Get/Set EnableLastPayrollYear
        /// </summary>
        public bool IsLastPayrollYearEnabled
        {
            get
            {
                return cmbFilterByYear.IsLastYearEnabled;
            }
            set
            {
                cmbFilterByYear.IsLastYearEnabled = value;
            }
        }

        /// <summary>
        /// IsPayrollYearEnabled
        /// </summary>
        public bool IsPayrollYearSelectionEnabled
        {
            get
            {
                return cmbFilterByYear.Visibility == Visibility.Visible;
            }
            set
            {
                // False gives Hidden, not Collapsed, so the combo still takes its layout space.
                // IsDateChangeAllowed tests Visibility directly and skips its year checks while
                // the combo is hidden.
                this.cmbFilterByYear.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        #endregion

        #region Private Mehotds

        /// <summary>
        /// Re-dates every cached item to the current PayrollYear, then clears and restores the
        /// selection. Assigning the same item again would not be a selection change, so the null
        /// step lets the restore raise SelectionChanged, and OnPeriodSelectionChanged recomputes
        /// the dates for the new year. With no selection, nothing is re-raised.
        /// </summary>
        private void RefreshPeriod()
        {
            foreach (var periodItem in PeriodItems)
            {
                periodItem.Year = PayrollYear;
            }
            object selectedItem = cmbPeriod.SelectedItem;
            cmbPeriod.ChangeSelectionWithEventSupression(null);
            cmbPeriod.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Get Period Items
        /// </summary>
        private IEnumerable<PayrollSuperPeriodItem> PeriodItems
        {
            get
            {
                // Created on first access with the year current at that moment. There are eighteen
                // items in this order: Custom, the twelve months from July to June, the four
                // quarters, then the whole year. The combo shows them in the same order.
                return _periodItems ?? (_periodItems = new List<PayrollSuperPeriodItem>
                    {
                        new PayrollSuperPeriodItem(PayrollReportPeriod.Custom, PayrollYear) ,
                        new PayrollSuperPeriodItem(PayrollReportPeriod.July, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.August, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.September, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.October, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.November, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.December, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.January, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.February, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.March, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.April, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.May, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.June, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.FirstQuarter, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.SecondQuarter, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.ThirdQuarter, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.FourthQuarter, PayrollYear),
                        new PayrollSuperPeriodItem(PayrollReportPeriod.ThisPayrollYear, PayrollYear)});
            }
        }

        /// <summary>
        /// globalise-off
        /// </summary>
        /// <returns></returns>
        public PayrollReportPeriod GetReportPeriod(DateTime? startDate, DateTime? endDate)
        {
            // Either date missing gives Custom, so the values below are always the passed dates
            // with the time of day dropped.
            if (!startDate.HasValue || !endDate.HasValue)
                return PayrollReportPeriod.Custom;

            DateTime start = (startDate ?? DateUtility.TodayForClient()).Date;
            DateTime end = (endDate ?? DateUtility.TodayForClient()).Date;

            bool isStartOfMonth = DateUtility.GetFirstDayOfThisMonth(start).Date == start;
            // Both tests use the start's month. A range matches a single month only when it starts
            // on the 1st and ends on the last day of that same month; for example, 1 Feb to the
            // last day of Feb gives February. Months are tested before quarters, so a one-month
            // range never maps to a quarter.
            bool isEndOfMonth = DateUtility.GetLastDayOfThisMonth(start).Date == end;

            if (isStartOfMonth && isEndOfMonth)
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

            // The quarter tests work in the selected PayrollYear N. Q1 runs from the payroll-year
            // start to 30 Sep of N−1, Q2 is Oct–Dec of N−1, Q3 is Jan–Mar of N and Q4 is Apr–Jun
            // of N. A multi-month range in another payroll year matches none of these.
            bool isFirstDayPayrollYear = DateUtility.PayrollYearStartDate(PayrollYear).Date == start;
            isEndOfMonth = DateUtility.GetMonthEndDay(PayrollYear - 1, 9).Date == end;
            if (isFirstDayPayrollYear && isEndOfMonth)
            {
                return PayrollReportPeriod.FirstQuarter;
            }

            bool isOctober = new DateTime(PayrollYear - 1, 10, 1).Date == start;
            isEndOfMonth = DateUtility.GetMonthEndDay(PayrollYear - 1, 12).Date == end;
            if (isOctober && isEndOfMonth)
            {
                return PayrollReportPeriod.SecondQuarter;
            }

            bool isJanuary = new DateTime(PayrollYear, 1, 1).Date == start;
            isEndOfMonth = DateUtility.GetMonthEndDay(PayrollYear, 3).Date == end;
            if (isJanuary && isEndOfMonth)
            {
                return PayrollReportPeriod.ThirdQuarter;
            }

            bool isApril = new DateTime(PayrollYear, 4, 1).Date == start;
            isEndOfMonth = DateUtility.GetMonthEndDay(PayrollYear, 6).Date == end;
            if (isApril && isEndOfMonth)
            {
                return PayrollReportPeriod.FourthQuarter;
            }

            // Same start as the Q1 test but ending 30 June of N, so the whole year is tested only
            // after all four quarters. Ranges that fit no test, such as two whole months, give
            // Custom.
            isFirstDayPayrollYear = DateUtility.PayrollYearStartDate(PayrollYear).Date == start;
            isEndOfMonth = DateUtility.GetMonthEndDay(PayrollYear, 6).Date == end;
            if (isFirstDayPayrollYear && isEndOfMonth)
            {
                return PayrollReportPeriod.ThisPayrollYear;
            }

            return PayrollReportPeriod.Custom;
        }

        /// <summary>
        /// Initialises the combos.
        /// </summary>
        private void InitialiseCombos()
        {
            //Init Items 

            foreach (PayrollSuperPeriodItem item in PeriodItems)
            {
                // Adding items selects nothing by itself, and no handler is wired yet, so no date
                // or period handler runs here.
                this.cmbPeriod.Items.Add(item);
            }

            // Hands the XAML message control to the base view. Validate also shows bmDateFilter's
            // popup directly when validation fails.
            DateFilterBlinkyMessage = bmDateFilter;
            //Wire up Events 
            this.cmbPeriod.SelectionChanged += OnPeriodSelectionChanged;
            this.dtpFromDate.SelectedDateChanged += OnFromDateSelectedDateChanged;
            this.dtpToDate.SelectedDateChanged += OnToDateSelectedDateChanged;

            this.cmbFilterByYear.SelectionChanged += OnPayrollYearChanged;

            //Set Read Only
            this.cmbPeriod.IsReadOnly = true;

            this.cmbType.ResetControl();
        }

        /// <summary>
        /// Validates the date range.
        /// </summary>
        /// <returns></returns>
        private bool ValidateFromDate()
        {
            ResetMessage();
            // Clears any earlier message first, so only the result of this check stays on screen.
            return IsDateChangeAllowed(dtpFromDate.SelectedDate, true);
        }

        /// <summary>
        /// Validates the date range.
        /// </summary>
        /// <returns></returns>
        private bool ValidateToDate()
        {
            ResetMessage();
            return IsDateChangeAllowed(dtpToDate.SelectedDate);
        }

        /// <summary>
        /// Sets the default values.
        /// </summary>
        private void SetDefaultValues()
        {
            // Taken once at construction. From and To are read through their properties, so
            // DefaultTo holds the adjusted To value that IsDirty compares.
            _defaultItem = cmbPeriod.GetSelectedItem<PayrollSuperPeriodItem>();
            DefaultFrom = From;
            DefaultTo = To;
        }

        #endregion

        #region Public Methods

        public void InitialisePeriod(PayrollReportPeriod period)
        {
            // Selects the first combo item whose Period matches, then stops. If no item matches,
            // nothing changes. Custom is selected with events suppressed so the dates stay as
            // shown. Any other period is set normally, so once handlers are wired,
            // OnPeriodSelectionChanged moves the dates to that period's range.
            foreach (PayrollSuperPeriodItem periodItem in cmbPeriod.GetItems<PayrollSuperPeriodItem>().Where(item => item.Period == period))
            {
                if (period == PayrollReportPeriod.Custom)
                    cmbPeriod.ChangeSelectionWithEventSupression(periodItem);
                else
                    cmbPeriod.SelectedItem = periodItem;
            
                return;
            }
        }

        /// <summary>
        /// Initialise the Dates : FromDate and To Date
        /// </summary>
        /// <param name="from">The from date.</param>
        /// <param name="to">The to date.</param>
        /// <param name="isReportSampling">IsReportSampling print from ribbon Navigation</param>
        public void InitialiseDateRanges(DateTime? from, DateTime? to, bool isReportSampling)
        {
            // Showing Last Date Selected
            DateFilterEntry storedEntry = DateFiltersStore.GetStoredEntry();
            // A stored range replaces both passed dates, even when they were given explicitly.
            // Validate stores one after each successful check.
            if (storedEntry != null)
            {
                from = storedEntry.FromDate;
                to = storedEntry.ToDate;
            }

            if (isReportSampling)
            {
                // For report sampling, the dates are kept only if both pass the three-argument
                // check. Otherwise the range falls back to the first month of the payroll year,
                // from its start date to the end of that month.
                if (IsDateChangeAllowed(from, true, false) && IsDateChangeAllowed(to, false, false))
                {
                    SetDatesDirectly(from, to);
                }
                else
                {
                    DateTime yearStartDate = DateUtility.PayrollYearStartDate(PayrollYear);
                    DateTime monthEndDate = DateUtility.GetLastDayOfThisMonth(yearStartDate);

                    InitialisePeriod(PayrollReportPeriod.July);
                    SetDatesDirectly(yearStartDate, monthEndDate);
                }

                // Sampling returns here marked valid, so the clamping below never applies to it
                // and IsSetDateDirectly is not consulted.
                IsValid = true;
                return;
            }

            // Unless dates are set directly, out-of-range dates are replaced by the first month of
            // the current payroll year. With last-year enabled, which is the constructor's
            // setting, the allowed span runs from the start of the previous payroll year to the
            // end of the current one; otherwise only the current year is allowed. A null date
            // compares false in every test, so nulls pass through unchanged.
            if (!IsSetDateDirectly)
            {
                if (IsLastPayrollYearEnabled)
                {
                    if ((to > DataModelsService.RFDataViewModelFactory.CurrentPayrollYearEndDate) ||
                     (from < (DataModelsService.RFDataViewModelFactory.CurrentPayrollYearStartDate.AddYears(-1))))
                    {
                        from = DataModelsService.RFDataViewModelFactory.CurrentPayrollYearStartDate;
                        to = DateUtility.GetLastDayOfThisMonth(
                            DataModelsService.RFDataViewModelFactory.CurrentPayrollYearStartDate);
                        InitialisePeriod(PayrollReportPeriod.July);
                    }
                }
                else
                {
                    if (to > DataModelsService.RFDataViewModelFactory.CurrentPayrollYearEndDate ||
                     from < DataModelsService.RFDataViewModelFactory.CurrentPayrollYearStartDate)
                    {
                        from = DataModelsService.RFDataViewModelFactory.CurrentPayrollYearStartDate;
                        to = DateUtility.GetLastDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentPayrollYearStartDate);
                        InitialisePeriod(PayrollReportPeriod.July);
                    }

                }
            }

            // The suppressed setters keep the date handlers from running here. The constructor
            // infers the period afterwards.
            SetDatesDirectly(from, to);
            IsValid = true;
        }

        /// <summary>
        /// Checks that both dates are set and lie within the selected payroll year.
        /// </summary>
        /// <param name="newDate"></param>
        /// <returns></returns>
        protected override bool IsDateChangeAllowed(DateTime? newDate)
        {
            // Both pickers must hold a date whichever one changed, because every later check
            // compares the pair.
            if (!(dtpToDate.SelectedDate.HasValue && dtpFromDate.SelectedDate.HasValue))
            {
                ShowErrorMessage(RFStrings.Msg_EnterValidDate);
                IsValid = false;
                return false;
            }

            if (this.cmbFilterByYear.Visibility == Visibility.Visible)
            {
                // Falls back to PayrollYear when the combo has no selection. This is the year the
                // pair must fit.
                var payrollYear = cmbFilterByYear.SelectedYear.GetValueOrDefault(PayrollYear);

                // The changed date must lie between the start of the previous payroll year and the
                // end of the current one, the same span InitialiseDateRanges allows with last-year
                // enabled. A null newDate compares false and passes.
                if ((newDate > DateUtility.PayrollYearEndDate(DataModelsService.RFDataViewModelFactory.CurrentPayrollYear)) ||
                     (newDate < DateUtility.PayrollYearStartDate(DataModelsService.RFDataViewModelFactory.CurrentPayrollYear - 1)))
                {
                    ShowErrorMessage(RFStrings.ErrMsg_PreviousCurrentPayrollYear);
                    IsValid = false;
                    return false;
                }

                // When the pair leaves the selected year but both dates share one payroll year,
                // the year combo follows the dates instead of failing. It is set from the To date,
                // the items are re-dated and the picker bounds moved. A pair split across two
                // payroll years fails with the same-year message.
                if ((dtpToDate.SelectedDate > DateUtility.PayrollYearEndDate(payrollYear)) ||
                    (dtpFromDate.SelectedDate < DateUtility.PayrollYearStartDate(payrollYear)))
                {
                    if (dtpFromDate.SelectedDate.Value.GetPayrollYear() == dtpToDate.SelectedDate.Value.GetPayrollYear())
                    {
                        SetYearDirectly(dtpToDate.SelectedDate);
                        // RefreshPeriod re-raises the period selection, so for a non-Custom period
                        // the dates are recomputed for the new year during this check.
                        RefreshPeriod();
                        LimitDatesRange();
                    }
                    else
                    {
                        ShowErrorMessage(RFStrings.ErrMsg_SamePayrollYear);
                        IsValid = false;
                        return false;
                    }
                }
            }

            // The order check runs after any year switch, and only a passing pair reaches the base
            // check.
            if (dtpToDate.SelectedDate < dtpFromDate.SelectedDate)
            {
                ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                IsValid = false;
                return false;
            }

            return base.IsDateChangeAllowed(newDate);
        }

        private void SetDatesDirectly(DateTime? from, DateTime? to)
        {
            // Used wherever code sets both dates. The suppressed setters keep the date handlers
            // from re-inferring the period and raising PeriodRangeChanged.
            dtpFromDate.ChangeDateWithEventSuppressed(from);
            dtpToDate.ChangeDateWithEventSuppressed(to);
        }

        private void SetYearDirectly(DateTime? date)
        {
            // A null date selects the factory's current payroll year.
            var year = date.HasValue ? date.Value.GetPayrollYear() : DataModelsService.RFDataViewModelFactory.CurrentPayrollYear;
            cmbFilterByYear.ChangeYearWithEventSuppressed(year);
        }

        private void LimitDatesRange()
        {
            // Both pickers get the same bounds, the start and end of PayrollYear, so the year
            // combo must already hold the intended year when this runs.
            this.dtpFromDate.DisplayDateStart = DateUtility.PayrollYearStartDate(PayrollYear);
            this.dtpFromDate.DisplayDateEnd = DateUtility.PayrollYearEndDate(PayrollYear);
            this.dtpToDate.DisplayDateStart = DateUtility.PayrollYearStartDate(PayrollYear);
            this.dtpToDate.DisplayDateEnd = DateUtility.PayrollYearEndDate(PayrollYear);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raises the public 
        /// event PeriodRangeChanged event.
        /// </summary>
        private void RaisePeriodRangeChangedEvent()
        {
            var args = new RoutedEventArgs(PeriodRangeChangedEvent);

            // Raised on this control, so it bubbles up through its ancestors.
            RaiseEvent(args);
        }

        /// <summary>
        /// Called when [Payroll year changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnPayrollYearChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed SelectionChanged as handled stops it bubbling past this control
            // to ancestors that listen for it. The period and date handlers do the same.
            e.Handled = true;

            // A cleared year selection leaves the items and bounds as they are.
            if (!cmbFilterByYear.SelectedYear.HasValue)
            {
                return;
            }

            ResetMessage();

            // Items are re-dated before the bounds move. RefreshPeriod's re-selection then
            // rewrites the dates when a non-Custom period is selected.
            RefreshPeriod();
            LimitDatesRange();
        }

        /// <summary>
        /// Called when [period combo box selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/>
        /// instance containing the event data.</param>
        void OnPeriodSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            PayrollSuperPeriodItem periodItem = cmbPeriod.SelectedItem as PayrollSuperPeriodItem;
            if (periodItem == null)
                return;

            ResetMessage();
            // A Custom item has no range of its own, so it first takes the dates now shown before
            // the pickers are written from the item.
            if (periodItem.Period == PayrollReportPeriod.Custom)
                periodItem.SetCustomDateRange(dtpFromDate.SelectedDate, dtpToDate.SelectedDate);
            SetDatesDirectly(periodItem.FromDate, periodItem.ToDate);

            RaisePeriodRangeChangedEvent();
        }

        /// <summary>
        /// Called when [to date changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/>
        /// instance containing the event data.</param>
        void OnToDateSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            // Every date edit re-infers the period. For example, with From on the 1st, moving To
            // to the last day of From's month selects that month. An irregular range selects
            // Custom with events suppressed.
            PayrollReportPeriod period = GetReportPeriod(dtpFromDate.SelectedDate, dtpToDate.SelectedDate);
            InitialisePeriod(period);

            RaisePeriodRangeChangedEvent();
        }

        /// <summary>
        /// Called when [from date changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/>
        /// instance containing the event data.</param>
        void OnFromDateSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            // Same as the To handler. Both read the pair as it now stands, so either edit can move
            // the period into or out of Custom.
            PayrollReportPeriod period = GetReportPeriod(dtpFromDate.SelectedDate, dtpToDate.SelectedDate);
            InitialisePeriod(period);

            RaisePeriodRangeChangedEvent();
        }

        #endregion

        #region RoutedEvent Raiser

        public event RoutedEventHandler PeriodRangeChanged
        {
            add { AddHandler(PeriodRangeChangedEvent, value); }
            remove { RemoveHandler(PeriodRangeChangedEvent, value); }
        }

        #endregion

        #region Filter View come back support

        /// <summary>
        /// Snapshots from SetDefaultValues. ResetFilters also uses DefaultTo to choose the year.
        /// </summary>
        public DateTime? DefaultFrom { get; private set; }
        public DateTime? DefaultTo { get; private set; }
        bool IsDirty
        {
            get
            {
                // Dirty unless the period item and both dates all equal their snapshots. For
                // example, the same period and From with a later To counts as dirty.
                if (cmbPeriod.SelectedItem.Equals(_defaultItem))
                {
                    if (From.Equals(DefaultFrom))
                    {
                        return !To.Equals(DefaultTo);
                    }
                }
                return true;
            }
        }

        public override bool HasFilters
        {
            get { return IsDirty; }
        }

        /// <summary>
        /// Returns false without touching anything when the filter is already at its defaults. The
        /// year goes first, then the bounds and item years, so the default item and dates are
        /// restored against the right year. Both are then set with events suppressed so the period
        /// handler does not overwrite the snapshot dates.
        /// </summary>
        public override bool ResetFilters()
        {
            if (!IsDirty)
            {
                return false;
            }

            ResetMessage();
            SetYearDirectly(DefaultTo);
            LimitDatesRange();
            RefreshPeriod();
            cmbPeriod.ChangeSelectionWithEventSupression(_defaultItem);
            SetDatesDirectly(DefaultFrom, DefaultTo);
            cmbType.ChangeSelectionWithEventSupression("All");
            
            return true;
        }

        #endregion 

        public override bool Validate()
        {
            dtpFromDate.ValidateText();
            dtpToDate.ValidateText();

            DataModelsService.DateRestrictionType oldDateRestriction;
            // From is checked before To. LastDateRestrictionHitted is read after each check to
            // learn whether that check hit a restriction.
            bool fromDateValid = ValidateFromDate();

            oldDateRestriction = LastDateRestrictionHitted;
            bool toDateValid = ValidateToDate();

            DataModelsService.DateRestrictionType dateRestriction = LastDateRestrictionHitted;

            //reset their dates, if they have already been changed the max/min allowed range wise.
            // e.g. if changing from date to 01/07/2000 changes their to date to 2005 (which is the limit), we should reset it to 2000 
            if (oldDateRestriction != DataModelsService.DateRestrictionType.None)
            {
                ValidateFromDate();
            }

            if (dateRestriction != DataModelsService.DateRestrictionType.None)
            {
                ValidateToDate();
            }

            // Both results are already computed, and both dates must pass.
            bool isValid = fromDateValid & toDateValid;
            if (!isValid && bmDateFilter != null)
            {
                // On failure the date message popup is shown, when that control exists.
                bmDateFilter.ShowPopup(true);
            }

            if (isValid)
            {
                // Save the selected date to the existing list & clear the out of date filters 
                if (From.HasValue && To.HasValue)
                {
                    // Only a valid pair with both dates set is stored. InitialiseDateRanges
                    // prefers a stored entry over the dates it is given.
                    DateFiltersStore.Store(new DateFilterEntry { FromDate = From.Value, ToDate = To.Value });
                }
            }


            return isValid;
        }

        public int NumberFilterRows
        {
            // Reports the row count of the grid defined in XAML.
            get { return grdMain.RowDefinitions.Count; }
        }

    

        public RFDataParameterCollection GetReportParams()
        {
            // PERIOD falls back to Custom when nothing is selected, TODATE carries the adjusted To
            // value, and null dates are added as they are.
            RFDataParameterCollection parameters = new RFDataParameterCollection();
            
            parameters.Add("PERIOD", Period);
            parameters.Add("FROMDATE", From);
            parameters.Add("TODATE", To);
            parameters.Add("SUPRTPAYMENTTYPE", PaymentType);

            return parameters;
        }

        #region Properties

        public bool HasError { get; private set; }

        #endregion

        #region Methods

        public void ShowErrorMessage()
        {
        }

        #endregion
    }
}
