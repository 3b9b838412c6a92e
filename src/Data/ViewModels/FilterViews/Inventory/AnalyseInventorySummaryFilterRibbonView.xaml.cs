/*
 * Connects the inventory summary ribbon's filter controls to its data view model: the item
 * selection control, the include-zero-quantities checkbox and the group-by radio buttons. The
 * constructor shows the group-by controls only when there are multiple locations, then calls
 * InitialiseFilterItems. InitialiseFilterItems and OnFiltersReset copy values from the view model
 * into the controls while _notTriggerEvent is set. The change handlers return early during that
 * time, so only user edits are written back, to FilterPropertyProvider and to the GroupBy of the
 * view properties.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.Items;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public partial class AnalyseInventorySummaryFilterRibbonView
    {
        /// <summary>
        /// While true, the checkbox and radio handlers return without writing anything, so control
        /// values set from code are not copied back into the view model.
        /// </summary>
        private bool _notTriggerEvent = false;

        /// <summary>
        /// Passes null as the view model, and InitialiseFilterItems null-checks DataViewModel
        /// before each read.
        /// </summary>
        public AnalyseInventorySummaryFilterRibbonView()
            : this(null)
        {
        }

        public AnalyseInventorySummaryFilterRibbonView(IAnalyseInventorySummaryDataViewModel analyseInventorySummaryViewModel)
            : base(analyseInventorySummaryViewModel)
        {
            InitializeComponent();

            // The group-by border and panel are collapsed, taking no layout space, unless the
            // factory reports multiple locations.
            bdrGroupBy.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;
            pnlGroupBy.Visibility = RFDataViewModelFactory.IsMultipleLocations ? Visibility.Visible : Visibility.Collapsed;
            InitialiseFilterItems();
        }

        /// <summary>
        /// Hides the base property with a typed view. The "as" cast gives null when the base model
        /// is some other type, which is why every caller checks for null.
        /// </summary>
        public new AnalyseInventorySummaryDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as AnalyseInventorySummaryDataViewModel;
            }
        }

        #region private
        private void InitialiseFilterItems()
        {
            _notTriggerEvent = true;

            if (DataViewModel != null)
            {
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.SelectedItemIds;
                chkIncludeZeroQuantities.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroQuantities;
            }

            if (DataViewModel != null && DataViewModel.ReportDataViewProperties != null && DataViewModel.BaseDataViewProperties is AnalyseInventorySummaryDataViewProperties) 
            {
                // GroupBy equal to Item checks the Item radio button, and any other value checks
                // Location, so exactly one button starts checked.
                if ((DataViewModel.BaseDataViewProperties as AnalyseInventorySummaryDataViewProperties).GroupBy == ItemGroupBy.Item)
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

            _notTriggerEvent = false;
            // Handlers are attached only after the controls hold their initial values, so the
            // IsChecked assignments above raise nothing here.
            chkIncludeZeroQuantities.Checked += chkIncludeZeroQuantities_Changed;
            chkIncludeZeroQuantities.Unchecked += chkIncludeZeroQuantities_Changed;

            itemsSelControl.ResetControl();
            itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
            itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
            rdGroupByItem.Checked += rdGroupByItem_Checked;
            rdGroupByLocation.Checked += rdGroupByLocation_Checked;
        }

        private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataViewModel != null)
            {
                // Stores the ids chosen in the selection control as the report's selected items.
                DataViewModel.FilterPropertyProvider.SelectedItemIds = args.EntitySelection.SelectedEntityIds;
            }
        }

        private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataViewModel != null)
            {
                // Before browsing, the preselection is reloaded from the provider so the dialog
                // opens with the last stored ids.
                itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.SelectedItemIds;
            }
        }
        #endregion

        #region override
        /// <summary>
        /// Restores the group-by buttons from the view properties and clears the checkbox. Because
        /// _notTriggerEvent is set, the checkbox's Unchecked handler returns early and the
        /// provider's IncludeZeroQuantities is not written here.
        /// </summary>
        public override void OnFiltersReset()
        {
            _notTriggerEvent = true;

            if (DataViewModel != null && DataViewModel.BaseDataViewProperties != null)
            {
                if (DataViewModel.BaseDataViewProperties is AnalyseInventorySummaryDataViewProperties)
                {
                    if ((DataViewModel.BaseDataViewProperties as AnalyseInventorySummaryDataViewProperties).GroupBy == ItemGroupBy.Item)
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
            }

            chkIncludeZeroQuantities.IsChecked = false;
            _notTriggerEvent = false;

            itemsSelControl.ResetControl();
        }

        private void chkIncludeZeroQuantities_Changed(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }
            // An indeterminate (null) checkbox state is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroQuantities = chkIncludeZeroQuantities.IsChecked.HasValue
                ? chkIncludeZeroQuantities.IsChecked.Value
                : false;
        }

        private void rdGroupByItem_Checked(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }
            // Unchecking the other button raises only its Unchecked event, which has no handler
            // here, so the two Checked handlers do not call each other.
            rdGroupByLocation.IsChecked = false;
            if (base.DataViewModel != null && DataViewModel.BaseDataViewProperties != null &&
                DataViewModel.BaseDataViewProperties is AnalyseInventorySummaryDataViewProperties)
            {
                (DataViewModel.BaseDataViewProperties as AnalyseInventorySummaryDataViewProperties).GroupBy = ItemGroupBy.Item;
            }
        }

        private void rdGroupByLocation_Checked(object sender, RoutedEventArgs e)
        {
            if (_notTriggerEvent)
            {
                return;
            }
            rdGroupByItem.IsChecked = false;
            if (base.DataViewModel != null && DataViewModel.BaseDataViewProperties != null &&
                DataViewModel.BaseDataViewProperties is AnalyseInventorySummaryDataViewProperties)
            {
                (DataViewModel.BaseDataViewProperties as AnalyseInventorySummaryDataViewProperties).GroupBy = ItemGroupBy.Location;
            }
        }
        #endregion
    } 
}
