using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    /// <summary>
    /// View class to represent JobActivityDetailFilterRibbonView.xaml UI.
    /// </summary>
    public partial class JobActivityDetailFilterRibbonView
    {
        #region Constructors and Variables

        // To prevent recursive event handling for controls
        bool _notTrigger = false;

        /// <summary>
        /// Null if the base holds a view model of another type or none; filter setup is skipped
        /// then, and every other use below dereferences it without a check.
        /// </summary>
        private JobActivityDetailDataViewModel JobActivityDataViewModel
        {
            get { return DataViewModel as JobActivityDetailDataViewModel; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobActivityDetailFilterRibbonView"/> class.
        /// </summary>
        public JobActivityDetailFilterRibbonView() : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobActivityDetailFilterRibbonView" /> class.
        /// </summary>
        /// <param name="JobActivityDetailDataViewModel">The Job Activity Detail data data view model.</param>
        public JobActivityDetailFilterRibbonView(IReportDataViewModel JobActivityDetailDataViewModel) : base(JobActivityDetailDataViewModel)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it uses the named controls.
            if (JobActivityDataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialises the filter items.
        /// </summary>
        private void InitialiseFilterItems()
        {
            // Setting the controls
            acctsSelControl.PreSelectedIds = JobActivityDataViewModel.FilterPropertyProvider.AccountFilters;
            jobsSelControl.PreSelectedIds = JobActivityDataViewModel.FilterPropertyProvider.JobsFilters;
            // Inactive jobs are shown unless the SHOWINACTIVEJOBS report parameter says otherwise;
            // the default is true.
            jobsSelControl.SetIsShowInactiveItems(JobActivityDataViewModel.GetReportParameter("SHOWINACTIVEJOBS", true));
            chkIncludeBSAccounts.IsChecked = JobActivityDataViewModel.FilterPropertyProvider.IncludeBalanceSheetAccounts;
            cmbFilterByTransaction.SelectedPeriod13Option = this.JobActivityDataViewModel.FilterPropertyProvider.DisplayTransaction;
            ((Selector)cmbFilterSourceJournal).SelectedValue = this.JobActivityDataViewModel.FilterPropertyProvider.SourceJournal;

            // Handlers are attached only after the controls are seeded, so seeding does not write
            // the same values back into the filters.
            acctsSelControl.EntitySelectionBrowseButtonClicked += OnAccountSelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged += OnAccountSelectionChanged;
            jobsSelControl.EntitySelectionBrowseButtonClicked += OnJobSelectionBrowseButtonClicked;
            jobsSelControl.EntitySelectionChanged += OnJobSelectionChanged;
            cmbFilterSourceJournal.SelectionChanged += OnSourceJournalChanged;
            cmbFilterByTransaction.SelectionChanged += OnTransactionChanged;
            chkIncludeBSAccounts.Checked += OnIncludeBalanceSheetChecked;
            chkIncludeBSAccounts.Unchecked += OnIncludeBalanceSheetChecked;
        }

        /// <summary>
        /// Called when all the filters are resetted.
        /// </summary>
        public override void OnFiltersReset()
        {
            // Suppresses the source-journal handler while controls are reloaded; only that handler
            // checks the flag, so the other handlers still write back.
            this._notTrigger = true;

            // Resetting the selection controls clears the visible picks.
            jobsSelControl.ResetControl();
            acctsSelControl.ResetControl();
            ((Selector)cmbFilterSourceJournal).SelectedValue = this.JobActivityDataViewModel.FilterPropertyProvider.SourceJournal;
            cmbFilterByTransaction.SelectedPeriod13Option = this.JobActivityDataViewModel.FilterPropertyProvider.DisplayTransaction;
            chkIncludeBSAccounts.IsChecked = JobActivityDataViewModel.FilterPropertyProvider.IncludeBalanceSheetAccounts;
            
            this._notTrigger = false;
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Called when job is selection changed. In this event handler, it picks the id list which is selected in the filter control and
        /// stores them in the filters obeject (Job Filters) and will be used when running the report
        /// </summary>
        /// <param name="sender">The Object which sends the Event</param>
        /// <param name="args">The event argument <see cref="EntitySelectionChangedEventArgs"/></param>
        private void OnJobSelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Stored as given, including null or empty, with no All or empty handling as in the
            // payroll panels.
            JobActivityDataViewModel.FilterPropertyProvider.JobsFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Called when [job selection browse button clicked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnJobSelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Re-seeds the picker from the stored filter before the browse dialog opens.
            jobsSelControl.PreSelectedIds = JobActivityDataViewModel.FilterPropertyProvider.JobsFilters;
        }

        /// <summary>
        /// Called when [include balance sheet checked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void OnIncludeBalanceSheetChecked(object sender, RoutedEventArgs e)
        {
            // An indeterminate check state is stored as false.
            JobActivityDataViewModel.FilterPropertyProvider.IncludeBalanceSheetAccounts = chkIncludeBSAccounts.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Called when [account selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="EntitySelectionChangedEventArgs" /> instance containing the event data.</param>
        private void OnAccountSelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            JobActivityDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }
        
        /// <summary>
        /// Called when [account selection browse button clicked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnAccountSelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            acctsSelControl.PreSelectedIds = JobActivityDataViewModel.FilterPropertyProvider.AccountFilters;
        }

        /// <summary>
        /// Called when [source journal changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void OnSourceJournalChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips writing back while OnFiltersReset is reloading the combo box.
            if(this._notTrigger)
            {
                return;
            }

            // Unboxing throws if the combo box has no selected value.
            JobActivityDataViewModel.FilterPropertyProvider.SourceJournal = (SourceJournalTypes)((Selector)cmbFilterSourceJournal).SelectedValue;
        }

        /// <summary>).
        /// Called when [transaction changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void OnTransactionChanged(object sender, SelectionChangedEventArgs e)
        {
            JobActivityDataViewModel.FilterPropertyProvider.DisplayTransaction = cmbFilterByTransaction.SelectedPeriod13Option;
        }

        #endregion
    }
}
