/*
 * Code-behind for a job-list filter ribbon that links a customer card selector, a job selector, an
 * include-zero-balance box and an exclude-complete box to the FilterPropertyProvider of a
 * JobListDataViewModel. Unlike the other ribbons, it keeps the view model in its own property
 * instead of casting DataViewModel. The constructor sets a product-dependent visibility, builds
 * the controls and, when a view model is given, loads them from the provider and attaches handlers
 * that write changes back. The exclude-complete box works inversely: a ticked box stores
 * ExcludeCompletedJob as false.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    /// <summary>
    /// Interaction logic for JobFilterRibbonView.xaml
    /// </summary>
    public partial class JobFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Properties

        /// <summary>
        /// Set once in the constructor and null for the parameterless constructor. OnFiltersReset
        /// dereferences it without a check.
        /// </summary>
        private JobListDataViewModel JobListDataViewModel { get; set; }

        #endregion Properties

        #region Constructors

        public JobFilterRibbonView()
            : this(null)
        {
            // Runs only for the parameterless constructor, after the chained constructor has built
            // the controls.
            ResetFilters();
        }

        /// <summary>
        /// Initializes a new instance of JobFilterRibbonView
        /// </summary>
        public JobFilterRibbonView(JobListDataViewModel jobListDataViewModel)
            : base(jobListDataViewModel)
        {
            // Collapsed for the ARBasics product code and visible for all others. It is set before
            // InitializeComponent, so it already holds its value when the XAML loads.
            AccountRightBasicsNoVisibility = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.ARBasics
                ? Visibility.Collapsed
                : Visibility.Visible;

            InitializeComponent();

            JobListDataViewModel = jobListDataViewModel;
            
            if (JobListDataViewModel != null)
                InitialiseFilterItems();
        }

        #endregion Constructors

        #region Event Handling

        ///<summary>
        /// Handles the OnFiltersReset event of the filter control.
        ///</summary>
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();            
            jobsSelControl.ResetControl();

            // After clearing, both selectors are reseeded from the provider's stored ids, so the
            // reset does not drop the saved customer and job choices.
            cardsSelControl.PreSelectedIds = JobListDataViewModel.FilterPropertyProvider.CustomerFilters;
            jobsSelControl.PreSelectedIds = JobListDataViewModel.FilterPropertyProvider.JobsFilters;

            chkIncludeZeroBal.IsChecked = false;
            chkExcludeComplete.IsChecked = false;

            // The provider is written directly because setting a box that is already unchecked to
            // false raises no event. This ends with IncludeZeroBalance false and
            // ExcludeCompletedJob true.
            JobListDataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.Value;
            JobListDataViewModel.FilterPropertyProvider.ExcludeCompletedJob = (chkExcludeComplete.IsChecked.Value == false);
        }
        #endregion Event Handling

        #region Public Methods

        /// <summary>
        /// Initialises the filter items.
        /// </summary>
        private void InitialiseFilterItems()
        {
            cardsSelControl.PreSelectedIds = JobListDataViewModel.FilterPropertyProvider.CustomerFilters;
            jobsSelControl.PreSelectedIds = JobListDataViewModel.FilterPropertyProvider.JobsFilters;

            // SHOWINACTIVEJOBS is read with true as the second argument.
            jobsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVEJOBS", true));

            chkIncludeZeroBal.IsChecked = JobListDataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            // Inverse mapping: ExcludeCompletedJob true leaves the box unticked, and false ticks
            // it.
            chkExcludeComplete.IsChecked = !JobListDataViewModel.FilterPropertyProvider.ExcludeCompletedJob;

            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;

            jobsSelControl.EntitySelectionBrowseButtonClicked += jobsSelControl_EntitySelectionBrowseButtonClicked;
            jobsSelControl.EntitySelectionChanged += jobsSelControl_EntitySelectionChanged;

            // Each box uses one handler for both Checked and Unchecked, since the handler reads
            // the box's current state.
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;

            chkExcludeComplete.Checked += chkExcludeComplete_Checked;
            chkExcludeComplete.Unchecked += chkExcludeComplete_Checked;
        }

        /// <summary>
        /// Filter on Job controller complete flag
        /// </summary>       
        private void chkExcludeComplete_Checked(object sender, RoutedEventArgs e)
        {
            // A ticked box stores false, and an unticked box stores true. Value assumes the box is
            // never in the null state.
            JobListDataViewModel.FilterPropertyProvider.ExcludeCompletedJob = (chkExcludeComplete.IsChecked.Value == false);
        }

        /// <summary>
        /// Jobs the selection changed.
        /// </summary>
        /// <param name="sender">Initiating object</param>
        /// <param name="args">EntitySelectionChanged event arguements</param>
        private void jobsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            JobListDataViewModel.FilterPropertyProvider.JobsFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Chks the include zero bal_ changed.
        /// </summary>
        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            JobListDataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.Value;
        }

        /// <summary>
        /// Jobs the selection browse button clicked.
        /// </summary>
        private void jobsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Reseeds from the provider before browsing, so the dialog shows the ids saved by the
            // change handler.
            this.jobsSelControl.PreSelectedIds = JobListDataViewModel.FilterPropertyProvider.JobsFilters;
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            this.cardsSelControl.PreSelectedIds = JobListDataViewModel.FilterPropertyProvider.CustomerFilters;
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Customer card ids are stored under CustomerFilters, which is also the source for the
            // card selector's preselection.
            JobListDataViewModel.FilterPropertyProvider.CustomerFilters = args.EntitySelection.SelectedEntityIds;
        }

        #endregion
    }
}
