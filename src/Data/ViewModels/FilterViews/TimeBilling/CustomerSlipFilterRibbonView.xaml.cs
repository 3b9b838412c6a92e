/*
 * Ribbon filter view for the customer slip report. InitialiseFilterItems loads customers, activity
 * type and slip status from the view model's FilterPropertyProvider and fills the subtotal combo.
 * Only after that does it subscribe the change handlers, so loading raises no events. Later
 * changes go either to CustomerSlipFilterProperties (customers, type, status) or to
 * TimeBillingDataViewProperties (subtotal checkbox and choice), each followed by
 * RaiseSortingEvent. HasFilters and OnFiltersReset both use fixed defaults: UnbilledOnly status,
 * All types and no customers.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;

	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

	/// <summary>
	/// Interaction logic for CustomerSlipFilterRibbonView.xaml
	/// </summary>
	public partial class CustomerSlipFilterRibbonView : ReportPrimaryFiltersView, ITimeBillingPrimaryFiltersRibbonView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CustomerSlipFilterRibbonView"/> class.
		/// </summary>
		/// <param name="timeBillingViewModel">The time billing view model.</param>
		public CustomerSlipFilterRibbonView(IReportDataViewModel timeBillingViewModel)
			: base(timeBillingViewModel)
		{
			this.InitializeComponent();
			this.InitialiseFilterItems();
		}

		#region Getters/Setters

		/// <summary>
		/// Gets the customer slip data view model.
		/// </summary>
		/// <value>The customer slip data view model.</value>
		private BaseTimeBillingDataViewModel CustomerSlipSummaryDataViewModel
		{
			// Uses as, so this returns null when DataViewModel is not a
			// BaseTimeBillingDataViewModel.
			get { return this.DataViewModel as BaseTimeBillingDataViewModel; }
		}

		/// <summary>
		/// Gets the filter properties.
		/// </summary>
		/// <value>The filter properties.</value>
		private CustomerSlipFilterProperties FilterProperties
		{
			get { return this.DataViewModel.ReportFilterProperties as CustomerSlipFilterProperties; }
		}

		/// <summary>
		/// Gets the data view properties.
		/// </summary>
		/// <value>The data view properties.</value>
		private TimeBillingDataViewProperties DataViewProperties
		{
			// This is a direct cast, so ReportDataViewProperties must be a
			// TimeBillingDataViewProperties or the subtotal handlers throw InvalidCastException.
			get { return (TimeBillingDataViewProperties)this.DataViewModel.ReportDataViewProperties; }
		}
		#endregion Getters/Setters

		public ActivityType SelectedType
		{
			get { return this.cmbActivityType.SelectedValue; }
		}

		public SlipStatus SelectedSlipStatus
		{
			get { return this.cmbSlipStatus.SelectedValue; }
		}

		#region Private Methods
		/// <summary>
		/// Initialises the filter items.
		/// </summary>
		private void InitialiseFilterItems()
		{
			// Initial values are read from FilterPropertyProvider. The change handlers instead
			// write through the FilterProperties getter, which reads ReportFilterProperties.
			var customerSlipFilterProperties = (CustomerSlipFilterProperties)this.CustomerSlipSummaryDataViewModel.FilterPropertyProvider;

			this.customerSelControl.PreSelectedIds = customerSlipFilterProperties.CustomersFilter;
			this.cmbActivityType.SelectedValue = customerSlipFilterProperties.ActivityType;
			this.cmbSlipStatus.SelectedValue = customerSlipFilterProperties.SlipStatus;

			this.cmbSubtotalBy.SetItems(new List<SubtotalBy>()
				{
					SubtotalBy.Date,
					SubtotalBy.Employee,
					SubtotalBy.Customer
				});

			// Customer is preselected, the same value OnFiltersReset restores.
			this.cmbSubtotalBy.SelectedValue = SubtotalBy.Customer;

			// Handlers are attached after the initial values are set, so the assignments above
			// neither write back nor raise sorting events.
			this.customerSelControl.EntitySelectionBrowseButtonClicked += this.customerSelControl_EntitySelectionBrowseButtonClicked;
			this.customerSelControl.EntitySelectionChanged += this.customerSelControl_EntitySelectionChanged;
			this.cmbActivityType.SelectionChanged += this.cmbActivityType_SelectionChanged;
			this.cmbSlipStatus.SelectionChanged += this.cmbSlipStatus_SelectionChanged;
			this.chkSubtotalby.Checked += this.chkSubtotalby_Changed;
			this.chkSubtotalby.Unchecked += this.chkSubtotalby_Changed;
			this.cmbSubtotalBy.SelectionChanged += this.cmbSubtotalBy_SelectionChanged;
		}

		private void chkSubtotalby_Changed(object sender, RoutedEventArgs e)
		{
			this.HandleSubtotalBySelectionChanged(sender);
		}

		private void cmbSubtotalBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.HandleSubtotalBySelectionChanged(sender);
		}

		/// <summary>
		/// Both the checkbox and the combo route here. The checkbox state and the combo value are
		/// stored as two separate properties, and an indeterminate checkbox is stored as false.
		/// </summary>
		private void HandleSubtotalBySelectionChanged(object sender)
		{
			this.DataViewProperties.IsSubtotalByChecked = this.chkSubtotalby.IsChecked.GetValueOrDefault();
			this.DataViewProperties.SubtotalBy = this.cmbSubtotalBy.SelectedValue;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		private void cmbSlipStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.FilterProperties.SlipStatus = this.cmbSlipStatus.SelectedValue;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		private void cmbActivityType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.FilterProperties.ActivityType = this.cmbActivityType.SelectedValue;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		private void customerSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs e)
		{
			// The selected ids become the customers filter, which HasFilters checks for any
			// entries.
			this.FilterProperties.CustomersFilter = e.EntitySelection.SelectedEntityIds;
			this.DataViewModel.RaiseSortingEvent(sender);
		}

		private void customerSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			// Seeds the control with the stored customer ids before browsing. A sorting event is
			// raised here as well, although no filter value changes.
			this.customerSelControl.PreSelectedIds = this.FilterProperties.CustomersFilter;
			this.DataViewModel.RaiseSortingEvent(sender);
		}
		#endregion Private Methods

		/// <summary>
		/// Called when filters are reset.
		/// </summary>
		public override void OnFiltersReset()
		{
			// The handlers stay attached, so each reset assignment that changes a control writes
			// to the properties and raises a sorting event.
			this.customerSelControl.ResetControl();

			this.chkSubtotalby.IsChecked = false;
			this.cmbSubtotalBy.SelectedValue = SubtotalBy.Customer;
			this.cmbSlipStatus.SelectedValue = SlipStatus.UnbilledOnly;
			this.cmbActivityType.SelectedValue = ActivityType.All;

			// These index assignments run last, so each combo ends on its first item, replacing
			// the values set just above.
			this.cmbActivityType.SelectedIndex = 0;
			this.cmbSlipStatus.SelectedIndex = 0;
		}

		/// <summary>
		/// Gets a value indicating whether this instance has filters.
		/// </summary>
		/// <value><c>true</c> if this instance has filters; otherwise, <c>false</c>.</value>
		public override bool HasFilters
		{
			get
			{
				// Subtotal settings are not counted. For example, status UnbilledOnly, type All
				// and a null or empty customers list give false, while selecting one customer
				// gives true.
				return this.cmbSlipStatus.SelectedValue != SlipStatus.UnbilledOnly ||
					this.cmbActivityType.SelectedValue != ActivityType.All ||
					(this.FilterProperties.CustomersFilter != null && this.FilterProperties.CustomersFilter.Any());
			}
		}
	}
}
