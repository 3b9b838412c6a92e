/*
 * Ties the item location summary report's primary filter ribbon to its data view model. The item
 * and location selectors and the include-inactive check box are seeded from
 * FilterPropertyProvider, and user changes are written back to it. Handlers are subscribed only at
 * the end of InitialiseFilterItems, after the initial values are set. OnFiltersReset clears both
 * selectors, then reseeds every control from the provider's current values. Without a model of the
 * right type, nothing is initialised or subscribed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    //No auto generation for report view file 

    /// <summary>
    /// Interaction logic for ItemsLocationSummaryFilterRibbonView.xaml
    /// </summary>
    public partial class ItemsLocationSummaryFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Null when the base model is not an ItemsLocationSummaryDataViewModel, in which case
        /// initialisation is skipped.
        /// </summary>
        public new ItemsLocationSummaryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as ItemsLocationSummaryDataViewModel; }
        }

        public ItemsLocationSummaryFilterRibbonView()
            : this(null)
        {
        }

        public ItemsLocationSummaryFilterRibbonView(ItemsLocationSummaryDataViewModel itemsLocationSummaryDataViewModel)
            :base(itemsLocationSummaryDataViewModel)
        {
            InitializeComponent();

            if (DataViewModel != null)
                InitialiseFilterItems();
        }

        public override void OnFiltersReset()
        {
            // The selectors are cleared first so that the preselected ids assigned next are what
            // they hold afterwards.
            itemsSelControl.ResetControl();
            locationsSelControl.ResetControl();

            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;

            // This view has no suppression flag. If the box changes here, its handler stores the
            // value it was just given.
            chkIncludeInActive.IsChecked = DataViewModel.FilterPropertyProvider.IncludeInActive;

            locationsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.LocationsFilters;
        }

        private void InitialiseFilterItems()
        {
            // Values are set before any handler is subscribed, so this first load does not write
            // back to the provider.
            chkIncludeInActive.IsChecked = DataViewModel.FilterPropertyProvider.IncludeInActive;

            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
            locationsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.LocationsFilters;

            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
            locationsSelControl.EntitySelectionBrowseButtonClicked += locationsSelControl_EntitySelectionBrowseButtonClicked;
            locationsSelControl.EntitySelectionChanged += locationsSelControl_EntitySelectionChanged;

            // Checked and Unchecked share one handler, so either state is stored.
            chkIncludeInActive.Checked += chkIncludeInActive_Changed;
            chkIncludeInActive.Unchecked += chkIncludeInActive_Changed;
        }

        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // The selected ids are assigned to the provider's items filter; the locations handler
            // does the same for the locations filter.
            if (DataViewModel != null)
                DataViewModel.FilterPropertyProvider.ItemsFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Reseeds the selector with the stored ids when browsing starts. There is no null
            // check because this handler is subscribed only when a model was present.
            itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemsFilters;
        }

        private void locationsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
                DataViewModel.FilterPropertyProvider.LocationsFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void locationsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            locationsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.LocationsFilters;
        }

        private void chkIncludeInActive_Changed(object sender, RoutedEventArgs e)
        {
            // A null (indeterminate) IsChecked is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeInActive = chkIncludeInActive.IsChecked.HasValue ? chkIncludeInActive.IsChecked.Value : false;
        }
    }
}
