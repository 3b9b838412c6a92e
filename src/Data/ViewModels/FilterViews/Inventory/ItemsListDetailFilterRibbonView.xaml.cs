/*
 * Binds the primary filter ribbon of the item list detail report to its data view model. The price
 * and include combos, the zero-quantity check box, the group-by radios and two entity selectors
 * are filled from the model's FilterPropertyProvider and view properties, and each user change is
 * written straight back. The constructor fills the combos first. InitialiseFilterItems then copies
 * the current values into the controls and subscribes the change handlers only afterwards, so
 * loading the values does not echo them back. The _notTriggerEvent flag covers the same window
 * during OnFiltersReset. When the model is absent or of another type, nothing is loaded or
 * subscribed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    // No auto generation for report view file

    /// <summary>
    /// Interaction logic for ItemsListDetailFilterRibbonView.xaml
    /// </summary>
    public partial class ItemsListDetailFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Set while the code itself assigns control values. The combo, check box and radio
        /// handlers return early while it is true, so programmatic updates are not taken as user
        /// edits.
        /// </summary>
        private bool _notTriggerEvent;

        /// <summary>
        /// Passes a null model, which leaves the view without loaded values or subscribed handlers.
        /// </summary>
        public ItemsListDetailFilterRibbonView()
            : this(null)
        {
        }

        public ItemsListDetailFilterRibbonView(IReportDataViewModel itemsListDetailDataViewModel)
            : base(itemsListDetailDataViewModel)
        {
            InitializeComponent();

            // The group-by choices appear only when RFDataViewModelFactory.IsMultipleLocations is
            // true and are collapsed otherwise. InitialiseFilterItems still sets the radios either
            // way.
            bdrGroupBy.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;
            pnlGroupBy.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;

            // The combos hold the values themselves, which the selection code below looks up: the
            // include choices the filter applies and the price bases the report shows.
            foreach (IncludeItems includeItems in new[] { IncludeItems.All, IncludeItems.PurchasedAssets, IncludeItems.SoldAssets, IncludeItems.InventoriedAssets })
                cmbIncludeItems.Items.Add(includeItems);
            foreach (SellPriceType sellPriceType in new[] { SellPriceType.AsRecorded, SellPriceType.TaxInclusive, SellPriceType.TaxExclusive })
                cmbSellPriceType.Items.Add(sellPriceType);
            foreach (BuyPriceType buyPriceType in new[] { BuyPriceType.TaxInclusive, BuyPriceType.TaxExclusive })
                cmbLastBuyPrice.Items.Add(buyPriceType);

            // DataViewModel is the typed cast below, so a model of another type is treated like
            // null and initialisation is skipped.
            if (DataViewModel != null)
                InitialiseFilterItems();
        }

        /// <summary>
        /// Hides the base property with a typed view of the same model. It yields null when the
        /// base model is not an ItemsListDetailDataViewModel.
        /// </summary>
        public new ItemsListDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as ItemsListDetailDataViewModel; }
        }

        private void InitialiseFilterItems()
        {
            // Raised for the whole load. The handlers are subscribed only after it is lowered, so
            // assigning SelectedItem and IsChecked here cannot write back to the provider.
            _notTriggerEvent = true;

            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;

            // Each selection is found by matching the provider's current value against the combo's
            // own items rather than by index, so the order in which the constructor added them
            // does not matter.
            cmbSellPriceType.SelectedItem = cmbSellPriceType.GetItems<SellPriceType>().FirstOrDefault(item => item == DataViewModel.FilterPropertyProvider.SellingPriceType);

            chkIncludeZeroQuantity.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroQuantities;

            cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.SupplierFilters;

            cmbIncludeItems.SelectedItem = cmbIncludeItems.GetItems<IncludeItems>().FirstOrDefault(item => item == DataViewModel.FilterPropertyProvider.IncludeItems);

            cmbLastBuyPrice.SelectedItem = cmbLastBuyPrice.GetItems<BuyPriceType>().FirstOrDefault(item => item == DataViewModel.FilterPropertyProvider.BuyingPriceType);
            

            // Group-by is held on the view properties, not on the filter provider. Item checks the
            // item radio and every other value selects location. Both radios are set explicitly
            // because their handlers are inert while the flag is raised.
            if(itemsListDetailDataViewProperties != null)
                switch (itemsListDetailDataViewProperties.GroupBy)
                {
                    case ItemGroupBy.Item:
                        rdGroupByItem.IsChecked = true;
                        rdGroupByLocation.IsChecked = false;
                        break;

                    default:
                        rdGroupByItem.IsChecked = false;
                        rdGroupByLocation.IsChecked = true;
                        break;
                }

            _notTriggerEvent = false;

            // Subscribing only after the values are loaded keeps the initial assignments from
            // firing these handlers. Checked and Unchecked share one handler so that either state
            // reaches the provider.
            cmbSellPriceType.SelectionChanged += cmbSellPriceType_SelectionChanged;
            cmbLastBuyPrice.SelectionChanged += cmbLastBuyPrice_SelectionChanged;
            cmbIncludeItems.SelectionChanged += cmbIncludeItems_SelectionChanged;
            chkIncludeZeroQuantity.Checked += chkIncludeZeroQuantity_Changed;
            chkIncludeZeroQuantity.Unchecked += chkIncludeZeroQuantity_Changed;
            rdGroupByItem.Checked += rdGroupByItem_Checked;
            rdGroupByLocation.Checked += rdGroupByLocation_Checked;

            // A browse click reseeds a selector with the provider's stored ids, and a selection
            // change stores the new ids, keeping each selector and the provider in step.
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
            cardsSelControl.EntitySelectionBrowseButtonClicked += cardsSelControl_EntitySelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += cardsSelControl_EntitySelectionChanged;
        }

        /// <summary>
        /// Reassigns the ribbon's controls with the flag raised, so the handlers do not pass these
        /// values on. Group-by is reloaded from the current view properties rather than set to a
        /// fixed value.
        /// </summary>
        public override void OnFiltersReset()
        {
            _notTriggerEvent = true;

            cmbSellPriceType.SelectedItem = cmbSellPriceType.GetItems<SellPriceType>().FirstOrDefault(item => item == SellPriceType.AsRecorded);

            cmbLastBuyPrice.SelectedItem = cmbLastBuyPrice.GetItems<BuyPriceType>().FirstOrDefault(item => item == BuyPriceType.TaxInclusive);

            chkIncludeZeroQuantity.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroQuantities;
            
            cmbIncludeItems.SelectedItem = cmbIncludeItems.GetItems<IncludeItems>().FirstOrDefault(item => item == IncludeItems.Standard);

            if (itemsListDetailDataViewProperties != null)
                switch (itemsListDetailDataViewProperties.GroupBy)
                {
                    case ItemGroupBy.Item:
                        rdGroupByItem.IsChecked = true;
                        rdGroupByLocation.IsChecked = false;
                        break;

                    default:
                        rdGroupByItem.IsChecked = false;
                        rdGroupByLocation.IsChecked = true;
                        break;
                }

            _notTriggerEvent = false;

            // The entity selectors are reset after the flag is lowered. Their handlers never
            // consult the flag, so its state does not affect them.
            itemsSelControl.ResetControl();
            cardsSelControl.ResetControl();
        }

        /// <summary>
        /// Re-evaluated on every access. It is null when there is no model or when
        /// BaseDataViewProperties is of another type, and the group-by code checks for that.
        /// </summary>
        private ItemsListDetailDataViewProperties itemsListDetailDataViewProperties
        {
            get
            {
                if (DataViewModel != null)
                    return DataViewModel.BaseDataViewProperties as ItemsListDetailDataViewProperties;

                return null;
            }
        }

        private void cmbSellPriceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty AddedItems means the selection was cleared rather than changed, so the
            // provider keeps its previous price type. The same guard is used by the other combos.
            if (_notTriggerEvent || e.AddedItems.Count == 0)
                return;

            DataViewModel.FilterPropertyProvider.SellingPriceType = cmbSellPriceType.GetSelectedItem<SellPriceType>();
        }

        private void cmbLastBuyPrice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent || e.AddedItems.Count == 0)
                return;

            DataViewModel.FilterPropertyProvider.BuyingPriceType = cmbLastBuyPrice.GetSelectedItem<BuyPriceType>();
        }

        private void chkIncludeZeroQuantity_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
                return;

            // IsChecked is a nullable bool, and an indeterminate (null) state is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroQuantities = chkIncludeZeroQuantity.IsChecked.HasValue ? chkIncludeZeroQuantity.IsChecked.Value : false;
        }



        /// <summary>
        /// The selector's ids are assigned to the provider's items filter in place of the previous
        /// ones.
        /// </summary>
        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
                DataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Seeds the selector with the stored ids when browsing starts, so it opens on the filter
        /// already applied rather than on the control's own state.
        /// </summary>
        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
        }

        private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
                DataViewModel.FilterPropertyProvider.SupplierFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
                cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.SupplierFilters;
        }

        private void cmbIncludeItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent || e.AddedItems.Count == 0)
                return;

            DataViewModel.FilterPropertyProvider.IncludeItems = cmbIncludeItems.GetSelectedItem<IncludeItems>();
        }

        private void rdGroupByItem_Checked(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
                return;

            // The other radio is cleared by hand. Group-by is written only when view properties
            // exist.
            rdGroupByLocation.IsChecked = false;

            if (itemsListDetailDataViewProperties != null)
                itemsListDetailDataViewProperties.GroupBy = ItemGroupBy.Item;
        }

        private void rdGroupByLocation_Checked(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
                return;

            rdGroupByItem.IsChecked = false;

            if (itemsListDetailDataViewProperties != null)
                itemsListDetailDataViewProperties.GroupBy = ItemGroupBy.Location;
        }
    }
}
