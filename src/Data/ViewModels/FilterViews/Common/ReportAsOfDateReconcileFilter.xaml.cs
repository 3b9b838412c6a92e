#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    using VALNEVIK.Huxley.RF.Resources.Languages;
    using VALNEVIK.Huxley.Utilities;
    using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

    /// <summary>
    /// Interaction logic for ReportAsOfDateReconcileFilter.xaml
    /// </summary>
    public partial class ReportAsOfDateReconcileFilter : ReportPrimaryFiltersView, IDateRangeFilter, IReportFilterViewLayoutDetails
    {
        #region Constants

        /// <summary>
        /// DateChangedRoutedEvent
        /// </summary>
        public static readonly RoutedEvent DateChangedRoutedEvent = EventManager.RegisterRoutedEvent(
            "DateChanged",
            RoutingStrategy.Bubble,
            typeof(DateChangedRoutedEventHandler),
            typeof(ReportAsOfDateReconcileFilter));

        #endregion

        #region Fields

        /// <summary>
        /// Default is held with the filter time already applied so it compares directly against the
        /// picker value in ResetFilters and HasFilters.
        /// </summary>
        private Nullable<DateTime> DefaultDate;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportAsOfDateReconcileFilter" /> class.
        /// </summary>
        public ReportAsOfDateReconcileFilter()
            : this(null)
        {
        }

        public ReportAsOfDateReconcileFilter(IReportDataViewModel reportDataViewModel)
            : base(reportDataViewModel)
        {
            this.InitializeComponent();
            // The date is set up before the accounts, so the default date exists before any
            // account handler can fire.
            this.InitialiseFilterDate();
            
            this.InitialiseFilterAccounts();
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Resets the filters.
        /// </summary>
        /// <returns> true if something has changed. </returns>
        public override bool ResetFilters()
        {
            this.ResetMessage();

            // If the date is already the default and no account filter is set, nothing is reset
            // and false is returned.
            if (this.dtpAsOfdate.SelectedDate.SetTimeForDateToFilter().Equals(this.DefaultDate) && this.AccountFilters == null)
            {
                return false;
            }

            // The date is changed with events suppressed so a reset does not raise DateChanged to
            // listeners.
            this.dtpAsOfdate.ChangeDateWithEventSuppressed(this.DefaultDate);

            this.IsSingleAccountSelected = false;
            this.AccountFilters = null;
            this.acctsSelControl.ResetControl();

            // Listeners are told about the account change because clearing the selection control
            // does not go through the selection-changed handler here.
            if (AccountOptionChange != null)
            {
                this.AccountOptionChange.Invoke(this, EventArgs.Empty);
            }

            return true;
        }

        /// <summary>
        /// Indicates whether there is any change to the report filter
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                // Any non-null account list counts as a filter, even an empty one.
                return this.StatementDate.Equals(this.DefaultDate) == false || this.AccountFilters != null;
            }
        }

        /// <summary>
        /// Display Mode of the control, it can be change with method ChangeMode
        /// </summary>
        public DisplayMode SelectionMode { get; private set; }

        /// <summary>
        /// Change the mode of the controls
        /// </summary>
        /// <param name="mode">Mode of the control</param>
        public void ChangeMode(DisplayMode mode)
        {
            this.SelectionMode = mode;

            if (mode == DisplayMode.AsOfDate)
            {
                // Row 0 holds the "Selected by" chooser; collapsing its height hides it in
                // AsOfDate mode, which NumberFilterRows also reflects.
                this.FilterGrid.RowDefinitions[0].Height = new GridLength(0);
                this.listDate.Visibility = Visibility.Collapsed;
                this.dtpAsOfdate.Visibility = Visibility.Visible;
                this.cmbFilterByTransaction.Visibility = Visibility.Collapsed;
                this.txtFilterByTransaction.Visibility = Visibility.Collapsed;
            }
            else if (mode == DisplayMode.EnteredStatementDate)
            {
                this.FilterGrid.RowDefinitions[0].Height = DefaultFilterProperties.DefaultRowHeight;
                // Setting the index raises SelectionChanged, which calls ChangeMode again with the
                // same mode; that is harmless because the same mode leads back here.
                this.cmbFilterByTransaction.SelectedIndex = 0;
                this.cmbFilterByTransaction.Visibility = Visibility.Visible;
                this.txtFilterByTransaction.Visibility = Visibility.Visible;
                this.listDate.Visibility = Visibility.Collapsed;
                this.dtpAsOfdate.Visibility = Visibility.Visible;
            }
            else if (mode == DisplayMode.ListOfStatementDate)
            {
                this.FilterGrid.RowDefinitions[0].Height = DefaultFilterProperties.DefaultRowHeight;
                this.cmbFilterByTransaction.SelectedIndex = 1;
                this.cmbFilterByTransaction.Visibility = Visibility.Visible;
                this.txtFilterByTransaction.Visibility = Visibility.Visible;
                this.listDate.Visibility = Visibility.Visible;
                this.dtpAsOfdate.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Show or hide the account selection control and the Account filter text block
        /// </summary>
        /// <param name="show">True to display the filter controls, false to hide</param>
        public void ShowAccountFilter(bool show)
        {
            this.txtFilterByAccount.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            this.acctsSelControl.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Validates the this instance.
        /// </summary>
        /// <remarks>
        /// This method updates the validity of the control.
        /// </remarks>
        /// <returns>
        /// True if valid; otherwise false.
        /// </returns>
        public override bool Validate()
        {
            this.ResetMessage();
            this.dtpAsOfdate.ValidateText();
            // The date picker text is checked first so SelectedDate reflects what was typed before
            // the range rules are applied.
            var result = this.IsDateChangeAllowed(this.dtpAsOfdate.SelectedDate);
            if (result)
            {
                // Only a valid, non-null date is remembered, so the stored date seeds the next
                // InitialiseDate.
                if (this.StatementDate != null)
                {
                    DateFiltersStore.StoreToDate(this.StatementDate.Value);
                }
            }

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialises the date picker filter.
        /// </summary>
        private void InitialiseFilterDate()
        {
            this.SelectionMode = DisplayMode.AsOfDate;
            this.DateFilterBlinkyMessage = this.bmDateFilter;

            this.dtpAsOfdate.Loaded += new RoutedEventHandler(this.OnLoaded);

            this.dtpAsOfdate.DateChanged += this.OnDateChanged;
            this.cmbFilterByTransaction.SelectionChanged += this.OnSelectionChanged;

            // Today is the default unless the date restrictions reject it, in which case
            // SetDefaultDate falls back to a month-end date.
            this.SetDefaultDate(DateUtility.TodayForClient());
        }

        /// <summary>
        /// Gets the statement date.
        /// </summary>
        /// <value>
        /// The statement date.
        /// </value>
        public DateTime? StatementDate
        {
            get
            {
                if ((this.SelectionMode == DisplayMode.AsOfDate) || (this.SelectionMode == DisplayMode.EnteredStatementDate))
                {
                    // The typed-date modes read the picker; the list mode reads the selected list
                    // item, and any other case yields null.
                    return this.dtpAsOfdate.SelectedDate.SetTimeForDateToFilter();
                }
                if (this.SelectionMode == DisplayMode.ListOfStatementDate)
                {
                    // get date from list
                    if (this.listDate.SelectedValue is DateTime)
                    {
                        return ((DateTime)this.listDate.SelectedValue).SetTimeForDateToFilter();
                    }
                }

                return null;
            }
        }
        
        /// <summary>
        /// Initializes the filters dynamic settings on text block and date picker.
        /// </summary>
        /// <param name="dynamicText">The dynamic text.</param>
        /// <param name="marginTextBlock">The margin text block.</param>
        /// <param name="marginDatePicker">The margin date picker.</param>
        public void InitDynamicSettingsOnTextBlockAndDatePicker(string dynamicText, short marginTextBlock, short marginDatePicker)
        {
            this.txtDynamicText.Text = dynamicText;
            this.txtDynamicText.Margin = new Thickness(marginTextBlock);
            this.dtpAsOfdate.Margin = new Thickness(marginDatePicker);
        }

        #region Public Events

        /// <summary>
        /// This event is raised when date range changes
        /// </summary>
        public event DateChangedRoutedEventHandler DateChanged
        {
            add
            {
                this.AddHandler(DateChangedRoutedEvent, value);
            }

            remove
            {
                this.RemoveHandler(DateChangedRoutedEvent, value);
            }
        }
        #endregion   

        #region Event Handlers

        /// <summary>
        /// Called when [selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (this.cmbFilterByTransaction.SelectedIndex)
            {
                case 0:
                    this.ChangeMode(DisplayMode.EnteredStatementDate);
                    break;
                default:
                    this.ChangeMode(DisplayMode.ListOfStatementDate);
                    break;
            }
        }

        /// <summary>
        /// Ons the date changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="VALNEVIK.Huxley.RF.Core.Presentation.Controls.DateChangedRoutedEventArgs" /> instance containing the event data.</param>
        private void OnDateChanged(object sender, VALNEVIK.Huxley.RF.Core.Presentation.Controls.DateChangedRoutedEventArgs e)
        {
            this.RaiseDateChangedRoutedEvent(sender, e);
        }

        /// <summary>
        /// This event is raised when a selected date range changes (me)
        /// </summary>
        private void RaiseDateChangedRoutedEvent(object sender, VALNEVIK.Huxley.RF.Core.Presentation.Controls.DateChangedRoutedEventArgs e)
        {
            var newEventArgs = new VALNEVIK.Huxley.RF.Core.Presentation.Controls.DateChangedRoutedEventArgs(ReportAsOfDateReconcileFilter.DateChangedRoutedEvent, sender, e.OldDate, e.Date);
            this.RaiseEvent(newEventArgs);
        }
        #endregion

        #region enums

        /// <summary>
        /// How to select the reconcile filter
        /// </summary>
        public enum DisplayMode
        {
            /// <summary>
            /// Report as of a date
            /// </summary>
            AsOfDate,

            /// <summary>
            /// A date entered
            /// </summary>
            EnteredStatementDate,

            /// <summary>
            /// A list of dates of completed recons
            /// </summary>
            ListOfStatementDate
        }
        #endregion

        /// <summary>
        /// Sets the default date.
        /// </summary>
        /// <param name="date">The date.</param>
        private void SetDefaultDate(DateTime date)
        {
            var defaultDate = date;
            if (!this.IsDateChangeAllowed(date, false, false))
            {
                // Example: if the financial year starts on 1 July, the fallback default is 31 July
                // of that year.
                defaultDate = DateUtility.GetLastDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate);
            }

            this.DefaultDate = defaultDate.SetTimeForDateToFilter();
            this.IsValid = true;
        }

        /// <summary>
        /// Initialises the date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="selectionMode">The selection mode.</param>
        /// <param name="isReportSampling">if set to <c>true</c> [is report sampling].</param>
        public void InitialiseDate(DateTime? date, DisplayMode selectionMode, bool isReportSampling)
        {
            // A stored date from an earlier validated filter overrides the date passed in.
            DateFilterEntry dfe = DateFiltersStore.GetStoredEntry();
            if (dfe != null)
            {
                date = dfe.ToDate;
            }

            if (isReportSampling)
            {
                // In list mode the default date ignores the passed date and uses today, since the
                // picker is hidden there.
                var defaultDate = selectionMode != DisplayMode.ListOfStatementDate ? date : DateUtility.TodayForClient();
                if (!this.IsDateChangeAllowed(defaultDate, false, false))
                {
                    defaultDate = DateUtility.GetLastDayOfThisMonth(DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate).SetTimeForDateToFilter();
                }

                if (defaultDate.HasValue)
                {
                    this.SetDefaultDate(defaultDate.Value);
                }
            }

            this.ChangeMode(selectionMode);
            if (selectionMode == DisplayMode.ListOfStatementDate && date.HasValue)
            {
                // The statement dates store only the date without the time, so select by the date only.
                this.listDate.SelectedValue = date.Value.Date;
            }

            this.IsValid = true;
            // The picker is set even in list mode, so switching back to a typed mode shows the
            // same date.
            this.dtpAsOfdate.ChangeDateWithEventSuppressed(date.SetTimeForDateToFilter());
        }

        /// <summary>
        /// Loads the recorded statement dates.
        /// </summary>
        /// <param name="accountId">Account id of the reconciliation</param>
        public void LoadRecordedStatementDates(int accountId)
        {
            // Items are cleared so loading for another account does not mix statement dates.
            this.listDate.Items.Clear();
            this.listDate.SelectedValuePath = "Date";

            var statementDates = DataModelsService.RFDataViewModelFactory.GetTransactionDate(accountId).ToList();

            foreach (var date in statementDates)
            {
                // Each date is inserted at the front, reversing the source order, so index 0 holds
                // the last date returned.
                this.listDate.Items.Insert(
                    0,
                    new StatementDateItem(date.Date));
            }

            // With no recorded dates nothing is selected and StatementDate returns null in list
            // mode.
            if (statementDates.Any())
            {
                this.listDate.SelectedIndex = 0;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Gets a value indicating whether a single account is selected.
        /// </summary>
        public bool IsSingleAccountSelected { get; private set; }

        /// <summary>
        /// Gets or sets the account filters.
        /// </summary>
        public IEnumerable<int> AccountFilters { get; set; }

        /// <summary>
        /// Occurs when [account option change].
        /// </summary>
        public event EventHandler AccountOptionChange;

        /// <summary>
        /// Initialises the filter accounts.
        /// </summary>
        private void InitialiseFilterAccounts()
        {
            this.acctsSelControl.PreSelectedIds = this.AccountFilters;
            // Exactly one preselected id counts as a single-account selection; null or several do
            // not.
            this.IsSingleAccountSelected = this.acctsSelControl.PreSelectedIds != null && this.acctsSelControl.PreSelectedIds.Count() == 1;
            this.acctsSelControl.EntitySelectionBrowseButtonClicked += new EventHandler(this.acctsSelControl_EntitySelectionBrowseButtonClicked);
            this.acctsSelControl.EntitySelectionChanged += this.acctsSelControl_EntitySelectionChanged;
        }

        /// <summary>
        /// Handles the EntitySelectionChanged event of the acctsSelControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="EntitySelectionChangedEventArgs"/> instance containing the event data.</param>
        private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            this.IsSingleAccountSelected = args.EntitySelection.SelectionType == EntitySelectionType.Single;
            this.AccountFilters = args.EntitySelection.SelectedEntityIds;
            if (this.AccountOptionChange != null)
            {
                this.AccountOptionChange.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Acctses the control_ entity selection browse button clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // The current filter is pushed back before browsing so the picker opens with the live
            // selection.
            this.acctsSelControl.PreSelectedIds = this.AccountFilters;
        }

        /// <summary>
        /// The number filter rows
        /// </summary>
        public int NumberFilterRows
        {
            get
            {
                var rows = this.FilterGrid.RowDefinitions.Count;

                if (this.SelectionMode == DisplayMode.AsOfDate)
                {
                    // In AsOfDate mode the "Selected by" row is collapsed, so it is not counted;
                    // example: three rows give two.
                    return rows - 1;
                }

                return rows;
            }
        }

        #endregion
    }
}
