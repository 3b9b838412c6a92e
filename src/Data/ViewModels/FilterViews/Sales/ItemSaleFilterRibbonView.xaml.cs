/*
 * Keeps the item sales ribbon filters (item selection, sale status, group-by and
 * print-card-totals) in step with the report view model's filter and data-view properties. The
 * constructor decides which currency, print and group-by controls are visible for the kind of view
 * model, copies stored values into the controls, then attaches handlers; the sale status is only
 * set once the view loads. The _notTriggerEvent flag makes the status, group-by and print handlers
 * ignore changes made by code. Status changes are not stored here but announced through
 * SaleStatusChanged, while the other controls write straight into the properties.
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
	/// Ribbon Filters view for item sales - displays used filters w.r.t. item sale data view type
	/// </summary>
	public partial class ItemSaleFilterRibbonView : ReportPrimaryFiltersView, ISalePrimaryFiltersRibbonView
	{
		/// <summary>
		/// While true, the status, group-by and print handlers return at once; it is set around
		/// code that fills controls, so only user changes are acted on.
		/// </summary>
		bool _notTriggerEvent;

		/// <summary>
		/// Reads DataViewModel without a null check, so callers test DataViewModel first, as the
		/// selection handlers do.
		/// </summary>
		public IItemSaleFilterProperties FilterProperties => (DataViewModel.ReportFilterProperties as IItemSaleFilterProperties);

		public IReportDataViewProperties DataViewProperties => DataViewModel?.ReportDataViewProperties;

		public SaleReportStatus SelectedStatus => cmbFilterBySaleStatus.SelectedValue;

		public event EventHandler SaleStatusChanged;

		public ItemSaleFilterRibbonView()
			: this(null)
		{
		}

		public ItemSaleFilterRibbonView(IReportDataViewModel saleViewModel) : base(saleViewModel)
		{
			this.InitializeComponent();

			// only show for multicurrency
			if (saleViewModel is ItemSaleDetailDataViewModel || saleViewModel is ItemSaleSummaryDataViewModel || saleViewModel is GISSaleDataViewModel)
			{
				// Detail, summary and GIS sale view models hide the currency controls whatever the
				// multi-currency setting; any other model follows that setting.
				bdrCurrency.Visibility = System.Windows.Visibility.Collapsed;
				pnlCurrency.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				bdrCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				pnlCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			}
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
			// The status comes from the report's STATUS parameter; WPF can raise Loaded again when
			// the view is re-added to the visual tree, so this reload can repeat.
			cmbFilterBySaleStatus.SelectedValue = this.DataViewModel.GetReportParameter<SaleReportStatus>("STATUS");
			this._notTriggerEvent = false;
		}

		private void InitialiseFilterItems()
		{
			//Note: Ignore [SelctedChanged] event to avoid raising report status event
			chkPrint.Visibility = DataViewProperties is ItemSaleDetailDataViewProperties ? Visibility.Visible : Visibility.Collapsed;
			// Group-by is offered only for the summary view when there are multiple locations, and
			// the print checkbox only for the detail view.
			if (DataViewProperties is ItemSaleSummaryDataViewProperties && RFDataViewModelFactory.IsMultipleLocations)
			{
				txtGroupByFilter.Visibility = cmbGroupByFilter.Visibility = Visibility.Visible;
			}
			else
			{
				txtGroupByFilter.Visibility = cmbGroupByFilter.Visibility = Visibility.Collapsed;
			}
			this._notTriggerEvent = true;
			if (DataViewModel != null && FilterProperties != null)
			{
				this.itemsSelControl.PreSelectedIds = FilterProperties.ItemFilters;
			}

			if (DataViewModel != null && DataViewProperties != null)
			{
				if (DataViewProperties is ItemSaleDetailDataViewProperties)
				{
					chkPrint.IsChecked = (DataViewProperties as ItemSaleDetailDataViewProperties).PrintCardTotals;
				}
				else if (this.DataViewProperties is ItemSaleSummaryDataViewProperties)
				{
					ItemGroupBy groupBy = (DataViewProperties as ItemSaleSummaryDataViewProperties).GroupBy;
					// Item maps to index 0 and every other grouping to index 1, the inverse of the
					// mapping in the group-by handler.
					cmbGroupByFilter.SelectedIndex = groupBy == ItemGroupBy.Item ? 0 : 1;
				}
			}

			this._notTriggerEvent = false;
			// Handlers are attached after the controls are filled, so the initial values never
			// reach them.
			this.itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
			this.itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
			this.cmbFilterBySaleStatus.SelectionChanged += cmbFilterBySaleStatus_SelectionChanged;
			this.cmbGroupByFilter.SelectionChanged += cmbGroupByFilter_SelectionChanged;
			chkPrint.Checked += chkPrint_Changed;
			chkPrint.Unchecked += chkPrint_Changed;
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
				// Only user-driven status changes get here; listeners read the new value through
				// SelectedStatus.
				this.SaleStatusChanged(this, new EventArgs());
			}
		}


		/// <summary>
		/// Handle group by selection change
		/// </summary>
		private void cmbGroupByFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this._notTriggerEvent)
			{
				return;
			}
			// Index 0 means Item and any other index means Location, the same mapping used when
			// the combo is filled.
			ItemGroupBy groupBy = cmbGroupByFilter.SelectedIndex == 0 ? ItemGroupBy.Item : ItemGroupBy.Location;
			// update filter properties
			if (DataViewModel != null && DataViewProperties != null && this.DataViewProperties is ItemSaleSummaryDataViewProperties)
			{
				(DataViewProperties as ItemSaleSummaryDataViewProperties).GroupBy = groupBy;
			}
		}

		/// <summary>
		/// Handle item filter selection change
		/// </summary>
		private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			if (this.DataViewModel == null || FilterProperties == null)
			{
				return;
			}

			FilterProperties.ItemFilters = args.EntitySelection.SelectedEntityIds;
		}


		/// <summary>
		/// Update selected items when selection popup opening
		/// </summary>
		private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			if (this.DataViewModel == null || FilterProperties == null)
			{
				return;
			}

			this.itemsSelControl.PreSelectedIds = FilterProperties.ItemFilters;
		}

		private void chkPrint_Changed(object sender, RoutedEventArgs e)
		{
			if (_notTriggerEvent)
				return;
			if (DataViewModel == null || (DataViewProperties != null && this.DataViewProperties is ItemSaleDetailDataViewProperties))
			{
				// An indeterminate (null) check state counts as printing totals.
				bool print = this.chkPrint.IsChecked.HasValue ? chkPrint.IsChecked.Value : true;
				((this.DataViewProperties as ItemSaleDetailDataViewProperties)).PrintCardTotals = print;
			}
		}

		public override void OnFiltersReset()
		{
			itemsSelControl.ResetControl();
			// This assignment is not suppressed, so if the status was not All the change handler
			// raises SaleStatusChanged.
			cmbFilterBySaleStatus.SelectedValue = SaleReportStatus.All;
			if (DataViewModel == null || DataViewProperties != null)
			{
				if (this.DataViewProperties is ItemSaleDetailDataViewProperties)
					chkPrint.IsChecked = (DataViewProperties as ItemSaleDetailDataViewProperties).PrintCardTotals;
				else if (this.DataViewProperties is ItemSaleSummaryDataViewProperties)
				{
					ItemGroupBy groupBy = (DataViewProperties as ItemSaleSummaryDataViewProperties).GroupBy;
					// A reset restores the stored grouping rather than forcing Item, and the
					// group-by handler then writes that same value back.
					cmbGroupByFilter.SelectedIndex = groupBy == ItemGroupBy.Item ? 0 : 1;
				}
			}
		}

		public override bool HasFilters
		{
			get
			{
				// Filters count as active when any of these differ from their defaults: a status
				// other than All, a summary grouped by Location (index not 0), a detail view with
				// print totals checked, or at least one selected item. For example, status All on
				// a summary view at index 1 returns true at the group-by test.
				if (cmbFilterBySaleStatus.SelectedValue != SaleReportStatus.All)
				{
					return true;
				}
				if (this.DataViewProperties != null)
				{
					if (this.DataViewProperties is ItemSaleSummaryDataViewProperties && cmbGroupByFilter.SelectedIndex != 0)
					{
						return true;
					}
					if (this.DataViewProperties is ItemSaleDetailDataViewProperties)
					{
						if (chkPrint.IsChecked.GetValueOrDefault())
						{
							return true;
						}
					}
				}
				return FilterProperties != null && FilterProperties.ItemFilters != null && FilterProperties.ItemFilters.Count() > 0;
			}
		}
	}
}
