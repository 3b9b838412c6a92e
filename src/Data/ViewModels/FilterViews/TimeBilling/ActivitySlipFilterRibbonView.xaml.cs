/*
 * Ribbon filter view for the activity slip report. It loads the stored filter and subtotal
 * settings into its controls. After that, each control change is copied into the view model and
 * followed by a call to RaiseSortingEvent. The constructor runs InitialiseFilterItems before
 * SetDefaultValues, so the activity type and slip status defaults are the values loaded into the
 * combos. HasFilters and OnFiltersReset both work against those defaults.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;

	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

	/// <summary>
	/// Interaction logic for ActivitySlipFilterRibbonView.xaml
	/// </summary>
	public partial class ActivitySlipFilterRibbonView : ReportPrimaryFiltersView, ITimeBillingPrimaryFiltersRibbonView
	{
		#region Private Fields


		/// <summary>
		/// OnFiltersReset restores these values, and HasFilters compares the type and status combos
		/// against them.
		/// </summary>
		private SubtotalBy _defaultSubtotalBy;
		private ActivityType _defaultActivityType;
		private SlipStatus _defaultSlipStatus;

		#endregion Private Fields

		#region Constructor

		/// <summary>
		/// Passes a null view model. If DataViewModel is then null, InitialiseFilterItems returns
		/// early and no change handlers are attached.
		/// </summary>
		public ActivitySlipFilterRibbonView()
			: this(null) { }

		public ActivitySlipFilterRibbonView(IReportDataViewModel timeBillingViewModel)
			: base(timeBillingViewModel)
		{
			this.InitializeComponent();
			this.InitialiseFilterItems();
			this.SetDefaultValues();
		}
		#endregion Constructor

		#region ITimeBillingPrimaryFiltersRibbonView Members

		public IActivitySlipFilterProperties FilterProperties
		{
			get { return this.DataViewModel.ReportFilterProperties as IActivitySlipFilterProperties; }
		}

		public IReportDataViewProperties DataViewProperties
		{
			get { return this.DataViewModel.ReportDataViewProperties; }
		}

		#endregion

		public ActivityType SelectedType
		{
			get { return this.cmbActivityType.SelectedValue; }
		}

		public SlipStatus SelectedSlipStatus
		{
			get { return this.cmbSlipStatus.SelectedValue; }
		}

		public SubtotalBy SelectedSubtotalBy
		{
			get
			{
				// A cleared or indeterminate checkbox gives NoSubtotal whatever the combo shows.
				// For example, unchecked with Employee selected yields NoSubtotal, and checked
				// yields Employee.
				return this.chkSubtotalby.IsChecked.GetValueOrDefault() == false
					? SubtotalBy.NoSubtotal
					: this.cmbSubtotalBy.SelectedValue;
			}
		}

		private ActivitySlipDetailDataViewModel ActivitySlipDataViewModel
		{
			get
			{
				// This is a direct cast, so DataViewModel must be an
				// ActivitySlipDetailDataViewModel or it throws InvalidCastException.
				return (ActivitySlipDetailDataViewModel)this.DataViewModel;
			}
		}

		private void InitialiseFilterItems()
		{
			if (this.DataViewModel == null)
			{
				return;
			}

			if (this.FilterProperties != null)
			{
				this.activitySelControl.PreSelectedIds = this.FilterProperties.ActivitiesFilter;
			}

			this.cmbSubtotalBy.SetItems(new List<SubtotalBy>()
				{
					SubtotalBy.Activity,
					SubtotalBy.Employee,
					SubtotalBy.Date
				});

			// Values come from report parameters, with false and Activity passed as the defaults.
			// They are set before the handlers below are attached, so loading does not fire
			// OnSubtotalByChanged.
			this.chkSubtotalby.IsChecked = this.DataViewModel.GetReportParameter<bool>("SUBTOTALBYGROUP", false);
			this.cmbSubtotalBy.SelectedValue = this.DataViewModel.GetReportParameter<SubtotalBy>("SUBTOTALBY", SubtotalBy.Activity);

			this.lblPrimaryFilter.Text = "Activities:";

			this.activitySelControl.EntitySelectionBrowseButtonClicked += this.OnActivityEntitySelectionBrowseButtonClicked;
			this.activitySelControl.EntitySelectionChanged += this.OnActivityEntitySelectionChanged;
			this.employeeSelControl.EntitySelectionBrowseButtonClicked += this.OnEmployeeEntitySelectionBrowseButtonClicked;
			this.employeeSelControl.EntitySelectionChanged += this.OnEmployeeEntitySelectionChanged;

			this.chkSubtotalby.Checked += this.OnSubtotalByChanged;
			this.chkSubtotalby.Unchecked += this.OnSubtotalByChanged;
			this.cmbSubtotalBy.SelectionChanged += this.OnSubtotalByChanged;

			// Type and status are loaded before their SelectionChanged handlers are subscribed, so
			// loading neither writes back nor raises a sorting event.
			this.cmbActivityType.SelectedValue = this.FilterProperties.ActivityType;
			this.cmbSlipStatus.SelectedValue = this.FilterProperties.SlipStatus;
			this.cmbActivityType.SelectionChanged += this.OnActivityTypeSelectionChanged;
			this.cmbSlipStatus.SelectionChanged += this.OnSlipStatusSelectionChanged;
		}

		/// <summary>
		/// Checkbox toggles and combo changes share this handler. It stores the single combined
		/// SelectedSubtotalBy value, not the two control states.
		/// </summary>
		private void OnSubtotalByChanged(object sender, RoutedEventArgs e)
		{
			this.ActivitySlipDataViewModel.SubtotalByGroup = this.SelectedSubtotalBy;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		private void OnSlipStatusSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.FilterProperties.SlipStatus = this.cmbSlipStatus.SelectedValue;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		private void OnActivityTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.FilterProperties.ActivityType = this.cmbActivityType.SelectedValue;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		/// <summary>
		/// The ids go into the filter properties, so the next browse starts from them.
		/// </summary>
		private void OnActivityEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs e)
		{
			this.FilterProperties.ActivitiesFilter = e.EntitySelection.SelectedEntityIds;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		/// <summary>
		/// Seeds the control with the stored activity ids before browsing.
		/// </summary>
		private void OnActivityEntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			this.activitySelControl.PreSelectedIds = this.FilterProperties.ActivitiesFilter;
		}

		private void OnEmployeeEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs e)
		{
			this.FilterProperties.EmployeesFilter = e.EntitySelection.SelectedEntityIds;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		private void OnEmployeeEntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			this.employeeSelControl.PreSelectedIds = this.FilterProperties.EmployeesFilter;
		}

		private void SetDefaultValues()
		{
			// The subtotal default is fixed at Activity, while type and status are read back from
			// the combos as loaded.
			this._defaultSubtotalBy = SubtotalBy.Activity;
			this._defaultActivityType = this.SelectedType;
			this._defaultSlipStatus = this.SelectedSlipStatus;
		}
		/// <summary>
		/// The handlers stay subscribed. Each assignment that changes a control's state raises its
		/// event, so the view model follows the reset.
		/// </summary>
		public override void OnFiltersReset()
		{
			this.chkSubtotalby.IsChecked = false;
			this.cmbSubtotalBy.SelectedValue = this._defaultSubtotalBy;
			this.employeeSelControl.ResetControl();
			this.activitySelControl.ResetControl();
			this.cmbActivityType.SelectedValue = this._defaultActivityType;
			this.cmbSlipStatus.SelectedValue = this._defaultSlipStatus;
		}

		public override bool HasFilters
		{
			get
			{
				// Subtotal settings are not counted. For example, if the user picks a status other
				// than the captured one, this returns true even when the filter properties report
				// no filters.
				return (this.FilterProperties != null && this.FilterProperties.HasFilters) 
					|| this.cmbActivityType.SelectedValue != this._defaultActivityType 
					|| this.cmbSlipStatus.SelectedValue != this._defaultSlipStatus;
			}
		}
	}
}
