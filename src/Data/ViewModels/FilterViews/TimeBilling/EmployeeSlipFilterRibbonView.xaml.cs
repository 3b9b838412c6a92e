/*
 * Ribbon filter view for an employee slip report that keeps its activity type and slip status
 * combos, its subtotal check box and grouping combo, and its employee picker in step with the
 * report model. The constructor builds the UI and then wires the controls to the data view model;
 * with no time-billing model, that wiring is skipped and no handlers are attached. Each handler
 * copies a control's current value into either the filter properties (slip status, activity type,
 * employees) or the view properties (subtotal flag and grouping), then raises the model's sorting
 * event with the control that changed. Saved report parameters restore the combos on load,
 * OnFiltersReset sets them back to Runsheet and All, and HasFilters compares against those same
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	/// <summary>
	/// Follows is the filter view for a Summary report
	/// </summary>
    public partial class EmployeeSlipFilterRibbonView : ReportPrimaryFiltersView, ITimeBillingPrimaryFiltersRibbonView
    {

		#region Constructor

		/// <summary>
		/// initializes a new instance of EmployeeSlipFilterRibbonView class.
		/// </summary>
		public EmployeeSlipFilterRibbonView() : this(null) { }
		/// <summary>
		/// initializes a new instance of EmployeeSlipFilterRibbonView class.
		/// </summary>
		public EmployeeSlipFilterRibbonView(API.Reports.ViewModels.IReportDataViewModel timeBillingViewModel) : base(timeBillingViewModel)
		{
			// InitializeComponent has to run first so the named controls exist before
			// InitialiseFilterItems reads and subscribes to them.
			this.InitializeComponent();
			this.InitialiseFilterItems();
		}

		#endregion
        /// <summary>
        /// Null whenever DataViewModel is null or is not a BaseTimeBillingDataViewModel;
        /// InitialiseFilterItems uses that null to skip all setup.
        /// </summary>
        private BaseTimeBillingDataViewModel EmployeeeSlipSummaryDataViewModel { get { return this.DataViewModel as BaseTimeBillingDataViewModel; } }

        /// <summary>
        /// A hard cast read fresh on each access, so handlers write into whatever filter object the
        /// model exposes at that moment; a different type throws InvalidCastException.
        /// </summary>
        private EmployeeSlipFilterProperties FilterProperties { get { return (EmployeeSlipFilterProperties)this.DataViewModel.ReportFilterProperties; } }
        /// <summary>
        /// returns the employeesuppliers report view properties
        /// </summary>
        public TimeBillingDataViewProperties DataViewProperties { get { return (TimeBillingDataViewProperties)this.DataViewModel.ReportDataViewProperties; } }
        
        /// <summary>
        /// returns the selected activityType
        /// </summary>
        public global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType SelectedType
        {
            get { return this.cmbActivityType.SelectedValue; }
        }

        /// <summary>
        /// returns the selected slip status
        /// </summary>
        public global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus SelectedSlipStatus
        {
            get { return this.cmbSlipStatus.SelectedValue; }
        }

		#region Private UI event handlers

		/// <summary>
		/// Initialise the filter
		/// </summary>
		private void InitialiseFilterItems()
		{
			// Without a time-billing model there is nothing to pre-select or write back to, so no
			// handlers are attached and later control changes do not reach the report.
			if (EmployeeeSlipSummaryDataViewModel == null)
			{
				return;
			}

			// The cast assumes the view model's provider is EmployeeSlipFilterProperties; another
			// provider type throws here.
			var filterProperties = (EmployeeSlipFilterProperties)EmployeeeSlipSummaryDataViewModel.FilterPropertyProvider;
            
            // Seeds the picker with the employees already held in the filter, so a previous
            // selection is shown again.
            this.employeeSelControl.PreSelectedIds = filterProperties.EmployeeSuppliers;

            // Only these three groupings are offered; ByCategory is preselected before any handler
            // is subscribed, so this initial choice neither writes to the view properties nor
            // raises a sort.
            this.cmbSubtotalBy.SetItems(new List<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy> {
                    global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByEmployee,
                    global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByJob,
                    global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByCategory
                });
            this.cmbSubtotalBy.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByCategory;

            this.employeeSelControl.EntitySelectionBrowseButtonClicked += new EventHandler(employeeSelControl_EntitySelectionBrowseButtonClicked);
			this.employeeSelControl.EntitySelectionChanged += new Common.EntitySelectionChangedHandler(employeeSelControl_EntitySelectionChanged);
			this.cmbActivityType.SelectionChanged += cmbActivityType_SelectionChanged;
            this.cmbSlipStatus.SelectionChanged += cmbSlipStatus_SelectionChanged;
            // Checked and Unchecked share one handler because both just re-read the box's current
            // state.
            this.chkSubtotalby.Checked += chkSubtotalby_Changed;
            this.chkSubtotalby.Unchecked += chkSubtotalby_Changed;
            cmbSubtotalBy.SelectionChanged += cmbSubtotalBy_SelectionChanged;
        }

        void chkSubtotalby_Changed(object sender, System.Windows.RoutedEventArgs e)
        {
            HandleSubtotalBySelectionChanged(sender);
        }

        void cmbSubtotalBy_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            HandleSubtotalBySelectionChanged(sender);
        }

        /// <summary>
        /// Writes both subtotal settings together from the current controls, whichever one changed,
        /// so the flag and the grouping in the view properties always match the UI; an
        /// indeterminate (null) check state is stored as false.
        /// </summary>
        private void HandleSubtotalBySelectionChanged(object sender)
        {
            DataViewProperties.IsSubtotalByChecked = chkSubtotalby.IsChecked.GetValueOrDefault();
            DataViewProperties.SubtotalBy = cmbSubtotalBy.SelectedValue;
            DataViewModel.RaiseSortingEvent(sender);
        }

        void cmbSlipStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Slip status and activity type go into the filter properties, while the subtotal
            // settings above go into the view properties.
            FilterProperties.SlipStatus = cmbSlipStatus.SelectedValue;
            DataViewModel.RaiseSortingEvent(sender);
        }

        void cmbActivityType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            FilterProperties.ActivityType = cmbActivityType.SelectedValue;
            DataViewModel.RaiseSortingEvent(sender);
        }

		void employeeSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs e)
		{
            // Stores the picker's chosen ids as the employee filter; HasFilters counts this filter
            // only when the collection is non-null and holds at least one id.
            FilterProperties.EmployeeSuppliers = e.EntitySelection.SelectedEntityIds;
            DataViewModel.RaiseSortingEvent(sender);
		}

        void employeeSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Re-seeds the picker from the stored filter when browsing starts, so it opens on the
            // selection the report is actually using.
            this.employeeSelControl.PreSelectedIds = FilterProperties.EmployeeSuppliers;
            DataViewModel.RaiseSortingEvent(sender);
        }

        #endregion

        private void OnFiltersViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Restores the ACTIVITYTYPE and SLIPSTATUS report parameters; setting SelectedValue
            // fires the attached SelectionChanged handlers, which copy the values into the filter
            // and raise a sort.
            cmbActivityType.SelectedValue = DataViewModel.GetReportParameter<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType>("ACTIVITYTYPE");
            cmbSlipStatus.SelectedValue = DataViewModel.GetReportParameter<global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus>("SLIPSTATUS");
        }

        /// <summary>
        /// When handlers are attached, each value set here runs its handler, so the filter and view
        /// properties follow the reset values and sorting is raised again.
        /// </summary>
        public override void OnFiltersReset()
        {
            this.employeeSelControl.ResetControl();
            this.chkSubtotalby.IsChecked = false;
            this.cmbSubtotalBy.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.ByCategory;
            this.cmbSlipStatus.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus.Runsheet;
            this.cmbActivityType.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All;
            // SelectedIndex 0 is applied after the explicit values, so the first item of each
            // combo wins if it differs from All or Runsheet.
            this.cmbActivityType.SelectedIndex = 0;
            this.cmbSlipStatus.SelectedIndex = 0;
         }

        public override bool HasFilters
        {
            get
            {
                // True when slip status is not Runsheet, activity type is not All, or at least one
                // employee is selected; for example Runsheet, All and an empty employee list give
                // false.
                return cmbSlipStatus.SelectedValue != global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.SlipStatus.Runsheet ||
                        cmbActivityType.SelectedValue != global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All ||
                            (FilterProperties.EmployeeSuppliers != null && FilterProperties.EmployeeSuppliers.Any());

            }
        }
    }
}
