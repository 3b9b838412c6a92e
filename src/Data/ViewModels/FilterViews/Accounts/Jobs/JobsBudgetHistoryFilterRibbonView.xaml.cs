/*
 * Ribbon panel with a single job picker for the jobs budget history report. It keeps the picked
 * job ids in the view model's FilterPropertyProvider.JobFilter. Every access to the view model is
 * null-checked, so the parameterless constructor gives a picker with no bound view model.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts.Jobs
{
    /// <summary>
    /// Interaction logic for JobsBudgetHistoryFilterRibbonView.xaml
    /// </summary>
    public partial class JobsBudgetHistoryFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Constructors

        public JobsBudgetHistoryFilterRibbonView()
            : this(null)
        {
        }

        public JobsBudgetHistoryFilterRibbonView(JobsBudgetHistoryDataViewModel jobsDataViewModel)
            : base(jobsDataViewModel)
        {
            // Handlers are attached even when no view model was passed. They then do nothing.
            this.InitializeComponent();
            this.InitialiseFilterItems();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Inactive jobs show unless "SHOWINACTIVEJOBS" says otherwise.
        /// </summary>
        private void InitialiseFilterItems()
        {
            // The picker is cleared first and then seeded with the stored JobFilter ids.
            jobsSelControl.ResetControl();
            if (DataViewModel != null)
            {
                jobsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.JobFilter;
                jobsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVEJOBS", true));
            }
            // Events
            jobsSelControl.EntitySelectionBrowseButtonClicked += jobsSelControl_EntitySelectionBrowseButtonClicked;
            jobsSelControl.EntitySelectionChanged += jobsSelControl_EntitySelectionChanged;
        }

        #endregion

        #region Event Handlers

        void jobsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                // Reloads the stored ids before the browse dialog opens, so it shows the current
                // selection.
                jobsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.JobFilter;
            }
        }

        void jobsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                // Replaces the stored job ids with the full new selection.
                DataViewModel.FilterPropertyProvider.JobFilter = args.EntitySelection.SelectedEntityIds;
            }
        }

        #endregion

        #region OnFilteredReset

        public override void OnFiltersReset()
        {
            jobsSelControl.ResetControl();
        }

        /// <summary>
        /// Hides the base property with an interface cast. It is null when the base view model does
        /// not implement IJobsBudgetHistoryDataViewModel.
        /// </summary>
        public IJobsBudgetHistoryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as IJobsBudgetHistoryDataViewModel; }
        }

        #endregion
    }
}
