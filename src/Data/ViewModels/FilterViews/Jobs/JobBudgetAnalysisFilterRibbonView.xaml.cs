/*
 * Code-behind for a budget-analysis filter ribbon that links a job selector, a level combo box and
 * a consolidated check box to the FilterPropertyProvider of a JobBudgetAnalysisDataViewModel. The
 * constructor builds the XAML controls, loads the provider's stored values into them and then
 * subscribes handlers. From then on, each handler writes the control's new value back to the
 * provider, so the provider holds the filter state. OnFiltersReset clears the job selector and
 * sets the level and consolidated controls to a fixed value or the provider's value.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    /// <summary>
    /// Interaction logic for JobBudgetAnalysisFilterRibbonView.xaml
    /// </summary>
    public partial class JobBudgetAnalysisFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Fields

        /// <summary>
        /// Casts the base DataViewModel on every read. It yields null when the view was built with
        /// the parameterless constructor or with another view model type. The handlers and
        /// OnFiltersReset dereference it without a check.
        /// </summary>
        private JobBudgetAnalysisDataViewModel JobBudgetAnalysisDataViewModel => DataViewModel as JobBudgetAnalysisDataViewModel;
       
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of JobBudgetAnalysisFilterRibbonView
        /// </summary>
        public JobBudgetAnalysisFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of JobBudgetAnalysisFilterRibbonView
        /// </summary>
        public JobBudgetAnalysisFilterRibbonView(JobBudgetAnalysisDataViewModel jobBudgetAnalysisDataViewModel)
            : base(jobBudgetAnalysisDataViewModel)
        {
            // Must run first, because it creates jobsSelControl, cmbFilterByLevel and
            // chkConsolidated, which InitialiseFilterItems uses.
            InitializeComponent();

            InitialiseFilterItems();
        }

        #endregion Constructors

        #region Event Handling

        /// <summary>
        /// Handles the ResetFilters event of the filter control
        /// </summary>
        public override void OnFiltersReset()
        {
            jobsSelControl.ResetControl();

            // Reset selects the level by value, while initialisation selects it by index.
            cmbFilterByLevel.SelectedValue = 4;
            // The consolidated box is reloaded from the provider rather than cleared, so a reset
            // keeps the current IsConsolidated setting.
            chkConsolidated.IsChecked = JobBudgetAnalysisDataViewModel.FilterPropertyProvider.IsConsolidated;
        }

        #endregion Event Handling

        #region Public Methods

        /// <summary>
        /// Initialises the filter items.
        /// </summary>
        private void InitialiseFilterItems()
        {
            // Null when no matching view model was supplied; the controls then keep their XAML
            // defaults, although the handlers below are still attached.
            if (JobBudgetAnalysisDataViewModel != null)
            {
                jobsSelControl.PreSelectedIds = JobBudgetAnalysisDataViewModel.FilterPropertyProvider.JobsFilters;
                // LevelFilter is 1-based and the combo index is 0-based, so a LevelFilter of 3
                // selects index 2.
                cmbFilterByLevel.SelectedIndex = JobBudgetAnalysisDataViewModel.FilterPropertyProvider.LevelFilter - 1;
                chkConsolidated.IsChecked = JobBudgetAnalysisDataViewModel.FilterPropertyProvider.IsConsolidated;
                // Reads the SHOWINACTIVEJOBS report parameter, passing true as the second
                // argument.
                jobsSelControl.SetIsShowInactiveItems(JobBudgetAnalysisDataViewModel.GetReportParameter("SHOWINACTIVEJOBS", true));
            }

            // Handlers are attached only after the initial values are set, so loading the controls
            // does not write the same values back to the provider.
            jobsSelControl.EntitySelectionBrowseButtonClicked += jobsSelControl_EntitySelectionBrowseButtonClicked;
            jobsSelControl.EntitySelectionChanged += jobsSelControl_EntitySelectionChanged;

            chkConsolidated.Checked += chkConsolidated_Checked;
            chkConsolidated.Unchecked += chkConsolidated_Unchecked;

            cmbFilterByLevel.SelectionChanged += cmbFilterByLevel_SelectionChanged;
        }

        /// <summary>
        /// Checked and Unchecked have separate handlers that each store a fixed value, so the
        /// provider always matches the box's last state.
        /// </summary>
        private void chkConsolidated_Unchecked(object sender, RoutedEventArgs e)
        {
            JobBudgetAnalysisDataViewModel.FilterPropertyProvider.IsConsolidated = false;
        }

        private void chkConsolidated_Checked(object sender, RoutedEventArgs e)
        {
            JobBudgetAnalysisDataViewModel.FilterPropertyProvider.IsConsolidated = true;
        }

        private void cmbFilterByLevel_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

            // A selection with no value is ignored, leaving LevelFilter at its last level.
            if (cmbFilterByLevel.SelectedValue.HasValue)
            {
                JobBudgetAnalysisDataViewModel.FilterPropertyProvider.LevelFilter = cmbFilterByLevel.SelectedValue.Value;
            }
        }

        /// <summary>
        /// Jobs the selection browse button clicked.
        /// </summary>
        private void jobsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Reseeds the selector from the provider just before browsing, so the selection last
            // saved by the change handler is shown.
            this.jobsSelControl.PreSelectedIds = JobBudgetAnalysisDataViewModel.FilterPropertyProvider.JobsFilters;
        }

        /// <summary>
        /// Jobs the selection changed.
        /// </summary>
        private void jobsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            JobBudgetAnalysisDataViewModel.FilterPropertyProvider.JobsFilters = args.EntitySelection.SelectedEntityIds;
        }

        #endregion
    }
}
