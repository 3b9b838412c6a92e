/*
 * Ribbon filter view for time-billing reports other than the activity list report, offering an
 * activity picker and an activity type combo. Construction pre-selects the activities already
 * stored in the model's filter and, when view properties exist, attaches the picker handlers and
 * sets the type to All. Picker changes write the chosen ids into the
 * IActivitiesListFilterProperties; nothing in this view raises a sort. On Loaded the ACTIVITYTYPE
 * report parameter restores the type, and OnFiltersReset and HasFilters treat All with no chosen
 * activities as unfiltered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{

	/// <summary>
	/// Timebilling activities list filter for reports other than Activity List report
	/// </summary>
    public partial class OtherTimeBillingReportsActivitiesListFilterRibbonView : ReportPrimaryFiltersView, ITimeBillingPrimaryFiltersRibbonView
    {
		#region Constructor

		/// <summary>
		/// initializes a new instance of OtherTimeBillingReportsActivitiesListFilterRibbonView class.
		/// </summary>
		public OtherTimeBillingReportsActivitiesListFilterRibbonView() : this(null) { }

		/// <summary>
		/// initializes a new instance of OtherTimeBillingReportsActivitiesListFilterRibbonView class.
		/// </summary>
        public OtherTimeBillingReportsActivitiesListFilterRibbonView(API.Reports.ViewModels.IReportDataViewModel _activitiesDataModel)
            : base(_activitiesDataModel)
        {
			// InitializeComponent has to run first so the picker and combo exist before
			// InitialiseFilterItems uses them.
			this.InitializeComponent();
			this.InitialiseFilterItems();
            this.Loaded += OnFiltersViewLoaded;
        }

		#endregion

        /// <summary>
        /// Typed view of the base model; null when there is no model or it is of another type.
        /// </summary>
        public new OtherTimeBillingReportsActivitiesListDataViewModel DataViewModel { get { return base.DataViewModel as OtherTimeBillingReportsActivitiesListDataViewModel; } }

        /// <summary>
        /// returns the report filter properties
        /// </summary>
        public IActivitiesListFilterProperties FilterProperties { get { return base.DataViewModel.ReportFilterProperties as IActivitiesListFilterProperties; } }

        /// <summary>
        /// Read through base.DataViewModel, so it is available even when the model is not of the
        /// typed kind above.
        /// </summary>
        public API.Reports.ViewModels.IReportDataViewProperties DataViewProperties { get { return base.DataViewModel.ReportDataViewProperties; } }
        
        /// <summary>
        /// returns the selected activityType
        /// </summary>
        public VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType SelectedType
        {
            get { return this.cmbActivityType.SelectedValue; }
        }

		#region Private UI event handlers

		/// <summary>
		/// Initialise the filter
		/// </summary>
		private void InitialiseFilterItems()
		{
            // Seeds the picker from the stored activities so an earlier selection is shown again.
            if (base.DataViewModel != null && this.FilterProperties != null)
            {
                this.activitiesSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.ActivitiesFilter;
            }

            // Handlers are attached only when view properties exist; otherwise picker changes
            // never reach the filter and the type combo keeps whatever value it has.
            if (base.DataViewModel != null && this.DataViewProperties != null)
            {
                this.activitiesSelControl.EntitySelectionBrowseButtonClicked += new EventHandler(activitySelControl_EntitySelectionBrowseButtonClicked);
                this.activitiesSelControl.EntitySelectionChanged += new Common.EntitySelectionChangedHandler(activitySelControl_EntitySelectionChanged);
                this.cmbActivityType.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All;
            }
		}

		void activitySelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs e)
		{
            // Drops the selection when there is no typed model or filter to write into.
            if (this.DataViewModel == null || this.FilterProperties == null) return;

            this.FilterProperties.ActivitiesFilter = e.EntitySelection.SelectedEntityIds;
		}

        void activitySelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // With no stored activities the picker keeps its current pre-selection instead of
            // being cleared.
            if (this.DataViewModel == null || this.FilterProperties == null || this.FilterProperties.ActivitiesFilter == null)
                return;

            this.activitiesSelControl.PreSelectedIds = this.FilterProperties.ActivitiesFilter;
        }

        #endregion

        private void OnFiltersViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // ACTIVITYTYPE is read without a fallback value, unlike the job slip view.
            cmbActivityType.SelectedValue = DataViewModel.GetReportParameter<VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType>("ACTIVITYTYPE");
        }

        public override void OnFiltersReset()
        {
            this.activitiesSelControl.ResetControl();
            this.cmbActivityType.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All;
                

            // The index reset runs with no typed model or with view properties present; it then
            // replaces All with the combo's first item if those differ.
            if (this.DataViewModel == null || this.DataViewProperties != null)
            {
                // this will fire a SelectionChanged event on the combobox and it requires the UI to be initialized.
                this.cmbActivityType.SelectedIndex = 0;
            }
        }

        public override bool HasFilters
        {
            get
            {
                if (this.cmbActivityType.SelectedValue != global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ActivityType.All)
                {
                    return true;
                }

                // For example, type All with a null or empty ActivitiesFilter gives false; any
                // other type or at least one activity id gives true.
                return (this.FilterProperties != null && this.FilterProperties.ActivitiesFilter != null && this.FilterProperties.ActivitiesFilter.Count() > 0);
            }
        }
    }
}
