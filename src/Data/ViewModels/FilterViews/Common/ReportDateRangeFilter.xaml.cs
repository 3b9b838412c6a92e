#region Usings

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    using System;
    using System.Windows;

    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Resources.Languages;

    using VALNEVIK.Huxley.Utilities;

    using RF.Core.Presentation.Controls;
    using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

    /// <summary>
    /// Interaction logic for ReportDateRangeFilter.xaml
    /// </summary>
    public partial class ReportDateRangeFilter : ReportPrimaryDateFilter, IReportFilterViewLayoutDetails
    {
        #region Constants
        /// <summary>
        /// DateRangeChangedRoutedEvent
        /// </summary>
        public static readonly RoutedEvent DateRangeChangedRoutedEvent = EventManager.RegisterRoutedEvent(
            "DateRangeChanged",
            RoutingStrategy.Bubble,
            typeof(DateRangeChangedRoutedEventHandler),
            typeof(ReportDateRangeFilter));
        #endregion
        #region Fields

        private DateTime? _defaultFrom;
        private DateTime? _defaultTo;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDateRangeFilter" /> class.
        /// </summary>
        public ReportDateRangeFilter()
            : this(null)
        {
        }

        /// <summary>
        /// Delegate to Raise event when date range changed
        /// </summary>
        public event DateRangeChangedRoutedEventHandler DateRangeChanged
        {
            add
            {
                this.AddHandler(DateRangeChangedRoutedEvent, value);
            }

            remove
            {
                this.RemoveHandler(DateRangeChangedRoutedEvent, value);
            }
        }

        /// <summary>
        /// Raise event to let other user control know range has been changed
        /// </summary>
        /// <param name="sender">who raise event</param>
        /// <param name="e">passed event arguments</param>
        protected void RaiseDateRangeChangedRoutedEvent(object sender, DateChangedRoutedEventArgs e)
        {
            var newEventArgs = new DateRangeChangedRoutedEventArgs(ReportDateRangeFilter.DateRangeChangedRoutedEvent, sender, this.dtpFromDate.SelectedDate, this.dtpToDate.SelectedDate);
            this.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDateRangeFilter" /> class.
        /// </summary>
        public ReportDateRangeFilter(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel)
        {
            this.InitializeComponent();
            this.DateFilterBlinkyMessage = this.bmDateFilter;

            // The default range is the first day of the current month through today.
            this.SetDefaultDates(DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()), DateUtility.TodayForClient());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets from.
        /// </summary>
        public DateTime? From
        {
            get
            {
                return this.dtpFromDate.SelectedDate;
            }
        }

        /// <summary>
        /// Gets to.
        /// </summary>
        public DateTime? To
        {
            get
            {
                // Only the To date gets the filter time applied; From keeps the picker value as
                // is.
                return this.dtpToDate.SelectedDate.SetTimeForDateToFilter();
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Validates the from date.
        /// </summary>
        /// <remarks>
        /// This method updates the validity of the control.
        /// </remarks>
        /// <returns>
        /// True if valid; otherwise false.
        /// </returns>
        private bool ValidateFromDate()
        {
            // The true flag marks this as the from date for the base restriction checks.
            return this.IsDateChangeAllowed(dtpFromDate.SelectedDate, true);
        }

        /// <summary>
        /// Validates to date.
        /// </summary>
        private bool ValidateToDate()
        {
            return this.IsDateChangeAllowed(dtpToDate.SelectedDate);
        }

        /// <summary>
        /// This method set defaults dates for restoring for NOTE: Please do not default to
        /// application logic date (consider Prev/Next)
        /// </summary>
        /// <param name="from">The from.</param>
        /// <param name="to">The to.</param>
        private void SetDefaultDates(DateTime from, DateTime to)
        {
            if (this.IsDateChangeAllowed(from, true, false) && this.IsDateChangeAllowed(to, false, false))
            {
                // From is kept at midnight while To gets the filter time, matching how From and To
                // are read, so the IsDirty comparison holds.
                this._defaultFrom = from.Date;
                this._defaultTo = to.SetTimeForDateToFilter();
            }
            else
            {
                // When either date is restricted, both defaults fall back to the first month of
                // the current financial year.
                this._defaultFrom = DateUtility.GetFirstDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate);
                this._defaultTo = DateUtility.GetLastDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter();
            }

            this.IsValid = true;
        }

        /// <summary>
        /// Initialises the date ranges.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        public void InitialiseDateRanges(DateTime? from, DateTime? to)
        {
            this.InitialiseDateRanges(from, to, false);
        }

        /// <summary>
        /// Initialises the date ranges.
        /// </summary>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <param name="isReportSampling">if set to <c>true</c> [is report sampling].</param>
        public void InitialiseDateRanges(DateTime? from, DateTime? to, bool isReportSampling)
        {
            if (!isReportSampling)
            {
                this.dtpFromDate.ChangeDateWithEventSuppressed(from);
                this.dtpToDate.ChangeDateWithEventSuppressed(to.SetTimeForDateToFilter());
            }
            else
            {
                bool hasFDate = from != null;
                bool hasTDate = to != null;

                // Will use default dates this month for the from and to dates if it contains invalid date.
                if (this.IsDateChangeAllowed(from, true, false) && this.IsDateChangeAllowed(to, false, false))
                {
                    this.dtpFromDate.ChangeDateWithEventSuppressed(from);
                    this.dtpToDate.ChangeDateWithEventSuppressed(to.SetTimeForDateToFilter());
                }
                else
                {
                    this.dtpFromDate.ChangeDateWithEventSuppressed(DateUtility.GetFirstDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate));
                    this.dtpToDate.ChangeDateWithEventSuppressed(DateUtility.GetLastDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter());
                }

                // Setting the default to the ones set in the InitialiseDateRanges. 
                if (hasFDate && hasTDate)
                {
                    this.SetDefaultDates(from.Value, to.Value);
                }
            }

            this.IsValid = true;
        }

        /// <summary>
        /// Determines whether [is date change allowed] [the specified new date].
        /// </summary>
        /// <param name="newDate">The new date.</param>
        /// <param name="isFromDate">A value indicating whether this is the 'from' date or 'to' date.</param>
        /// <returns>
        /// <c>true</c> if [is date change allowed] [the specified new date]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsDateChangeAllowed(DateTime? newDate, bool isFromDate)
        {
            this.ResetMessage();

            // The order check runs before the base restrictions, and its failure skips them, so
            // only the order message is shown.
            if (this.dtpToDate.SelectedDate != null)
            {
                if (this.dtpFromDate.SelectedDate != null)
                {
                    if (this.dtpToDate.SelectedDate.Value < this.dtpFromDate.SelectedDate.Value)
                    {
                        this.ShowErrorMessage(RFStrings.ErrMsg_SelectADateIsAfterStartDate);
                        this.IsValid = false;
                        return false;
                    }
                }
            }

            return base.IsDateChangeAllowed(newDate, isFromDate);
        }

        /// <summary>
        /// Determines whether this instance is dirty.
        /// </summary>
        /// <remarks>
        /// false if both from and to filter values are at the default state, otherwise true.
        /// </remarks>
        private bool IsDirty
        {
            get
            {
                // Dirty when either date differs from its default, the same as (From != default)
                // || (To != default).
                return this.From.Equals(this._defaultFrom) ? this.To.Equals(this._defaultTo) == false : true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has filters.
        /// </summary>
        /// <value><c>true</c> if this instance has filters; otherwise, <c>false</c>.</value>
        public override bool HasFilters
        {
            get
            {
                return this.IsDirty;
            }
        }

        /// <summary>
        /// Resets the filters.
        /// </summary>
        /// <returns> true if something has changed. </returns>
        public override bool ResetFilters()
        {
            this.ResetMessage();

            if (!this.IsDirty)
            {
                return false;
            }

            // Note: to and from are handled one by one to prevent
            // triggering the event twice.
            if (this.dtpFromDate.SelectedDate.Equals(this._defaultFrom) == false)
            {
                this.dtpFromDate.ChangeDateWithEventSuppressed(this._defaultFrom);
            }

            if (this.dtpToDate.SelectedDate.Equals(this._defaultTo) == false)
            {
                this.dtpToDate.ChangeDateWithEventSuppressed(this._defaultTo);
            }

            return true;
        }

        /// <summary>
        /// Validates this instance
        /// </summary>
        /// <remarks>
        /// This method updates the validity of the control.
        /// </remarks>
        /// <returns>
        /// True if valid; otherwise false.
        /// </returns>
        public override bool Validate()
        {
            this.dtpFromDate.ValidateText();
            this.dtpToDate.ValidateText();

            var fromIsValid = this.ValidateFromDate();
            // The restriction hit by the from check is captured before the to check can overwrite
            // it.
            var restrictionType = this.LastDateRestrictionHitted;
            var toIsValid = this.ValidateToDate();

            // Now if Original message from the restriction is in the change to message make sure 
            // we set back message so that the current message appears when user switch tabs
            if (restrictionType != DataModelsService.DateRestrictionType.NoRestriction)
            {
                // The from check is repeated so its restriction message, not the to date's, is the
                // one left showing.
                this.ValidateFromDate();
            }

            var isValid = fromIsValid && toIsValid;

            if (!isValid && this.bmDateFilter != null)
            {
                this.bmDateFilter.ShowPopup(true);
            }

            if (isValid)
            {
                //Store from and to dates in the dateFilterStore
                if (this.From.HasValue && this.To.HasValue)
                {
                    DateFiltersStore.Store(new DateFilterEntry() { FromDate = this.From.Value, ToDate = this.To.Value });
                }
            }

            return isValid;
        }

        /// <summary>
        /// Number of filter rows
        /// </summary>
        public int NumberFilterRows
        {
            get
            {
                // This filter always has its single row, whatever is selected.
                return this.grdMain.RowDefinitions.Count;
            }
        }
        #endregion
    }
}
