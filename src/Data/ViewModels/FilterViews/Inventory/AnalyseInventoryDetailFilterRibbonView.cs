/*
 * Builds the ribbon filter panel for the inventory detail analysis. It copies the view model's
 * item filter ids into an item selection control and keeps a pair of group-by radio buttons in
 * step with the GroupBy value on the view properties. The group-by border and panel are shown only
 * when RFDataViewModelFactory.IsMultipleLocations is true. The _notTriggerEvent flag is raised
 * while code sets the radios, so their Checked handlers do not write those same values back.
 * OnFiltersReset repeats the radio sync under the same flag and then clears the item selection
 * control.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for AnalyseInventoryDetailFilterRibbonView.xaml
    /// </summary>
    public partial class AnalyseInventoryDetailFilterRibbonView
    {
        /// <summary>
        /// True while code, not the user, is setting the radios; the Checked handlers return early
        /// while it is set.
        /// </summary>
        private bool _notTriggerEvent;

        /// <summary>
        /// Chains to the main constructor with a null view model, so DataViewModel is null and
        /// every handler below skips its view model work.
        /// </summary>
        public AnalyseInventoryDetailFilterRibbonView()
            : this(null)
        {

        }

        public AnalyseInventoryDetailFilterRibbonView(IAnalyseInventoryDetailDataViewModel analyseInventoryDetailViewModel)
            : base(analyseInventoryDetailViewModel)
        {
            this.InitializeComponent();
            
            // Multiple Locations visible or not
            bdrGroupBy.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;
            pnlGroupBy.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;
            
            // Runs after InitializeComponent because it reads and wires controls declared in the
            // XAML.
            this.InitialiseFilterItems();
        }

        /// <summary>
        /// Hides the base property with the concrete type. The as-cast yields null when no view
        /// model was given, or when the one passed in is an IAnalyseInventoryDetailDataViewModel of
        /// another class.
        /// </summary>
        public new AnalyseInventoryDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as AnalyseInventoryDetailDataViewModel; }
        }

        private void InitialiseFilterItems()
        {
            this._notTriggerEvent = true;

            // Clears the item control before the stored ids are preselected into it.
            this.itemsSelControl.ResetControl();

            // Preselect Item filterItems
            if (this.DataViewModel != null)
                this.itemsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.ItemsFilters;

            this.itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            this.itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;

            // The radios are set only when the view model and its ReportDataViewProperties exist
            // and BaseDataViewProperties is the analysis properties type; otherwise they keep
            // their XAML state. Any GroupBy other than Item checks the location radio.
            if (this.DataViewModel != null && this.DataViewModel.ReportDataViewProperties != null && this.DataViewModel.BaseDataViewProperties is AnalyseInventoryDetailDataViewProperties)
            {
                if ((this.DataViewModel.BaseDataViewProperties as AnalyseInventoryDetailDataViewProperties).GroupBy == ItemGroupBy.Item)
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

            // Checked handlers are attached only after the initial state is set and the flag
            // cleared, so the assignments above never reach them.
            this.rdGroupByItem.Checked += rdGroupByItem_Checked;
            this.rdGroupByLocation.Checked += rdGroupByLocation_Checked;
        }

        private void itemsSelControl_EntitySelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
                DataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Refreshes the preselection from the provider before browsing, so the picker opens on the
        /// filter the view model currently holds.
        /// </summary>
        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
                this.itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
        }

        /// <summary>
        /// Unlike initialisation, this radio sync does not look at ReportDataViewProperties. The
        /// flag is needed because the Checked handlers are already attached by now.
        /// </summary>
        public override void OnFiltersReset()
        {
            this._notTriggerEvent = true;

            if (this.DataViewModel != null && this.DataViewModel.BaseDataViewProperties != null)
            {
                if (this.DataViewModel.BaseDataViewProperties is AnalyseInventoryDetailDataViewProperties)
                {
                    if ((this.DataViewModel.BaseDataViewProperties as AnalyseInventoryDetailDataViewProperties).GroupBy == ItemGroupBy.Item)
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

            this.itemsSelControl.ResetControl();
        }

        private void rdGroupByItem_Checked(object sender, RoutedEventArgs e)
        {
            if (this._notTriggerEvent == true)
                return;

            // Clears the other radio so only one group-by stays checked. Setting IsChecked to
            // false raises Unchecked, not Checked, so this does not re-enter
            // rdGroupByLocation_Checked.
            this.rdGroupByLocation.IsChecked = false;

            if (this.DataViewModel != null && this.DataViewModel.BaseDataViewProperties != null
                && this.DataViewModel.BaseDataViewProperties is AnalyseInventoryDetailDataViewProperties)
            {
                (this.DataViewModel.BaseDataViewProperties as AnalyseInventoryDetailDataViewProperties).GroupBy = ItemGroupBy.Item;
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
                && this.DataViewModel.BaseDataViewProperties is AnalyseInventoryDetailDataViewProperties)
            {
                (this.DataViewModel.BaseDataViewProperties as AnalyseInventoryDetailDataViewProperties).GroupBy = ItemGroupBy.Location;
            }
        }
    }

}
