/*
 * Backs the Inventory Count Sheet report. Rows are loaded from the data factory with the current
 * filter values. PreSetModel then fills the display columns ItemNumberOrLocationId,
 * ItemNameOrLocationName and OnHand from either the row's location or its item. The group-by
 * setting only counts when the factory reports multiple locations; otherwise everything runs as
 * grouped by item. After each sort and each regeneration of the collection, the display columns
 * are filled again, and the sort order is built around the group-by keys.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Extensions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Data.ViewModels.ComboBoxPickers.Inventory;
using VALNEVIK.Huxley.RF.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Resources.StringResources;
using VALNEVIK.Huxley.RF.Data.Objects;
using VALNEVIK.Huxley.RF.Data.External.Core.Reporting.Services;
using VALNEVIK.Huxley.RF.Data.Services;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// Inventory Count Sheet Data ViewModel
    /// </summary>
    public class InventoryCountSheetDataViewModel : ReportDataViewModel<RFInventoryCountSheetDataModel>, IInventoryCountSheetDataViewModel
    {
        #region Fields / Properties
        public const string GROUP_BY = "GroupBy";

        InventoryCountSheetAdditionalFilters _additionalFiltersView;
        private IRibbonControl _primaryFilterView;
        private InventoryCountSheetFilterProperties _inventoryCountSheetFilterProperties;
        private InventoryCountSheetDataViewProperties _dataViewProperties;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new report instance
        /// </summary>
        public InventoryCountSheetDataViewModel(IRFServiceContext context, RFDataParameterCollection itemsListParams)
            :
            base(context, itemsListParams)
        {
            //Do not start checking validation if it is Sample print
            if (PresumeReportIsSampling)
                return;

        }
        #endregion

        #region ReportDataViewModel<RFInventoryCountSheetDataModel> Members

        protected override ObservableCollection<RFInventoryCountSheetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
           
            // The factory receives the filter values, so filtering is applied as the rows are
            // loaded.
            return new ObservableCollection<RFInventoryCountSheetDataModel>(RFDataViewModelFactory.GetInventoryCountSheetDataModels(FilterPropertyProvider.FilterProperties));
        }

        protected override void OnSorting()
        {
            // With a single location the rows always behave as grouped by item, whatever GroupBy
            // holds.
            ItemGroupBy groupBy = RFDataViewModelFactory.IsMultipleLocations
                                      ? ((InventoryCountSheetDataViewProperties)BaseDataViewProperties).GroupBy
                                      : ItemGroupBy.Item;

            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                DataCollectionView.SortDescriptions.Union(GetDefaultSorting());
                if (RFDataViewModelFactory.IsMultipleLocations)
                {
                    string sortProperty_1st = (groupBy == ItemGroupBy.Location) ? "Location.Identifier" : "Item.Identifier";
                    string sortProperty_2nd = (groupBy == ItemGroupBy.Location) ? "Location.Name" : "Item.Name";

                    // The group key and its name are inserted at positions 0 and 1, ahead of the
                    // columns the user chose. Example: GroupBy Location with a user sort on OnHand
                    // gives Location.Identifier, Location.Name, OnHand.
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription(sortProperty_1st, ListSortDirection.Ascending));
                    DataCollectionView.SortDescriptions.Insert(1, new SortDescription(sortProperty_2nd, ListSortDirection.Ascending));
                }
            }
            else
                DefaultSortingWhenNoSorting();

            // Fills the display columns again for the current grouping after any sort.
            PreSetModel(DataCollectionView, groupBy);
            return;
        }
        #endregion
        #region Sorting
        /// <summary>
        /// Inventory Count Sheet Default Sorting
        /// </summary>
        /// <returns>The default sorting of the report</returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Built fresh on every call, so it follows the current GroupBy and location setting.
            SortDescriptionCollection _defaultSorting = new SortDescriptionCollection();

            if (RFDataViewModelFactory.IsMultipleLocations)
            {
                ItemGroupBy groupBy = ((InventoryCountSheetDataViewProperties)BaseDataViewProperties).GroupBy;
                string sortProperty_1st = (groupBy == ItemGroupBy.Location) ? "Location.Identifier" : "Item.Identifier";
                string sortProperty_2nd = (groupBy == ItemGroupBy.Location) ? "Location.Name" : "Item.Name";
                _defaultSorting.Add(new SortDescription(sortProperty_1st, ListSortDirection.Ascending));
                _defaultSorting.Add(new SortDescription(sortProperty_2nd, ListSortDirection.Ascending));
                // The columns filled by PreSetModel break ties after the group keys.
                _defaultSorting.Add(new SortDescription("ItemNumberOrLocationId", ListSortDirection.Ascending));
                _defaultSorting.Add(new SortDescription("ItemNameOrLocationName", ListSortDirection.Ascending));
                
            }
            else
            {
                // With one location the rows are treated as item rows, so the display columns sort
                // by item number and name.
                _defaultSorting.Add(new SortDescription("ItemNumberOrLocationId", ListSortDirection.Ascending));
                _defaultSorting.Add(new SortDescription("ItemNameOrLocationName", ListSortDirection.Ascending));
            }
            return _defaultSorting;
        }
        
        #region Properties

        /// <summary>
        /// gets additional filter view
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // Created once per view model and bound to this instance.
                if (_additionalFiltersView == null)
                    _additionalFiltersView = new InventoryCountSheetAdditionalFilters(this);

                return _additionalFiltersView;
            } 
        }

        /// <summary>
        /// Get the primary filter view
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created once per view model and bound to this instance.
                if (_primaryFilterView == null)
                    _primaryFilterView = new InventoryCountSheetFilterRibbonView(this);

                return _primaryFilterView;
            }
        }

        #endregion
        #endregion

        #region Overridden Methods

        #region Resetting Filters
        public override void ResetFilters()
        {
            // Resets the filter properties first, then the base state.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();

        }
        #endregion

        #region Properties
        /// <summary>
        /// gets the Filter Properties of the ReportDataVM
        /// </summary>
        public override ReportFilterProperties<RFInventoryCountSheetDataModel> BaseFilterProperties
        {
            // Returns the same instance as FilterPropertyProvider, so the base class and the
            // additional filters window share one set of filters.
            get { return FilterPropertyProvider; }
        }

        public InventoryCountSheetFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_inventoryCountSheetFilterProperties == null)
                    _inventoryCountSheetFilterProperties = new InventoryCountSheetFilterProperties();

                return _inventoryCountSheetFilterProperties;
            }
        }

        /// <summary>
        /// gets the Data View Properties of the ReportDataVM
        /// </summary>
        public override ReportDataViewProperties<RFInventoryCountSheetDataModel> BaseDataViewProperties
        {
            get
            {
                // Returns the same lazily created instance as DataViewProperties, so base code and
                // this class read one GroupBy.
                return DataViewProperties;
            }
        }

        public InventoryCountSheetDataViewProperties DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                    _dataViewProperties = new InventoryCountSheetDataViewProperties();
                return _dataViewProperties;
            }
        }

        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();
            // Same rule as in OnSorting: without multiple locations the grouping is by item.
            ItemGroupBy groupBy = RFDataViewModelFactory.IsMultipleLocations
                                      ? DataViewProperties.GroupBy
                                      : ItemGroupBy.Item;

            PreSetModel(DataCollectionView, groupBy);
        }

        #endregion
        #endregion

        private void PreSetModel(IEnumerable models, ItemGroupBy groupBy)
        {
            // Each element is cast to RFInventoryCountSheetDataModel, so the view must hold only
            // such rows.
            foreach (RFInventoryCountSheetDataModel _model in models)
            {
                // Example: with GroupBy Location, a row for location L shows L's identifier, its
                // name and its LocationOnHand; otherwise the row shows ItemNumber, ItemName and
                // QuantityOnHand. Every row is overwritten on each call, so a new grouping takes
                // effect at the next sort or regeneration.
                if (groupBy == ItemGroupBy.Location)
                {
                    _model.ItemNumberOrLocationId = _model.Location.Identifier;
                    _model.ItemNameOrLocationName = _model.Location.Name;
                    _model.OnHand = _model.LocationOnHand;
                }
                else
                {
                    _model.ItemNumberOrLocationId = _model.ItemNumber;
                    _model.ItemNameOrLocationName = _model.ItemName;
                    _model.OnHand = _model.QuantityOnHand;
                }
            }
        }
    }
}
