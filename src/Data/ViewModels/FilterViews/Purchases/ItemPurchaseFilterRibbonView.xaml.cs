/*
 * Drives the item purchase report's ribbon filters and keeps the controls in step with the
 * report's filter and view properties. The constructor and InitialiseFilterItems fill the controls
 * from the view model. After that, the change handlers write user edits back: item ids go to
 * FilterProperties, print totals to the detail properties and grouping to the summary properties.
 * The purchase status is not stored here; changes to it are only raised as PurchaseStatusChanged.
 * The _notTriggerEvent flag is raised around every programmatic control update so the handlers
 * stay silent, and HasFilters reports whether any filter differs from its default.
 */
using System;
using System.Windows;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{

	public partial class ItemPurchaseFilterRibbonView : ReportPrimaryFiltersView, IPurchasePrimaryFiltersRibbonView
	{
		/// <summary>
		/// Set while the view changes its own controls, so the selection and check handlers neither
		/// write back nor raise PurchaseStatusChanged.
		/// </summary>
		private bool _notTriggerEvent = false;

		/// <summary>
		/// Reads DataViewModel without a null test, so each caller checks DataViewModel first; the
		/// result is null when the filter properties are not IItemPurchaseFilterProperties.
		/// </summary>
		public IItemPurchaseFilterProperties FilterProperties
		{ get { return DataViewModel.ReportFilterProperties as IItemPurchaseFilterProperties; } }

		/// <summary>
		/// Its runtime type, detail or summary, decides which of the print check box and the
		/// group-by combo are shown and bound.
		/// </summary>
		public IReportDataViewProperties DataViewProperties
		{ get { return DataViewModel == null ? null : DataViewModel.ReportDataViewProperties; } }

		public PurchaseReportStatus SelectedStatus
		{ get { return cmbFilterByPurchaseStatus.SelectedValue; } }

		/// <summary>
		/// Raised only for user changes to the status combo; this view keeps no copy of the status.
		/// </summary>
		public event EventHandler PurchaseStatusChanged;

		#region Constructors

		/// <summary>
		/// With no view model, DataViewProperties is null, so the print check box and the group-by
		/// controls start collapsed and no items are preselected.
		/// </summary>
		public ItemPurchaseFilterRibbonView() : this(null) { }

		public ItemPurchaseFilterRibbonView(IReportDataViewModel saleViewModel) : base(saleViewModel)
		{
			InitializeComponent();

			bdrCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
			pnlCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
			// Handlers are attached inside this call, before Loaded fires, so the status set in
			// the Loaded handler needs the flag to stay silent.
			InitialiseFilterItems();

			Loaded += OnFiltersViewLoaded;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Copies the STATUS report parameter into the combo; without the flag, this would raise
		/// PurchaseStatusChanged as if the user had chosen it.
		/// </summary>
		private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
		{
			this._notTriggerEvent = true;
			this.cmbFilterByPurchaseStatus.SelectedValue = this.DataViewModel.GetReportParameter<PurchaseReportStatus>(
				"STATUS"
			);
			this._notTriggerEvent = false;
		}

        private void InitialiseFilterItems()
        {
            this.chkPrint.Visibility = (this.DataViewProperties is ItemPurchaseDetailDataViewProperties) ?
                Visibility.Visible :
                Visibility.Collapsed;

            // Group-by is offered only for summary reports when multiple locations are in use.
            if ((this.DataViewProperties is ItemPurchaseSummaryDataViewProperties) && RFDataViewModelFactory.IsMultipleLocations)
            {
                this.txtGroupByFilter.Visibility = this.cmbGroupByFilter.Visibility = Visibility.Visible;
            }
            else
            {
                this.txtGroupByFilter.Visibility = this.cmbGroupByFilter.Visibility = Visibility.Collapsed;
            }

            // Guards the preloading below, although the handlers are attached only after it.
            this._notTriggerEvent = true;
            if (this.DataViewModel != null && FilterProperties != null)
            {
                itemsSelControl.PreSelectedIds = FilterProperties.ItemFilters;
            }
            if (this.DataViewModel != null && this.DataViewProperties != null)
            {
                if (this.DataViewProperties is ItemPurchaseDetailDataViewProperties)
                {
                    this.chkPrint.IsChecked = (this.DataViewProperties as ItemPurchaseDetailDataViewProperties).PrintCardTotals;
                }
                else if (this.DataViewProperties is ItemPurchaseSummaryDataViewProperties)
                {
                    ItemGroupBy groupBy = (this.DataViewProperties as ItemPurchaseSummaryDataViewProperties).GroupBy;
                    // Index 0 stands for Item and index 1 for any other grouping, the same mapping
                    // cmbGroupByFilter_SelectionChanged reads back.
                    this.cmbGroupByFilter.SelectedIndex = groupBy == ItemGroupBy.Item ? 0 : 1;
                }
            }
            this._notTriggerEvent = false;

            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
            cmbFilterByPurchaseStatus.SelectionChanged += cmbFilterByPurchaseStatus_SelectionChanged;
            this.cmbGroupByFilter.SelectionChanged += cmbGroupByFilter_SelectionChanged;
            chkPrint.Checked += chkPrint_Changed;
            chkPrint.Unchecked += chkPrint_Changed;
        }

		private void cmbFilterByPurchaseStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (this._notTriggerEvent) { return; }

			if (this.PurchaseStatusChanged != null) this.PurchaseStatusChanged(this, new EventArgs());
		}

		private void cmbGroupByFilter_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (_notTriggerEvent) return;

			// Example: index 1 gives ItemGroupBy.Location, which is written only when the
			// properties are summary properties.
			ItemGroupBy groupBy = this.cmbGroupByFilter.SelectedIndex == 0 ? ItemGroupBy.Item : ItemGroupBy.Location;
			if (this.DataViewModel != null && this.DataViewProperties != null
				&& this.DataViewProperties is ItemPurchaseSummaryDataViewProperties)
			{
				(this.DataViewProperties as ItemPurchaseSummaryDataViewProperties).GroupBy = groupBy;
			}
		}

		private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			if (this.DataViewModel == null || FilterProperties == null) return;
			// Stores the chosen ids so the browse handler and HasFilters see them.
			FilterProperties.ItemFilters = args.EntitySelection.SelectedEntityIds;
		}

		private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			if (this.DataViewModel == null || FilterProperties == null) return;
			// Reloads the stored ids so browsing starts from the current filter.
			this.itemsSelControl.PreSelectedIds = FilterProperties.ItemFilters;
		}

		private void chkPrint_Changed(object sender, RoutedEventArgs e)
		{
			if (_notTriggerEvent) return;
			if (this.DataViewModel == null || (this.DataViewProperties != null && this.DataViewProperties is ItemPurchaseDetailDataViewProperties))
			{
				// An indeterminate (null) check state counts as checked.
				bool printCardTotals = chkPrint.IsChecked.HasValue ? chkPrint.IsChecked.Value : true;
				(this.DataViewProperties as ItemPurchaseDetailDataViewProperties).PrintCardTotals = printCardTotals;
			}
		}


		#endregion

		#region IPrimaryFiltersControl Properties

		public override void OnFiltersReset()
		{
			itemsSelControl.ResetControl();
			// The flag is clear here, so if the status value changes, PurchaseStatusChanged is
			// raised.
			cmbFilterByPurchaseStatus.SelectedValue = PurchaseReportStatus.AllPurchases;

			// Unlike the status and item list, the print and group-by controls are reloaded from
			// the view properties rather than set to fixed values.
			if (this.DataViewModel == null || this.DataViewProperties != null)
			{
				if (this.DataViewProperties is ItemPurchaseDetailDataViewProperties)
				{
					this.chkPrint.IsChecked = (this.DataViewProperties as ItemPurchaseDetailDataViewProperties).PrintCardTotals;
				}
				else if (this.DataViewProperties is ItemPurchaseSummaryDataViewProperties)
				{
					ItemGroupBy groupBy = (this.DataViewProperties as ItemPurchaseSummaryDataViewProperties).GroupBy;
					this.cmbGroupByFilter.SelectedIndex = groupBy == ItemGroupBy.Item ? 0 : 1;
				}
			}
		}

		/// <summary>
		/// Checks in order: status other than AllPurchases, a summary grouped by anything but Item,
		/// a detail report with print totals checked, and then a non-empty item list.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
				if (cmbFilterByPurchaseStatus.SelectedValue != PurchaseReportStatus.AllPurchases)
				{
					return true;
				}

				if (this.DataViewProperties != null)
				{
					if ((this.DataViewProperties is ItemPurchaseSummaryDataViewProperties) && this.cmbGroupByFilter.SelectedIndex != 0)
					{
						return true;
					}
					else if (DataViewProperties is ItemPurchaseDetailDataViewProperties)
					{
						// An indeterminate check state counts as unchecked here.
						if (this.chkPrint.IsChecked.GetValueOrDefault(false))
						{
							return true;
						}
					}

				}

				return FilterProperties != null
							 && FilterProperties.ItemFilters != null
							 && FilterProperties.ItemFilters.Count() > 0;
			}
		}

		#endregion
	}
}
