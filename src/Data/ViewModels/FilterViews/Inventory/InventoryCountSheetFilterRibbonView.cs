/*
 * Ribbon filter panel for the inventory count sheet. It syncs the view model's
 * FilterPropertyProvider and view properties with the controls in both directions: item and
 * location selection controls, three include checkboxes and a pair of group-by radios.
 * Initialisation copies provider values into the controls with _notTriggerEvent set, clears the
 * flag, and only then attaches the change handlers that write user edits back. The group-by and
 * location controls are visible only when RFDataViewModelFactory.IsMultipleLocations is true.
 * OnFiltersReset reapplies the provider and GroupBy values under the same flag and reloads both
 * selection controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for InventoryCountSheetFilterRibbonView.xaml
    /// </summary>
    public partial class InventoryCountSheetFilterRibbonView
    {
        /// <summary>
        /// Set while code is writing the checkboxes and radios. Their handlers return at once while
        /// it is true, so programmatic updates do not echo back into the provider.
        /// </summary>
        private bool _notTriggerEvent;

        /// <summary>
        /// Null when no view model was passed or when the base view model is not an
        /// InventoryCountSheetDataViewModel.
        /// </summary>
        public new InventoryCountSheetDataViewModel DataViewModel
        {
            get { return base.DataViewModel as InventoryCountSheetDataViewModel; }
        }

        /// <summary>
        /// Passes a null view model, so the constructor below skips InitialiseFilterItems and no
        /// change handlers are attached.
        /// </summary>
        public InventoryCountSheetFilterRibbonView()
            : this(null)
        {

        }

        public InventoryCountSheetFilterRibbonView(InventoryCountSheetDataViewModel inventoryCountSheetDataViewModel)
            : base(inventoryCountSheetDataViewModel)
        {
            this.InitializeComponent();
            
            // Multiple Locations visible or not
            bdrGroupBy.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;
            pnlGroupBy.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;
            bdrLocation.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;
            pnlLocation.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;

            // InitialiseFilterItems reads the view model without null checks, so it runs only when
            // one is present. Without a view model the controls keep their XAML defaults and are
            // not wired.
            if (this.DataViewModel != null)
            {
                this.InitialiseFilterItems();
            }
        }

        private void InitialiseFilterItems()
        {
            this._notTriggerEvent = true;

            // Preselect Item filterItems
            this.itemsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.ItemsFilters;

            // Setting IsChecked raises Checked or Unchecked, but none of those handlers is
            // subscribed yet at this point.
            this.chkIncludeZeroQuantity.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeZeroQuantities;

            this.chkIncludeInactiveItems.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeInactiveItems;

            this.chkIncludeInactiveLocations.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeInactiveLocations;

            if (this.DataViewModel != null && this.DataViewModel.BaseDataViewProperties != null
                && this.DataViewModel.BaseDataViewProperties is InventoryCountSheetDataViewProperties)
            {
                // Any GroupBy other than Item checks the location radio.
                if ((this.DataViewModel.BaseDataViewProperties as InventoryCountSheetDataViewProperties).GroupBy == ItemGroupBy.Item)
                {
                    this.rdGroupByItem.IsChecked = true;
                    this.rdGroupByLocation.IsChecked = false;
                }
                else
                {
                    this.rdGroupByItem.IsChecked = false;
                    this.rdGroupByLocation.IsChecked = true;
                }
            }

            this._notTriggerEvent = false;

            // Checked and Unchecked share one handler per box, so a change in either direction is
            // written back.
            chkIncludeZeroQuantity.Checked += chkIncludeZeroQuantity_Changed;
            chkIncludeZeroQuantity.Unchecked += chkIncludeZeroQuantity_Changed;

            chkIncludeInactiveItems.Checked += chkIncludeInactiveItems_Changed;
            chkIncludeInactiveItems.Unchecked += chkIncludeInactiveItems_Changed;

            chkIncludeInactiveLocations.Checked += chkIncludeInactiveLocations_Changed;
            chkIncludeInactiveLocations.Unchecked += chkIncludeInactiveLocations_Changed;

            // Only Checked is handled for the radios, and each handler unchecks the other radio
            // itself.
            rdGroupByItem.Checked += rdGroupByItem_Checked;
            rdGroupByLocation.Checked += rdGroupByLocation_Checked;

            //Item selection
            this.itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            this.itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;

            //Location Selection
            this.locationsSelControl.EntitySelectionBrowseButtonClicked += locationsSelControl_EntitySelectionBrowseButtonClicked;
            this.locationsSelControl.EntitySelectionChanged += locationsSelControl_EntitySelectionChanged;

        }

        /// <summary>
        /// The checkboxes and group-by radios are set again from the provider and view properties.
        /// </summary>
        public override void OnFiltersReset()
        {
            // Required here because the checkbox and radio handlers are already attached, and each
            // assignment below would otherwise be written straight back.
            this._notTriggerEvent = true;

            this.chkIncludeZeroQuantity.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeZeroQuantities;
            this.chkIncludeInactiveItems.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeInactiveItems;
            this.chkIncludeInactiveLocations.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeInactiveLocations;

            if (this.DataViewModel != null && this.DataViewModel.BaseDataViewProperties != null)
            {
                if (this.DataViewModel.BaseDataViewProperties is InventoryCountSheetDataViewProperties)
                {
                    if ((this.DataViewModel.BaseDataViewProperties as InventoryCountSheetDataViewProperties).GroupBy == ItemGroupBy.Item)
                    {
                        this.rdGroupByItem.IsChecked = true;
                        this.rdGroupByLocation.IsChecked = false;
                    }
                    else
                    {
                        this.rdGroupByItem.IsChecked = false;
                        this.rdGroupByLocation.IsChecked = true;
                    }
                }
            }

            this._notTriggerEvent = false;

            // The selection controls are cleared and then given the provider's current item and
            // location ids. After a reset they show whatever the provider holds rather than an
            // empty selection.
            this.itemsSelControl.ResetControl();
            this.locationsSelControl.ResetControl();
            this.itemsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.ItemsFilters;
            this.locationsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.LocationsFilters;

        }

        /// <summary>
        /// IsChecked is nullable, and an indeterminate null state is stored as false: null gives
        /// false, true gives true, false gives false.
        /// </summary>
        private void chkIncludeZeroQuantity_Changed(object sender, RoutedEventArgs e)
        {
            if (this._notTriggerEvent == true)
                return;

            this.DataViewModel.FilterPropertyProvider.IncludeZeroQuantities = chkIncludeZeroQuantity.IsChecked.HasValue ? chkIncludeZeroQuantity.IsChecked.Value : false;
        }

        /// <summary>
        /// Stores the ids chosen in the item control as the provider's item filter.
        /// </summary>
        private void itemsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel != null)
                this.DataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Reloads the preselection from the provider before browsing, so the picker opens on the
        /// current item filter.
        /// </summary>
        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel != null)
                this.itemsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.ItemsFilters;
        }

        /// <summary>
        /// Location counterpart of the item selection handler, writing LocationsFilters.
        /// </summary>
        private void locationsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (this.DataViewModel != null)
                this.DataViewModel.FilterPropertyProvider.LocationsFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void locationsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataViewModel != null)
                this.locationsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.LocationsFilters;
        }

        /// <summary>
        /// Same pattern as chkIncludeZeroQuantity_Changed, for IncludeInactiveItems.
        /// </summary>
        private void chkIncludeInactiveItems_Changed(object sender, RoutedEventArgs e)
        {
            if (this._notTriggerEvent == true)
                return;

            this.DataViewModel.FilterPropertyProvider.IncludeInactiveItems = chkIncludeInactiveItems.IsChecked.HasValue ? chkIncludeInactiveItems.IsChecked.Value : false;
        }

        /// <summary>
        /// Same pattern again, for IncludeInactiveLocations.
        /// </summary>
        private void chkIncludeInactiveLocations_Changed(object sender, RoutedEventArgs e)
        {
            if (this._notTriggerEvent == true)
                return;

            this.DataViewModel.FilterPropertyProvider.IncludeInactiveLocations = chkIncludeInactiveLocations.IsChecked.HasValue ? chkIncludeInactiveLocations.IsChecked.Value : false;
        }

        private void rdGroupByItem_Checked(object sender, RoutedEventArgs e)
        {
            if (this._notTriggerEvent == true)
                return;

            // Clears the other radio so only one stays checked. That raises Unchecked, not
            // Checked, so rdGroupByLocation_Checked is not re-entered. The new choice is stored
            // only when BaseDataViewProperties is the count sheet properties type.
            this.rdGroupByLocation.IsChecked = false;

            if (this.DataViewModel != null && this.DataViewModel.BaseDataViewProperties != null
                && this.DataViewModel.BaseDataViewProperties is InventoryCountSheetDataViewProperties)
            {
                (this.DataViewModel.BaseDataViewProperties as InventoryCountSheetDataViewProperties).GroupBy = ItemGroupBy.Item;
            }
        }

        /// <summary>
        /// Mirror of rdGroupByItem_Checked, storing Location instead of Item.
        /// </summary>
        private void rdGroupByLocation_Checked(object sender, RoutedEventArgs e)
        {
            if (this._notTriggerEvent == true)
                return;

            this.rdGroupByItem.IsChecked = false;

            if (this.DataViewModel != null && this.DataViewModel.BaseDataViewProperties != null
                && this.DataViewModel.BaseDataViewProperties is InventoryCountSheetDataViewProperties)
            {
                (this.DataViewModel.BaseDataViewProperties as InventoryCountSheetDataViewProperties).GroupBy = ItemGroupBy.Location;
            }
        }
    }
}
