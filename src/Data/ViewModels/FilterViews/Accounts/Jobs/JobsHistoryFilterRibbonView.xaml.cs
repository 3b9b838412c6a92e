/*
 * Ribbon panel with a single job picker for the jobs history report. It stores the picked ids in
 * FilterPropertyProvider.JobNumber and reports the number of grid rows for layout through
 * IReportFilterViewLayoutDetails.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using System;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts.Jobs
{
    /// <summary>
    /// Interaction logic for JobsHistoryFilterRibbonView.xaml
    /// </summary>
    public partial class JobsHistoryFilterRibbonView : ReportPrimaryFiltersView, IReportFilterViewLayoutDetails
    {
        #region Constructors

        public JobsHistoryFilterRibbonView()
            : this(null)
        {
        }

        public JobsHistoryFilterRibbonView(JobsHistoryDataViewModel jobsDataViewModel)
            : base(jobsDataViewModel)
        {
            InitializeComponent();
            InitialiseFilterItems();
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Nothing is preloaded at construction. The picker gets the stored JobNumber ids only when
        /// its browse button is clicked.
        /// </summary>
        private void InitialiseFilterItems()
        {
            jobsSelControl.ResetControl();
            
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
                // Re-seeds the picker before browsing. Without a bound view model, the picker
                // keeps whatever it already holds.
                jobsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.JobNumber;
            }
        }

        void jobsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                // Overwrites the stored job numbers with the new selection.
                DataViewModel.FilterPropertyProvider.JobNumber = args.EntitySelection.SelectedEntityIds;
            }
        }
        #endregion
        #region OnFilteredReset

        public override void OnFiltersReset()
        {
            jobsSelControl.ResetControl();
        }


        /// <summary>
        /// Null when the base view model does not implement IJobsHistoryDataViewModel. Both
        /// handlers then skip their work.
        /// </summary>
        public IJobsHistoryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as IJobsHistoryDataViewModel; }
        }
        #region IReportFilterViewLayoutDetails Implementation

        public int NumberFilterRows
        {
            get
            {
                // This is the count of row definitions in grdMain. A grid declared with two rows
                // reports 2.
                return grdMain.RowDefinitions.Count;
            }
        }

        #endregion

        #endregion
    }
}
