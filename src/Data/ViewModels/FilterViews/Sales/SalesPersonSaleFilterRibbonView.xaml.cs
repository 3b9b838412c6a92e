/*
 * Keeps the salesperson sales ribbon filters (salesperson selection, sale status and originating
 * versus local currency) in step with the report view model's filter properties. The constructor
 * shows the currency controls only under multi-currency, copies stored values into the controls,
 * then attaches handlers. The sale status is set from the report's STATUS parameter once the view
 * loads. _notTriggerEvent makes the status handler ignore changes made by code, so
 * SaleStatusChanged is raised only for user changes. Salesperson and currency changes are written
 * straight into the filter properties.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
	/// <summary>
	/// Ribbon Filters view for sales by salesperson
	/// </summary>
	public partial class SalesPersonSaleFilterRibbonView : ReportPrimaryFiltersView, ISalePrimaryFiltersRibbonView
	{
		bool _notTriggerEvent;

		/// <summary>
		/// Reads DataViewModel without a null check, so it relies on a view model being present;
		/// the selection handlers test DataViewModel first.
		/// </summary>
		public ISalesPersonSaleFilterProperties FilterProperties => (DataViewModel.ReportFilterProperties as ISalesPersonSaleFilterProperties);

		public event EventHandler SaleStatusChanged;

		public SalesPersonSaleDetailDataViewProperties DataViewProperties => DataViewModel.ReportDataViewProperties as SalesPersonSaleDetailDataViewProperties;

		public SaleReportStatus SelectedStatus => cmbFilterBySaleStatus.SelectedValue;

		public SalesPersonSaleFilterRibbonView()
			: this(null)
		{
		}

		public SalesPersonSaleFilterRibbonView(IReportDataViewModel saleViewModel) : base(saleViewModel)
		{
			this.InitializeComponent();

			// only show for multicurrency
			bdrCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			pnlCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			this.InitialiseFilterItems();
			this.Loaded += OnFiltersViewLoaded;
		}

		/// <summary>
		/// When the view is loaded will set the SelectedSaleStatus
		/// If do this when created, AuthorizationParameterIds will not be populated
		/// </summary>
		private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
		{
			// Note : Ignore Selected changed event when set SelectedValue  for the 1st time
			this._notTriggerEvent = true;
			// Set under the flag, so loading the stored status does not raise SaleStatusChanged.
			cmbFilterBySaleStatus.SelectedValue = this.DataViewModel.GetReportParameter<SaleReportStatus>("STATUS");
			this._notTriggerEvent = false;
		}

		private void InitialiseFilterItems()
		{
			//Note: Ignore [SelctedChanged] event to avoid raising report status event
			this._notTriggerEvent = true;
			if (DataViewModel != null && FilterProperties != null)
			{
				this.cardsSelControl.PreSelectedIds = FilterProperties.SalesPersonFilters;
				rdOriginatingCurrency.IsChecked = FilterProperties.IsUsingOriginalCurrency;
				// The local radio is set to the opposite of the originating one, so the pair
				// starts with one of them checked.
				rdLocalCurrency.IsChecked = !rdOriginatingCurrency.IsChecked;
			}

			this._notTriggerEvent = false;
			this.cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
			this.cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
			this.cmbFilterBySaleStatus.SelectionChanged += cmbFilterBySaleStatus_SelectionChanged;
			// Only Checked is handled; each handler clears the other radio itself and records the
			// choice in IsUsingOriginalCurrency.
			rdLocalCurrency.Checked += rdLocalCurrency_Checked;
			rdOriginatingCurrency.Checked += rdOriginatingCurrency_Checked;
		}

		private void rdOriginatingCurrency_Checked(object sender, RoutedEventArgs e)
		{
			rdLocalCurrency.IsChecked = false;
			FilterProperties.IsUsingOriginalCurrency = true;
		}

		private void rdLocalCurrency_Checked(object sender, RoutedEventArgs e)
		{
			rdOriginatingCurrency.IsChecked = false;
			FilterProperties.IsUsingOriginalCurrency = false;
		}

		/// <summary>
		/// Raise when report status changed
		/// </summary>
		private void cmbFilterBySaleStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this._notTriggerEvent)
			{
				return;
			}

			if (this.SaleStatusChanged != null)
			{
				this.SaleStatusChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Handle card filter selection change
		/// </summary>
		private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			if (this.DataViewModel == null || FilterProperties == null)
			{
				return;
			}

			FilterProperties.SalesPersonFilters = args.EntitySelection.SelectedEntityIds;
		}

		/// <summary>
		/// Update selected sales persons when selection popup opening
		/// </summary>
		private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			if (this.DataViewModel == null || FilterProperties == null)
			{
				return;
			}

			// Reloads the selector from the stored salesperson filters each time the popup opens.
			this.cardsSelControl.PreSelectedIds = FilterProperties.SalesPersonFilters;
		}

		public override void OnFiltersReset()
		{
			cardsSelControl.ResetControl();
			// Not suppressed, so a status that was not All raises SaleStatusChanged here.
			cmbFilterBySaleStatus.SelectedValue = SaleReportStatus.All;
			if (RFDataViewModelFactory.UseMultiCurrency)
			{
				rdLocalCurrency.IsChecked = false;
				// If originating was not already checked, checking it raises its Checked handler,
				// which clears local and stores IsUsingOriginalCurrency as true; without
				// multi-currency the radios are left as they are.
				rdOriginatingCurrency.IsChecked = true;
			}
		}

		public override bool HasFilters
		{
			get
			{
				// The currency choice does not count; only a status other than All or at least one
				// selected salesperson reports active filters.
				return cmbFilterBySaleStatus.SelectedValue != SaleReportStatus.All ||
						(FilterProperties != null && FilterProperties.SalesPersonFilters != null
						&& FilterProperties.SalesPersonFilters.Count() > 0);
			}
		}
	}
}
