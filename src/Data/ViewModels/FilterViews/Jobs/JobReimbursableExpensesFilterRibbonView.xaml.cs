/*
 * Code-behind for the job reimbursable expenses filter ribbon, which links a jobs selector, a
 * reimburse-status combo and a consolidated checkbox to a JobReimbursableExpensesDataViewModel.
 * Values are copied from the view model into the controls first. Change handlers are then attached
 * that write back to the view model's FilterPropertyProvider or to its own properties. Here the
 * handlers are attached even when there is no view model, and each one checks for null before
 * writing, so a view built with the parameterless constructor accepts input without storing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    public partial class JobReimbursableExpensesFilterRibbonView
    {
        private JobReimbursableExpensesDataViewModel JobReimbursableExpensesDataViewModel
        {
            get { return DataViewModel as JobReimbursableExpensesDataViewModel; }
        }

        public JobReimbursableExpensesFilterRibbonView()
            : this(null)
        {
        }

        public JobReimbursableExpensesFilterRibbonView(JobReimbursableExpensesDataViewModel jobReimbursableExpensesDataViewModel)
            : base(jobReimbursableExpensesDataViewModel)
        {
            InitializeComponent();
            InitialiseFilterItems();

        }

        private void InitialiseFilterItems()
        {
            // Seeding happens only when a view model is present. Otherwise the controls keep their
            // own defaults, and ReimburseComboBox selects Excluded on initialisation.
            if (JobReimbursableExpensesDataViewModel != null)
            {
                jobsSelControl.PreSelectedIds = JobReimbursableExpensesDataViewModel.FilterPropertyProvider.JobsFilters;
                reImbursableSelControl.SelectedValue = JobReimbursableExpensesDataViewModel.FilterPropertyProvider.ReimburseStatusFilter;
                jobsSelControl.SetIsShowInactiveItems(JobReimbursableExpensesDataViewModel.GetReportParameter("SHOWINACTIVEJOBS", true));
                chkConsolidated.IsChecked = JobReimbursableExpensesDataViewModel.IsConsolidated;
            }

            // Subscribing after seeding means the values assigned above, including IsChecked, do
            // not trigger these handlers.
            reImbursableSelControl.SelectionChanged += reImbursableSelControl_SelectionChanged;
            chkConsolidated.Checked += chkConsolidated_Checked;
            chkConsolidated.Unchecked += chkConsolidated_Unchecked;
            jobsSelControl.EntitySelectionChanged += jobsSelControl_EntitySelectionChanged;
            jobsSelControl.EntitySelectionBrowseButtonClicked += jobsSelControl_EntitySelectionBrowseButtonClicked;
        }

        /// <summary>
        /// Re-seeds the selector's preselection with the stored job filters whenever browse is
        /// clicked.
        /// </summary>
        void jobsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (JobReimbursableExpensesDataViewModel != null)
            {
                jobsSelControl.PreSelectedIds = JobReimbursableExpensesDataViewModel.FilterPropertyProvider.JobsFilters;
            }
        }

        void chkConsolidated_Unchecked(object sender, RoutedEventArgs e)
        {
            if (JobReimbursableExpensesDataViewModel != null)
            {
                JobReimbursableExpensesDataViewModel.IsConsolidated = false;
            }
        }

        void chkConsolidated_Checked(object sender, RoutedEventArgs e)
        {
            if (JobReimbursableExpensesDataViewModel != null)
            {
                JobReimbursableExpensesDataViewModel.IsConsolidated = true;
            }
        }

        /// <summary>
        /// The selected job ids go to both the provider's JobsFilters and the view model's
        /// SelectedJobs, keeping the two in step.
        /// </summary>
        void jobsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (JobReimbursableExpensesDataViewModel != null)
            {
                JobReimbursableExpensesDataViewModel.FilterPropertyProvider.JobsFilters = args.EntitySelection.SelectedEntityIds;
                JobReimbursableExpensesDataViewModel.SelectedJobs = args.EntitySelection.SelectedEntityIds;
            }
        }

        void reImbursableSelControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (JobReimbursableExpensesDataViewModel != null)
            {
                // The combo's getter yields Excluded when nothing is selected, so a cleared
                // selection is stored as Excluded.
                JobReimbursableExpensesDataViewModel.FilterPropertyProvider.ReimburseStatusFilter = reImbursableSelControl.SelectedValue;
            }
        }

        /// <summary>
        /// Reset restores Excluded, the same default the combo selects on initialisation, and
        /// clears consolidation. Because the handlers are attached, these assignments can reach the
        /// view model.
        /// </summary>
        public override void OnFiltersReset()
        {
            jobsSelControl.ResetControl();
            reImbursableSelControl.SelectedValue = ReimburseStatus.Excluded;
            chkConsolidated.IsChecked = false;
        }
    }
}
