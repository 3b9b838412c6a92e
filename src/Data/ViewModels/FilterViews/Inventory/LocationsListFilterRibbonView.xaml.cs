/*
 * Keeps the location selection control and the include-inactive check box of the locations list
 * ribbon in step with the LocationsListFilters and IncludeInActive values in the view model's
 * filter property provider. Both are seeded from the provider at construction and again on a
 * filters reset; selection changes and check box toggles write back, and a browse click re-seeds
 * the selection from the provider.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public partial class LocationsListFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Builds only the XAML; no provider values are loaded and no events are hooked, because
        /// this overload has no view model.
        /// </summary>
        public LocationsListFilterRibbonView()
        {
            InitializeComponent();
        }

        public LocationsListDataViewModel DataViewModel
        {
            get { return base.DataViewModel as LocationsListDataViewModel; }
        }

        public LocationsListFilterRibbonView(LocationsListDataViewModel locationsListDataViewModel)
            : base(locationsListDataViewModel)
        {
            InitializeComponent();
            // Runs without a null check, so the argument must be a LocationsListDataViewModel
            // instance.
            InitialiseFilterLocations();
        }

        public override void OnFiltersReset()
        {
            locationsSelControl.ResetControl();
            locationsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.LocationsListFilters;
            chkIncludeInActive.IsChecked = DataViewModel.FilterPropertyProvider.IncludeInActive;
        }

        private void InitialiseFilterLocations()
        {
            locationsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.LocationsListFilters;
            chkIncludeInActive.IsChecked = DataViewModel.FilterPropertyProvider.IncludeInActive;
            locationsSelControl.EntitySelectionBrowseButtonClicked += locationsSelControl_EntitySelectionBrowseButtonClicked;
            locationsSelControl.EntitySelectionChanged += locationsSelControl_EntitySelectionChanged;
            // One handler serves both Checked and Unchecked, so every toggle is written to the
            // provider.
            chkIncludeInActive.Checked += chkIncludeInActive_Changed;
            chkIncludeInActive.Unchecked += chkIncludeInActive_Changed;
        }

        #region Event Handlers

        private void locationsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                DataViewModel.FilterPropertyProvider.LocationsListFilters = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void locationsSelControl_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            locationsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.LocationsListFilters;
        }

        private void chkIncludeInActive_Changed(object sender, RoutedEventArgs e)
        {
            // A null IsChecked, the indeterminate state, is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeInActive = chkIncludeInActive.IsChecked.HasValue ? chkIncludeInActive.IsChecked.Value : false;
        }

        #endregion
    }
}
