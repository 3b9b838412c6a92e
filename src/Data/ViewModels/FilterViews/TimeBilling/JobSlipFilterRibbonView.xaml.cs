/*
 * Ribbon filter view for the job slip report, binding a jobs picker, activity type and slip status
 * combos, and a subtotal check box with a grouping combo to a JobSlipDetailDataViewModel. A
 * _notTriggerEvent flag is raised while code sets controls itself (during setup and on Loaded), so
 * the subtotal handlers ignore those changes. Subtotal changes reapply the model's sorting and set
 * the SubtotalByGroup flag on JobSlipDataViewProperties, while job selections are written into the
 * model's FilterPropertyProvider without any re-sort. Saved report parameters restore the
 * selections once the view is loaded; OnFiltersReset and HasFilters share the Runsheet and All
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	/// <summary>
	/// Follows is the filter view for a Job Slip report
	/// </summary>
    public partial class JobSlipFilterRibbonView : ReportPrimaryFiltersView
    {

		#region Constructor

		/// <summary>
		/// initializes a new instance of JobSlipFilterRibbonView class.
		/// </summary>
		public JobSlipFilterRibbonView() : this(null) { }
		/// <summary>
		/// initializes a new instance of JobSlipFilterRibbonView class.
		/// </summary>
		public JobSlipFilterRibbonView(JobSlipDetailDataViewModel jobDataViewModel)
			: base(jobDataViewModel)
		{
			this.InitializeComponent();
            this.InitialiseFilterItems();
            // Loaded fires after construction, so the saved report parameters applied there
            // override the defaults set by InitialiseFilterItems.
            this.Loaded += OnFiltersViewLoaded;
        }

        #endregion

        /// <summary>
        /// Hides the base property with a typed view; it is null when the base model is null or of
        /// another type.
        /// </summary>
        public new JobSlipDetailDataViewModel DataViewModel { get { return base.DataViewModel as JobSlipDetailDataViewModel; } }

        /// <summary>
        /// returns the selected activityType
        /// </summary>
        public VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType SelectedType
        {
            get { return this.cmbActivityType.SelectedValue; }
        }

        /// <summary>
        /// Untyped view properties; the subtotal handlers check for JobSlipDataViewProperties
        /// before writing the SubtotalByGroup flag.
        /// </summary>
        public API.Reports.ViewModels.IReportDataViewProperties DataViewProperties
        {
            get { return base.DataViewModel.ReportDataViewProperties; }
        }

        /// <summary>
        /// returns the selected slip status
        /// </summary>
        public VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus SelectedSlipStatus
        {
            get { return this.cmbSlipStatus.SelectedValue; }
        }

        /// <summary>
        /// True while code is setting controls itself; the subtotal handlers return at once while
        /// it is set, so programmatic values neither re-sort nor overwrite SubtotalByGroup.
        /// </summary>
        private bool _notTriggerEvent = false;

		#region Private UI event handlers

		/// <summary>
		/// Initialise the filter
		/// </summary>
		private void InitialiseFilterItems()
		{
            _notTriggerEvent = true;

            if (base.DataViewModel != null && this.DataViewModel.FilterPropertyProvider != null)
            {
                this.jobsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.JobsFilter;
                // Inactive jobs are shown unless the SHOWINACTIVEJOBS parameter says otherwise;
                // true is passed as the fallback value.
                this.jobsSelControl.SetIsShowInactiveItems(this.DataViewModel.GetReportParameter<bool>("SHOWINACTIVEJOBS", true));
            }

            // This view offers job, task and category groupings, with ByCategory as the default.
            this.cmbSubtotalBy.SetItems(new List<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy> {
                global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByJob,
                global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByTask,
                global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByCategory
            });
            this.cmbSubtotalBy.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByCategory;

            // The flag is cleared before the handlers are attached, so from here on user changes
            // to the subtotal controls are acted upon.
            _notTriggerEvent = false;

            this.jobsSelControl.EntitySelectionBrowseButtonClicked += jobsSelControl_EntitySelectionBrowseButtonClicked;
            this.jobsSelControl.EntitySelectionChanged += jobsSelControl_EntitySelectionChanged;
            this.chkSubtotalby.Checked += chkSubtotalby_Changed;
            this.chkSubtotalby.Unchecked += chkSubtotalby_Changed;
            this.cmbSubtotalBy.SelectionChanged += cmbSubtotalBy_SelectionChanged;

            cmbSubtotalBy.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByCategory;
            // Activity type starts at All, the same value HasFilters and OnFiltersReset treat as
            // unfiltered.
            cmbActivityType.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All;
        }

        void chkSubtotalby_Changed(object sender, System.Windows.RoutedEventArgs e)
        {
            // Ignore changes made by code while _notTriggerEvent is set.
            if (_notTriggerEvent) return;

            if (DataViewModel != null)
            {
                DataViewModel.ReapplySorting();
            }

            // Unchecking sets the model's grouping to ByEmployee; a null check state is not equal
            // to false, so it leaves the grouping unchanged.
            if (chkSubtotalby.IsChecked == false)
            {
                DataViewModel.SubtotalByGroup = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByEmployee;
            }

            if (DataViewModel == null || (DataViewProperties != null && DataViewProperties is JobSlipDataViewProperties))
            {
                // An indeterminate check state counts as allowed: null gives true, checked gives
                // true and unchecked gives false.
                bool isSubtotalAllowed = chkSubtotalby.IsChecked.HasValue ? chkSubtotalby.IsChecked.Value : true;
                ((DataViewProperties as JobSlipDataViewProperties)).SubtotalByGroup = isSubtotalAllowed;
            }
        }

        /// <summary>
        /// Matches the check-box handler except that the grouping is not reset; the combo's
        /// selected value is not copied anywhere here, only the allowed flag is refreshed.
        /// </summary>
        void cmbSubtotalBy_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent) return;

            if (DataViewModel != null)
            {
                DataViewModel.ReapplySorting();
            }

            if (DataViewModel == null || (DataViewProperties != null && DataViewProperties is JobSlipDataViewProperties))
            {
                bool isSubtotalAllowed = chkSubtotalby.IsChecked.HasValue ? chkSubtotalby.IsChecked.Value : true;
                (DataViewProperties as JobSlipDataViewProperties).SubtotalByGroup = isSubtotalAllowed;
            }
           
        }

        void jobsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs e)
        {
            // The new ids are only stored in the provider's JobsFilter; unlike the subtotal
            // handlers, no re-sort follows a job selection change.
            if (this.DataViewModel == null || this.DataViewModel.FilterPropertyProvider == null)
            {
                return;
            }

            this.DataViewModel.FilterPropertyProvider.JobsFilter = e.EntitySelection.SelectedEntityIds;
        }

        void jobsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel == null || this.DataViewModel.FilterPropertyProvider == null)
            {
                return;
            }

            // Re-seeds the picker from the stored JobsFilter when browsing starts, so it opens on
            // the selection the report is using.
            this.jobsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.JobsFilter;
        }

        #endregion

     
        private void OnFiltersViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Suppresses the subtotal handlers while saved parameters are restored, so loading
            // neither re-sorts nor changes SubtotalByGroup.
            _notTriggerEvent = true;
            // The current combo value is passed as the ACTIVITYTYPE fallback; SLIPSTATUS is read
            // with none, SUBTOTALBYGROUP falls back to false and SUBTOTALBY to ByEmployee.
            cmbActivityType.SelectedValue = DataViewModel.GetReportParameter<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType>("ACTIVITYTYPE", cmbActivityType.SelectedValue);
            cmbSlipStatus.SelectedValue = DataViewModel.GetReportParameter<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus>("SLIPSTATUS");
            this.chkSubtotalby.IsChecked = DataViewModel.GetReportParameter<bool>("SUBTOTALBYGROUP", false);
            this.cmbSubtotalBy.SelectedValue = DataViewModel.GetReportParameter<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy>("SUBTOTALBY", global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByEmployee);
            _notTriggerEvent = false;
        }

        /// <summary>
        /// Unlike loading, reset does not raise _notTriggerEvent, so unchecking the box or changing
        /// the grouping runs the subtotal handlers and reapplies sorting.
        /// </summary>
        public override void OnFiltersReset()
        {
            this.jobsSelControl.ResetControl();
            this.chkSubtotalby.IsChecked = false;
            this.cmbSubtotalBy.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByCategory;
            this.cmbSlipStatus.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus.Runsheet;
            this.cmbActivityType.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All;
                

            // The index reset runs when there is no typed model or when its DataViewProperties
            // exist; it then replaces the values above with each combo's first item where those
            // differ.
            if (this.DataViewModel == null || this.DataViewModel.DataViewProperties != null)
            {
                // this will fire a SelectionChanged event on the combobox and it requires the UI to be initialized.
                this.cmbActivityType.SelectedIndex = 0;
                this.cmbSlipStatus.SelectedIndex = 0;
            }
        }

        public override bool HasFilters
        {
            get
            {
                // Checks run in order and return at the first difference from the reset values;
                // for example Runsheet, All and a JobsFilter with zero ids give false.
                if (this.cmbSlipStatus.SelectedValue != global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus.Runsheet)
                {
                    return true;
                }

                if (this.cmbActivityType.SelectedValue != global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All)
                {
                    return true;
                }

                return (this.DataViewModel != null && this.DataViewModel.FilterPropertyProvider != null &&
                        this.DataViewModel.FilterPropertyProvider.JobsFilter != null &&
                        this.DataViewModel.FilterPropertyProvider.JobsFilter.Count() > 0);
            }
        }
    }
}
