using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for ReportAsOfMonthFilter.xaml
    /// </summary>
    public partial class ReportAsOfMonthFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        #region CTORs & Backing Variable 

        /// <summary>
        /// Routed event raised when the month in the filter is changed
        /// </summary>
        public static readonly RoutedEvent DateChangedRoutedEvent = EventManager.RegisterRoutedEvent("DateChanged", RoutingStrategy.Bubble, typeof(DateChangedRoutedEventHandler), typeof(ReportAsOfMonthFilter));

        /// <summary>
        /// the default month item of the filter
        /// </summary>
        private MyMonthItem _default;

        /// <summary>
        /// Designer constructor: no report data model, and the filter does not accept an empty
        /// month.
        /// </summary>
        public ReportAsOfMonthFilter()
            : this(null, false)
        {
        }
        /// <summary>
        /// Builds the filter for a report, with an empty month treated as invalid.
        /// </summary>
        public ReportAsOfMonthFilter(IReportDataViewModel reportDataViewModel)
            : this(reportDataViewModel, false)
        {
        }

        /// <summary>
        /// Drives the blinking message shown next to the month combo; it is wired to bmDateFilter
        /// in the constructor.
        /// </summary>
        private readonly Alerter _msgAlerter = new Alerter();

        /// <summary>
        /// Constructor that takes IReportDataViewModel as its input. Default As Of Month is the current month if
        /// the current date is allowed in the filter. It also takes the parameter for isEmptyValid
        /// indicating if AsOf date filter allows empty.
        /// </summary>
        /// <param name="reportDataViewModel">data model of the report</param>
        /// <param name="isEmptyValid">indicates if the AsOf filter can be left empty</param>
        public ReportAsOfMonthFilter(IReportDataViewModel reportDataViewModel, bool isEmptyValid)
            : base(reportDataViewModel)
        {
            // InitializeComponent must run first, because cbbAsOfMonth and bmDateFilter exist only
            // after the XAML is loaded.
            InitializeComponent();
            IsValidEmpty = isEmptyValid;
            
            // Builds twelve items from the financial year start, each holding that month's end
            // date. For a year starting 1 April, the first item is the end of April and the last
            // is the end of March.
            var startDate = RFDataViewModelFactory.CurrentFinancialYearStartDate;
            for (int i = 1; i <= 12; i++)
            {
                // The same variable holds the month end and then moves on one month, so every item
                // is a month end and no month is skipped.
                startDate = DateUtility.GetMonthEnd(startDate, true);
                cbbAsOfMonth.Items.Add(new MyMonthItem(startDate, startDate.ToString("MMMM")));
                startDate = startDate.AddMonths(1);
            }
            DateFilterBlinkyMessage = bmDateFilter;
            _msgAlerter.BlinkMessage = bmDateFilter;

            // The handler is attached before the default is set, but SetDefaultMonth only records
            // _default and does not change the selection, so no event is raised here.
            cbbAsOfMonth.SelectionChanged += OnMonthSelectionChanged;
            SetDefaultMonth(DateUtility.NowForClient());
            cbbAsOfMonth.IsReadOnly = true;
        }

        #endregion

        #region IDateRangeFilter

        public DateTime? AsOfDate
        {
            get
            {
                // With no month selected, the as-of date is null rather than a default, and
                // Validate then relies on IsDateChangeAllowed to decide whether an empty value is
                // accepted.
                if (cbbAsOfMonth.SelectedItem == null)
                {
                    return null;
                }
                else
                {
                    return cbbAsOfMonth.GetSelectedItem<MyMonthItem>().Date.SetTimeForDateToFilter();
                }
            }
        }

        /// <summary>
        /// Indicates if the as of month in the filter is changed from default
        /// </summary>
        private bool IsDirty
        {
            // Compares by reference, because MyMonthItem does not override Equals. _default must
            // therefore be one of the items held by the combo, as SetDefaultMonth ensures.
            get { return !object.Equals(cbbAsOfMonth.SelectedItem, _default); }
        }

        /// <summary>
        /// Indicates if there are filter in action at the moment
        /// </summary>
        public override bool HasFilters
        {
            get { return IsDirty; }
        }

        /// <summary>
        /// Validates the filter. When the as of date used is monthly, no period validation is required.
        /// </summary>
        /// <returns>true if the filter is valid, else false</returns>
        public override bool Validate()
        {
            // Clears the previous message before validating, so only the current result is shown.
            ResetMessage();
            return IsDateChangeAllowed(AsOfDate);
        }

        /// <summary>
        /// An event fired when the date is changed in the filter.
        /// </summary>
        public event DateChangedRoutedEventHandler DateChanged
        {
            add { this.AddHandler(ReportAsOfMonthFilter.DateChangedRoutedEvent, value); }
            remove { this.RemoveHandler(ReportAsOfMonthFilter.DateChangedRoutedEvent, value); }
        }

        #endregion

        #region public 

        /// <summary>
        /// Identifies the date in the filter and the labels corresponding to the report. The date is the default one.
        /// </summary>
        /// <param name="date">default date that the report is filtered on</param>
        public void SetDefaultMonth(DateTime date)
        {
            // If the date is not allowed, _default keeps its previous value, which may still be
            // null.
            if(IsDateChangeAllowed(date))
            {
                var currDate = DateUtility.GetMonthEnd(date, true);
                // Matches on the exact month end. A month end outside the current financial year
                // finds no item, and _default becomes null.
                _default = cbbAsOfMonth.GetItems<MyMonthItem>().FirstOrDefault(item => item.Date == currDate);
            }
            IsValid = true;
        }
        /// <summary>
        /// Identifies the date in the filter and the labels corresponding to the report. The date is changed with date change events suppressed.
        /// </summary>
        /// <param name="date">date that the report is filtered on</param>
        public void InitialiseMonth(DateTime? date)
        {
            MyMonthItem currentItem = null;
            if (IsDateChangeAllowed(date))
            {
                var initialMonth = (date.HasValue) ? date.Value : DateUtility.NowForClient();
                initialMonth = DateUtility.GetMonthEnd(initialMonth, true);
                // Matches on the month number only, so a date in any year picks the item for that
                // calendar month in the current financial year.
                currentItem = cbbAsOfMonth.GetItems<MyMonthItem>().FirstOrDefault(item => item.Date.Month == initialMonth.Month);
            }
            IsValid = true;
            // Changing the selection with events suppressed means initialising does not raise
            // DateChanged.
            cbbAsOfMonth.ChangeSelectionWithEventSupression(currentItem);
        }

        #endregion

        #region private 

        /// <summary>
        /// Month has been changed in the filter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMonthSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            RaiseDateChangedRoutedEvent(sender, e);
        }

        /// <summary>
        /// Raise the event for changing month
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RaiseDateChangedRoutedEvent(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            MyMonthItem oldItem;
            var hasOldDate = false;
            DateTime? oldDateTime = null;
            DateTime? newDate = null;

            // The old date is included in the event only when the previous selection was a month
            // item.
            if (e.RemovedItems != null && e.RemovedItems.Count > 0)
            {
                oldItem = e.RemovedItems[0] as MyMonthItem;
                if (oldItem != null)
                {
                    oldDateTime = oldItem.Date;
                    hasOldDate = true;
                }                
            }
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                MyMonthItem newItem = e.AddedItems[0] as MyMonthItem;
                if (newItem != null)
                {
                    newDate = newItem.Date;
                }
            }
            else
            {
                // When nothing was added, for example when the selection is cleared, the new date
                // is read from the current selection instead, which is normally null.
                newDate = AsOfDate;
            }
            // Falls back from sender to the event source, then to this filter, so the event always
            // has a source.
            var args = hasOldDate ? new DateChangedRoutedEventArgs(ReportAsOfMonthFilter.DateChangedRoutedEvent, sender ?? e.Source ?? this, oldDateTime, newDate)
                                    : new DateChangedRoutedEventArgs(ReportAsOfMonthFilter.DateChangedRoutedEvent, sender ?? e.Source ?? this, newDate);
            this.RaiseEvent(args);
        }

        #endregion

        #region overriden methods

        /// <summary>
        /// Resets the filter to the default values when the month in the filter is changed from default.
        /// </summary>
        /// <returns>true if the filter has been reset, false if no reset was required.</returns>
        public override bool ResetFilters()
        {
            ResetMessage();
            if (IsDirty)
            {
                // The reset is done with events suppressed, so callers must refresh the report
                // themselves when this returns true.
                cbbAsOfMonth.ChangeSelectionWithEventSupression(_default);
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

    /// <summary>
    /// The combo item for one month: the month end date and its display name.
    /// </summary>
    public class MyMonthItem
    {
        /// <summary>
        /// Constructor with date and display
        /// </summary>
        /// <param name="date">date associated with the item</param>        
        /// <param name="display">string to be displayed against this item in the UI</param>
        public MyMonthItem(DateTime date, string display)
        {
            Date = date;
            Display = display;
        }

        /// <summary>
        /// the string to display
        /// </summary>
        public string Display
        {
            get;
            private set;
        }

        /// <summary>
        /// The associated date
        /// </summary>
        public DateTime Date
        {
            get;
            private set;
        }

        /// <summary>
        /// display string to be used in the combobox
        /// </summary>
        public override string ToString()
        {
            return Display;
        }
    }
}
