using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using System.Windows.Controls;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for ReportAsOfDateFilter.xaml
    /// </summary>
    public partial class ReportAsOfDateFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        #region CTORs & Backing Variable 

        /// <summary>
        /// Routed event raised when the date in the filter is changed
        /// </summary>
        public static readonly RoutedEvent DateChangedRoutedEvent = EventManager.RegisterRoutedEvent("DateChanged", RoutingStrategy.Bubble, typeof(DateChangedRoutedEventHandler), typeof(ReportAsOfDateFilter));

        /// <summary>
        /// the default date of the filter
        /// </summary>
        private DateTime? _defaultDate;

        /// <summary>
        /// Designer constructor with no report data model.
        /// </summary>
        public ReportAsOfDateFilter()
            : this(null)
        {
        }

        /// <summary>
        /// A new constructor that takes IReportDataViewModel as its input. Default Asof date is dependent upon 
        /// whether the current date falls in the current FY or the previous one.
        /// </summary>
        /// <param name="reportDataViewModel">data model of the report</param>
        public ReportAsOfDateFilter(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel)
        {
            InitializeComponent();
            DateFilterBlinkyMessage = bmDateFilter;
            // OnLoaded is not defined in this part of the class.
            dtpAsOfdate.Loaded += OnLoaded;
            dtpAsOfdate.DateChanged += OnDateChanged;
            // Only records the default; the date picker is not changed until InitialiseDate or
            // ResetFilters runs.
            SetDefaultDate(DateUtility.TodayForClient());
        }

        #endregion

        #region public 

        /// <summary>
        /// Sets the static date label of the date in the As Of control based on the type of report
        /// </summary>
        /// <param name="dynamicText">label for this report</param>
        public void SetDatePickerLabel(string dynamicText)
        {
            var width = DefaultFilterProperties.DefaultNarrowFirstColWidth;
            // The thresholds are checked from the longest down, so the widest column matching the
            // label length wins. dynamicText must not be null.
            if (dynamicText.Length > DefaultFilterProperties.MaxLabelLengthForWideColumnWidth)
            {
                width = DefaultFilterProperties.DefaultWiderFirstColWidth;
            }
            else if (dynamicText.Length > DefaultFilterProperties.MaxLabelLengthForNormalColumnWidth)
            {
                width = DefaultFilterProperties.DefaultWideFirstColWidth;
            }
            else if (dynamicText.Length > DefaultFilterProperties.MaxLabelLengthForNarrowColumnWidth)
            {
                width = DefaultFilterProperties.DefaultFirstColWidth;                
            }
            
            this.grdMain.ColumnDefinitions[0].Width = width;
            txtDynamicText.Text = dynamicText;

        }

        #endregion
        #region IDateRangeFilter

        /// <summary>
        /// as of date from the filter
        /// </summary>
        public DateTime? AsOfDate
        {
            get { return dtpAsOfdate.SelectedDate.SetTimeForDateToFilter(); }
        }

        /// <summary>
        /// An event fired when the date is changed in the filter.
        /// </summary>
        public event DateChangedRoutedEventHandler DateChanged
        {
            add { this.AddHandler(ReportAsOfDateFilter.DateChangedRoutedEvent, value); }
            remove { this.RemoveHandler(ReportAsOfDateFilter.DateChangedRoutedEvent, value); }
        }

        /// <summary>
        /// Validates the filter. The function checks if the date is within the corresponding period in the filter and stores and error 
        /// message to be reported to the user.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            ResetMessage();
            // Commits any typed text into SelectedDate before it is checked.
            dtpAsOfdate.ValidateText();
            // Checks the raw picker value, while the stored value uses AsOfDate, which has the
            // filter time applied.
            bool isValid = IsDateChangeAllowed(dtpAsOfdate.SelectedDate);
            if (isValid)
            {
                if (this.AsOfDate != null)
                {
                    // Remembers a valid date so that later reports open with it, through
                    // InitialiseDate.
                    DateFiltersStore.StoreToDate(this.AsOfDate.Value);
                }
            }
            return isValid;
        }

        /// <summary>
        /// Identifies the date in the filter and the labels corresponding to the report. The date is the default one.
        /// </summary>
        /// <param name="date">default date that the report is filtered on</param>
        public void SetDefaultDate(DateTime date)
        {
            // A date outside the allowed range is replaced by the last day of the first month of
            // the current financial year.
            _defaultDate = (IsDateChangeAllowed(date, false, false)? date : DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentFinancialYearStartDate)).SetTimeForDateToFilter();
            IsValid = true;
        }

        /// <summary>
        /// Identifies the date in the filter and the labels corresponding to the report.
        /// </summary>
        /// <param name="date">date that the report is filtered on</param>
        public void InitialiseDate(DateTime? date, bool isReportSampling)
        {
            // A remembered date always overrides the date passed in, including a null one.
            var storedEntry = DateFiltersStore.GetStoredEntry();
            if (storedEntry != null)
            {
                date = storedEntry.ToDate;
            }

            // For sampling reports, an out-of-range date is clamped and also becomes the new
            // default, so HasFilters is false right after initialising.
            if (isReportSampling)
            {
                if (!IsDateChangeAllowed(date, false, false))
                {
                    date = DateUtility.GetLastDayOfThisMonth(RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter();
                }
                if ( date != null)
                {
                    SetDefaultDate(date.Value);
                }
            }
            IsValid = true;
            // Suppressed, so initialising never raises DateChanged.
            dtpAsOfdate.ChangeDateWithEventSuppressed( date.SetTimeForDateToFilter() );
        }

        #endregion

        #region private 

        /// <summary>
        /// raise the date changed handled event
        /// </summary>
        /// <param name="sender">source of the event</param>
        /// <param name="e">event arguments</param>
        private void RaiseDateChangedRoutedEvent(object sender, DateChangedRoutedEventArgs e)
        {
            // Passes the picker's old and new dates on unchanged, re-raised under this filter's
            // own routed event.
            DateChangedRoutedEventArgs args = new DateChangedRoutedEventArgs(ReportAsOfDateFilter.DateChangedRoutedEvent, sender, e.OldDate,e.Date);                    
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Handler for date changed from the date picker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDateChanged(object sender, DateChangedRoutedEventArgs e)
        {
            RaiseDateChangedRoutedEvent(sender, e);
        }

        #endregion

        #region overriden methods

        /// <summary>
        /// resets the date to the default setting
        /// </summary>
        /// <returns>true if any date change took place, else false</returns>
        public override bool ResetFilters()
        {
            ResetMessage();
            // Nullable Equals: an empty picker counts as the default only when _defaultDate is
            // also null.
            if (this.AsOfDate.Equals(_defaultDate))
            {
                return false;
            }
            else
            {
                // Suppressed, so callers must refresh the report themselves when this returns
                // true.
                dtpAsOfdate.ChangeDateWithEventSuppressed(_defaultDate);
                return true;
            }
        }

        /// <summary>
        /// Indicates if there are any filters in action
        /// </summary>
        public override bool HasFilters
        {
            get { return !this.AsOfDate.Equals(_defaultDate); }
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
}
