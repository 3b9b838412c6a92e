/*
 * Keeps the items list summary report's ribbon filters and its data view model in step. The
 * constructor copies the model's filter provider values and group-by setting into the controls,
 * then wires handlers that write each user change back. While the code itself sets controls,
 * during initialisation and reset, _notTriggerEvent makes the value handlers return early so the
 * values just read are not written straight back. Without a model, no handlers are wired and the
 * view never writes filters.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Filters;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Report items List summary Filter View for Filters ribbon
    /// </summary>
    public partial class ItemsListSummaryFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Member variables

        /// <summary>
        /// True only while the code is setting controls itself; the sell price, zero quantity,
        /// include items and group-by handlers return early while it is set.
        /// </summary>
        private bool _notTriggerEvent;
        #endregion

        #region Properties
        /// <summary>
        /// Null when no model was passed or the model is of another type, which is why most
        /// handlers test it before use.
        /// </summary>
        private ItemsListSummaryDataViewModel ItemListDataViewModel
        {
            get { return DataViewModel as ItemsListSummaryDataViewModel; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the class <see cref="ItemsListSummaryFilterRibbonView"/>
        /// </summary>
        public ItemsListSummaryFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class <see cref="ItemsListSummaryFilterRibbonView"/>
        /// </summary>
        /// <param name="itemsListSummaryDataViewModel">ItemsListSummaryDataViewModel instance</param>
        public ItemsListSummaryFilterRibbonView(ItemsListSummaryDataViewModel itemsListSummaryDataViewModel)
            : base(itemsListSummaryDataViewModel)
        {
            // Set to Visible here; OnInitialized collapses it again when the product is
            // AccountRightBasics.
            AccountRightBasicsNoVisibility = Visibility.Visible;
            InitializeComponent();
            // All three group-by radio buttons share one visibility: shown only when a model
            // exists and reports multiple locations.
            Visibility isMultiLocationVisible = ItemListDataViewModel != null && ItemListDataViewModel.HasMultipleLocations
                ? Visibility.Visible
                : Visibility.Collapsed;
            rdGroupByText.Visibility = isMultiLocationVisible;
            rdGroupByItem.Visibility = isMultiLocationVisible;
            rdGroupByLocation.Visibility = isMultiLocationVisible;
            if (ItemListDataViewModel != null)
            {
                // Requires a non-null ItemListDataViewModel, since it reads the model without
                // checking it.
                InitialiseFilterItems();
            }
        }

        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;

            itemsSelControl.PreSelectedIds = ItemListDataViewModel.FilterPropertyProvider.ItemsFilters;
            
            // The enum is cast straight to an index, so the combo's item order must match
            // SellPriceType's numeric values.
            cmbSellPriceType.SelectedIndex = (int)ItemListDataViewModel.FilterPropertyProvider.SellingPriceType;
            chkIncludeZeroQuantity.IsChecked = ItemListDataViewModel.FilterPropertyProvider.IncludeZeroQuantities;

            cardsSelControl.PreSelectedIds = ItemListDataViewModel.FilterPropertyProvider.SupplierFilters;

            // Same index-to-enum rule as the sell price combo, here for IncludeItems.
            cmbIncludeItems.SelectedIndex = (int)ItemListDataViewModel.FilterPropertyProvider.IncludeItems;

            if (DataViewModel != null && ItemListDataViewModel.BaseDataViewProperties != null 
                && ItemListDataViewModel.BaseDataViewProperties is ItemsListSummaryDataViewProperties)
            {
                // Any GroupBy other than Item selects the Location radio button.
                if (ItemListDataViewModel.DataViewProperties.GroupBy==ItemGroupBy.Item)
                {
                    rdGroupByItem.IsChecked = true;
                    rdGroupByLocation.IsChecked = false;
                }
                else
                {
                    rdGroupByItem.IsChecked = false;
                    rdGroupByLocation.IsChecked = true;
                }
            }

            // Cleared before the handlers are attached, so later user edits reach the model.
            _notTriggerEvent = false;

            cmbSellPriceType.SelectionChanged += OnSellPriceTypeChanged;
            chkIncludeZeroQuantity.Checked += OnIncludeZeroQuantityChanged;
            chkIncludeZeroQuantity.Unchecked += OnIncludeZeroQuantityChanged;
            cmbIncludeItems.SelectionChanged += OnIncludeItemsChanged;
            rdGroupByItem.Checked += OnGroupByItemChecked;
            rdGroupByLocation.Checked += OnGroupByLocationChecked;
            
            // Entity selection handlers do not test _notTriggerEvent; they write whenever a model
            // exists.
            itemsSelControl.EntitySelectionBrowseButtonClicked += OnItemBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += OnItemChanged;
            cardsSelControl.EntitySelectionBrowseButtonClicked += OnSupplierBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += OnSupplierChanged;
        }

        /// <summary>
        /// Invoked when the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event is raised.
        /// </summary>
        /// <param name="e"><see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Runs after the constructor has set Visible, so this collapse decides the final
            // visibility for AccountRightBasics.
            if (RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.AccountRightBasics)
            {
                this.AccountRightBasicsNoVisibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Module to trigger when Reset Filters menu button is clicked 
        /// </summary>
        public override void OnFiltersReset()
        {
            // Suppresses write-back while the controls are reset, so these resets change the
            // controls, not the provider values.
            _notTriggerEvent = true;

            //print options
            cmbSellPriceType.SelectedIndex = 0;

            // The checkbox is restored from the provider's current value rather than from a fixed
            // default.
            chkIncludeZeroQuantity.IsChecked = ItemListDataViewModel.FilterPropertyProvider.IncludeZeroQuantities;

            cmbIncludeItems.SelectedIndex = 0;

            if (DataViewModel != null && ItemListDataViewModel.BaseDataViewProperties != null 
                && ItemListDataViewModel.BaseDataViewProperties is ItemsListSummaryDataViewProperties)
            {
                if (ItemListDataViewModel.DataViewProperties.GroupBy == ItemGroupBy.Item)
                {
                    rdGroupByItem.IsChecked = true;
                    rdGroupByLocation.IsChecked = false;
                }
                else
                {
                    rdGroupByItem.IsChecked = false;
                    rdGroupByLocation.IsChecked = true;
                }
            }

            // Cleared before the entity controls are reset; if ResetControl raises
            // EntitySelectionChanged, OnItemChanged and OnSupplierChanged still write the new
            // selection to the provider.
            _notTriggerEvent = false;
            itemsSelControl.ResetControl();
            cardsSelControl.ResetControl();
        }
        #endregion

        #region Private Methods
        private void OnSellPriceTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent || ItemListDataViewModel == null)
            {
                return;
            }

            SellPriceType sellingPriceType;
            // Maps the selected index to the enum; any other index, such as -1 when nothing is
            // selected, falls back to Both.
            switch ((SellPriceType)cmbSellPriceType.SelectedIndex)
            {
                case SellPriceType.Both:
                    sellingPriceType = SellPriceType.Both;
                    break;

                case SellPriceType.SellPrice1:
                    sellingPriceType = SellPriceType.SellPrice1;
                    break;

                case SellPriceType.SellPrice2:
                    sellingPriceType = SellPriceType.SellPrice2;
                    break;

                default:
                    sellingPriceType = SellPriceType.Both;
                    break;
            }
            
            ItemListDataViewModel.FilterPropertyProvider.SellingPriceType = sellingPriceType;
        }

        private void OnIncludeZeroQuantityChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_notTriggerEvent || ItemListDataViewModel == null)
            {
                return;
            }
            // An indeterminate (null) IsChecked counts as false.
            ItemListDataViewModel.FilterPropertyProvider.IncludeZeroQuantities = this.chkIncludeZeroQuantity.IsChecked.HasValue && this.chkIncludeZeroQuantity.IsChecked.Value;
        }

        private void OnItemChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (ItemListDataViewModel != null)
            {
                // Stores the control's selected ids in the provider as they come from the event.
                ItemListDataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void OnItemBrowseButtonClicked(object sender, System.EventArgs e)
        {
            if (ItemListDataViewModel != null)
            {
                // Refreshes the control's pre-selection from the provider before browsing, so the
                // browse starts from the current filter.
                this.itemsSelControl.PreSelectedIds = ItemListDataViewModel.FilterPropertyProvider.ItemsFilters;
            }
        }

        private void OnSupplierChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (ItemListDataViewModel != null)
            {
                // Supplier counterpart of OnItemChanged: the selected card ids become the supplier
                // filter.
                ItemListDataViewModel.FilterPropertyProvider.SupplierFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void OnSupplierBrowseButtonClicked(object sender, System.EventArgs e)
        {
            if (ItemListDataViewModel != null)
            {
                // Supplier counterpart of OnItemBrowseButtonClicked, reading SupplierFilters.
                this.cardsSelControl.PreSelectedIds = ItemListDataViewModel.FilterPropertyProvider.SupplierFilters;
            }
        }

        private void OnIncludeItemsChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // The combo index is cast directly to IncludeItems, so the item order must follow the
            // enum.
            ItemListDataViewModel.FilterPropertyProvider.IncludeItems = (IncludeItems)cmbIncludeItems.SelectedIndex;
        }

        /// <summary>
        /// For change radio button
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnGroupByItemChecked(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // Clearing the other radio button raises Unchecked rather than Checked, so the two
            // handlers do not call each other.
            rdGroupByLocation.IsChecked = false;

            if (ItemListDataViewModel != null && ItemListDataViewModel.DataViewProperties != null)
            {
                // GroupBy is written to DataViewProperties, not to the filter provider used by the
                // other handlers.
                ItemListDataViewModel.DataViewProperties.GroupBy = ItemGroupBy.Item;
            }
        }

        /// <summary>
        /// For change radio button
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnGroupByLocationChecked(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }

            // Mirror of OnGroupByItemChecked: clear the Item radio button, then set GroupBy to
            // Location.
            rdGroupByItem.IsChecked = false;

            if (ItemListDataViewModel != null && ItemListDataViewModel.DataViewProperties != null)
            {
                ItemListDataViewModel.DataViewProperties.GroupBy = ItemGroupBy.Location;
            }
        }
        #endregion
    }
}
