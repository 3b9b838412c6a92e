using System;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for ReportFiscalDateFilter.xaml
    /// </summary>
    public partial class ReportFiscalDateFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        #region IDateRangeFilter

        /// <summary>
        /// Represents the as of date. Picks up from the filter control.
        /// </summary>
        public DateTime AsOfDate
        {
            get
            {
                if (!dtpAsOfDate.SelectedDate.HasValue)
                {
                    // An empty picker reads as today, so AsOfDate is never null and Validate may
                    // store today.
                    return DateUtility.TodayForClient();
                }
                else
                {
                    // Strips the time, unlike the other filters, which apply
                    // SetTimeForDateToFilter.
                    return dtpAsOfDate.SelectedDate.Value.Date;
                }
            }
        }

        /// <summary>
        /// the selected financial year type.
        /// </summary>
        public FinancialYearTypes SelectedFinancialYearType
        {
            // Read directly from the combo; it is not cached.
            get { return cmbFilterByYear.SelectedFinancialYearType; }
        }

        /// <summary>
        /// An event fired when the date is changed in the filter.
        /// </summary>
        public event ReportFiscalDateChangedRoutedEventHandler ReportFiscalDateChanged
        {
            add { this.AddHandler(ReportFiscalDateFilter.ReportFiscalDateChangedRoutedEvent, value); }
            remove { this.RemoveHandler(ReportFiscalDateFilter.ReportFiscalDateChangedRoutedEvent, value); }
        }

        #endregion
        #region CTORs & Backing Variable 

        /// <summary>
        /// Routed event raised when the date or fiscal year in the filter is changed
        /// </summary>
        public static readonly RoutedEvent ReportFiscalDateChangedRoutedEvent = EventManager.RegisterRoutedEvent("ReportFiscalDateChanged", RoutingStrategy.Bubble, typeof(ReportFiscalDateChangedRoutedEventHandler), typeof(ReportFiscalDateFilter));

        /// <summary>
        /// Indicates if the date has already been initialised
        /// </summary>
        private bool _initialisedDate;

        /// <summary>
        /// The last date that an event was raised for; it is used to drop repeated events.
        /// </summary>
        private DateTime? _previousDate;

        /// <summary>
        /// the default date of the filter
        /// </summary>
        private DateTime? _defaultDate;

        /// <summary>
        /// Designer constructor: starts from now, not sampling.
        /// </summary>
        public ReportFiscalDateFilter()
            :this(null,DateUtility.NowForClient(),false)
        {
        }

        /// <summary>
        /// Constructor that takes the data model of the report and the initial date of the filter
        /// </summary>
        /// <param name="reportDataViewModel">data model of the report</param>
        /// <param name="initialDate">date the filter starts with</param>
        /// <param name="isReportSampling">indicates if the report is sampling</param>
        /// <param name="isFinancialYearStartFromConvertOrPurge">indicates if the financial years start from the last convert or purge</param>
        public ReportFiscalDateFilter(IReportDataViewModel reportDataViewModel, DateTime initialDate, bool isReportSampling, bool isFinancialYearStartFromConvertOrPurge = false)
            : base(reportDataViewModel)
        {
            InitializeComponent();
            DateFilterBlinkyMessage = bmDateFilter;
            // Initialises before the handlers are attached, so setting the first date and year
            // raises no events even apart from suppression.
            InitialiseDate(initialDate, isReportSampling, isFinancialYearStartFromConvertOrPurge);
            dtpAsOfDate.DateChanged += OnDateChanged;
            cmbFilterByYear.SelectionChanged += OnFiscalYearChanged;
            // Runs after InitialiseDate, so it overrides any default set for sampling there, using
            // today or the fallback month end.
            SetDefaultDate(DateUtility.TodayForClient());
        }

        /// <summary>
        /// Identifies the date in the filter and the labels corresponding to the report. The date is the default one.
        /// </summary>
        /// <param name="date">default date that the report is filtered on</param>
        private void SetDefaultDate(DateTime date)
        {
            // Both ends are inclusive. A date outside the current financial year falls back to the
            // end of its first month.
            if (date >= RFDataViewModelFactory.CurrentFinancialYearStartDate &&
                RFDataViewModelFactory.CurrentFinancialYearEndDate >= date)
            {
               _defaultDate = date.SetTimeForDateToFilter() ;
            }
            else
            {
                _defaultDate = DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter();
            }
        }

        /// <summary>
        /// Identifies the date in the filter and the labels corresponding to the report.
        /// </summary>
        /// <param name="date">date that the report is filtered on</param>
        public void InitialiseDate(DateTime initialDate, bool isReportSampling, bool isFinancialYearStartFromConvertOrPurge=false)
        {
            // Clamping and setting the start year happen only once. Later calls skip them, so a
            // value passed in later is not clamped.
            if (!_initialisedDate)
            {
                #region Initial date clamp
                // Dates beyond next year's end go to the current year's end, and dates before last
                // year's start go to the current year's start.
                if (initialDate > RFDataViewModelFactory.NextFinancialYearEndDate)
                {
                    initialDate = RFDataViewModelFactory.CurrentFinancialYearEndDate;
                }
                else if (initialDate < RFDataViewModelFactory.LastFinancialYearStartDate)
                {
                    initialDate = RFDataViewModelFactory.CurrentFinancialYearStartDate;
                }
                #endregion

                // Limits the first year in the year combo before any year is selected.
                InitStartFinancialYear(isFinancialYearStartFromConvertOrPurge);

                _initialisedDate = true;
            }

            // As with the as-of date filter, a remembered date replaces the date given.
            var storedEntry = DateFiltersStore.GetStoredEntry();
            if (storedEntry != null)
            {
                initialDate = storedEntry.ToDate;
            }

            if (isReportSampling)
            {
                if (initialDate >= RFDataViewModelFactory.CurrentFinancialYearStartDate &&
                    RFDataViewModelFactory.CurrentFinancialYearEndDate >= initialDate)
                {
                    dtpAsOfDate.ChangeDateWithEventSuppressed(initialDate);
                    var currentFiscalYear = GetFinancialYear(initialDate);
                    // The year is selected only when the combo offers it; otherwise the combo
                    // keeps its current selection.
                    var startFinYear = cmbFilterByYear.GetItems<FinancialYearFilterItem>().Where(itm => itm.Year == currentFiscalYear).ToList();
                    if(startFinYear.Any())
                    {
                        cmbFilterByYear.ChangeSelectionWithEventSupression(startFinYear.First());
                    }                   
                }
                else
                {
                    // Same fallback as SetDefaultDate, so the shown date and the default agree.
                    var currentLastDay = DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter();
                    dtpAsOfDate.ChangeDateWithEventSuppressed(currentLastDay);
                    AutoReflectFiscalYear();
                    SetDefaultDate(currentLastDay);
                }
            }
            else
            {
                dtpAsOfDate.ChangeDateWithEventSuppressed(initialDate);
                AutoReflectFiscalYear();
            }
        }

        private void InitStartFinancialYear(bool isFinancialYearStartFromConvertOrPurge)
        {
            if (!isFinancialYearStartFromConvertOrPurge)
            {
                return;
            }

            var convertOrPurgeDate = RFDataViewModelFactory.LastConvertOrPurgeDate;
            if (convertOrPurgeDate.HasValue)
            {
                // If the convert or purge date falls in the financial year labelled with its
                // calendar year, that year is used; otherwise the next one is.
                cmbFilterByYear.StartFinancialYear = DateUtility.IsInFinancialYear(convertOrPurgeDate.Value, convertOrPurgeDate.Value.Year,
                                        RFDataViewModelFactory.LastFiscalMonth)
                               ?
                                   convertOrPurgeDate.Value.Year
                               :
                                   convertOrPurgeDate.Value.Year + 1;
            }
        }

        #endregion
        #region private 

        protected void RaiseDateRangeChangedRoutedEvent(object sender)
        {
            // Skips raising when the date is unchanged, such as when a year change leaves the date
            // as it was.
            if (_previousDate == dtpAsOfDate.SelectedDate)
            {
                return;
            }
            _previousDate = dtpAsOfDate.SelectedDate;
            // _previousDate is updated even when it is empty, so a later non-empty date still
            // raises the event.
            if (!_previousDate.HasValue)
            {
                return;
            }
            var args = new ReportFiscalDateChangedRoutedEventArgs(ReportFiscalDateFilter.ReportFiscalDateChangedRoutedEvent, _previousDate.Value, GetFinancialYear(_previousDate.Value));
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Handler when the fiscal year is changed in the filter. Reset the filter to refect the appropriate date.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event argument</param>
        private void OnFiscalYearChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Ignores selection changes that leave no year selected.
            if (!cmbFilterByYear.SelectedYear.HasValue)
            {
                return;
            }
            if (dtpAsOfDate.SelectedDate.HasValue)
            {
                var selectedFiscYear = cmbFilterByYear.SelectedYear.Value;
                var fiscalYear = GetFinancialYear(dtpAsOfDate.SelectedDate.Value);
                // Moves the date by whole years to land in the chosen year. For example,
                // 15/06/2023 in FY 2023 with FY 2025 chosen becomes 15/06/2025. AddYears turns 29
                // February into 28 February.
                var dateOff = selectedFiscYear - fiscalYear;
                var newDate = dtpAsOfDate.SelectedDate.Value.AddYears(dateOff);
                dtpAsOfDate.ChangeDateWithEventSuppressed(newDate);
            }
            // Raises ReportFiscalDateChanged. A change of date alone updates the year and raises
            // it from OnDateChanged.
            RaiseDateRangeChangedRoutedEvent(sender);
        }

        /// <summary>
        /// Handler when the date is changed in the filter. Update the financial year filed to reflect the appropriate year.
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event argument</param>
        private void OnDateChanged(object sender, DateChangedRoutedEventArgs e)
        {
            AutoReflectFiscalYear();
            RaiseDateRangeChangedRoutedEvent(sender);
        }
        
        /// <summary>
        /// Sets the Financial Year field to reflect the year corresponding to the date in the filter
        /// </summary>
        private void AutoReflectFiscalYear()
        {
            if (dtpAsOfDate.SelectedDate == null)
            {
                return;
            }
            var fy = GetFinancialYear(dtpAsOfDate.SelectedDate.Value);
            // Suppressed, so updating the year does not re-enter OnFiscalYearChanged.
            cmbFilterByYear.ChangeYearWithEventSuppressed(fy);                        
        }

        /// <summary>
        /// Gets the financial year for a given date value
        /// </summary>
        /// <param name="value">date to pick a financial year from</param>
        /// <returns>the financial year corresponding to this date</returns>
        private int GetFinancialYear(DateTime value)
        {
            return RFDataViewModelFactory.GetFiscalYear(value);
        }

        /// <summary>
        /// Validates the filter. The function checks if the date is within the corresponding period in the filter and stores and error 
        /// message to be reported to the user.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            ResetMessage();
            dtpAsOfDate.ValidateText();
            bool isValid = IsDateChangeAllowed(dtpAsOfDate.SelectedDate);
            if (isValid)
            {
                // AsOfDate gives today when the picker is empty, so a valid empty filter stores
                // today.
                DateFiltersStore.StoreToDate(this.AsOfDate);
            }
            return isValid;
        }

        /// <summary>
        /// Indicates if the date in the filter has been changed from the default.
        /// </summary>
        private bool IsDirty
        {
            get
            {
                // Compares the date-only AsOfDate with the default that has SetTimeForDateToFilter
                // applied. They are equal only when that method leaves a time of midnight.
                return !this.AsOfDate.Equals(_defaultDate);
            }
        }

        /// <summary>
        /// Represents if the report <see cref="ReportFiscalDateFilter"/> has filters set from the user
        /// </summary>
        /// <returns>true if it has, else false</returns>
        public override bool HasFilters
        {
            get { return IsDirty; }
        }

        #endregion
        #region overriden methods

        /// <summary>
        /// Resets the date to default if the date is changed from the default.
        /// </summary>
        /// <returns>true if the report needs refreshing because of date change, else false</returns>
        public override bool ResetFilters()
        {
            ResetMessage();
            if (IsDirty)
            {
                // The year is re-synchronised after the suppressed date change, because
                // OnDateChanged will not run.
                dtpAsOfDate.ChangeDateWithEventSuppressed(_defaultDate);
                AutoReflectFiscalYear();
                return true;
            }
            return false;
        }

        #endregion

        #region IReportFilterViewLayoutDetails implementation

        /// <summary>
        /// Number of rows in this filter's layout grid.
        /// </summary>
        public int NumberFilterRows
        {
            get { return grdMain.RowDefinitions.Count; }
        }

        #endregion
    }

        public class ReportFiscalDateChangedRoutedEventArgs : DateRangeChangedRoutedEventArgs
        {
            /// <summary>
            /// The financial year of the as-of date, worked out from the date rather than read from
            /// the combo.
            /// </summary>
            public int FinancialYear;

            public ReportFiscalDateChangedRoutedEventArgs(RoutedEvent routedEvent, DateTime asof, int financialYear) :
                base(routedEvent, asof)
            {
                this.FinancialYear = financialYear;
            }
        }
}
