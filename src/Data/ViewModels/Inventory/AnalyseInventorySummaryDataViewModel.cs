/*
 * Drives the inventory summary report. It loads rows for the current filters, decides whether rows
 * are grouped by item or by location, and keeps the sort order and grouping labels in step with
 * that choice. GetDataModels copies optional report parameters into the filter provider, asks the
 * data factory for a composite result, and records from it whether several locations exist, along
 * with the custom list and custom field models. OnSorting and OnDataCollectionRegenerated both end
 * in PreSetModel, which rewrites each row's group key and its combined number and name columns.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

using Syncfusion.Pdf.Graphics;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Report.API;
using VALNEVIK.Huxley.Report.API.Base;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    public class AnalyseInventorySummaryDataViewModel :
        ReportDataViewModel<RFAnalyseInventorySummaryDataModel>,
        IAnalyseInventorySummaryDataViewModel
    {
        /// <summary>
        /// Serialization key under which AnalyseInventorySummaryDataViewProperties saves and
        /// restores GroupBy.
        /// </summary>
        public const string GroupBy = "GroupBy";
        public const string ShowGrandTotal = "ShowGrandTotal";

        /// <summary>
        /// The views and property objects below are created on first access by their properties and
        /// then reused for the lifetime of this view model.
        /// </summary>
        IRibbonControl _primaryFilterView;
        AnalyseInventorySummaryAdditionalFilters _additionalFiltersView;
        AnalyseInventorySummaryDataViewProperties _dataViewProperties;
        AnalyseInventorySummaryFilterProperties _filterProperties;

        /// <summary>
        /// Decides whether the user's GroupBy choice is honoured; with one location every sort and
        /// regeneration groups by location instead.
        /// </summary>
        public bool HasMultipleLocations { get; private set; }

        public IRFCustomListDataModel CustomListDataModel { get; private set; }
        public IRFCustomFieldDataModel CustomFieldDataModel { get; private set; }

        #region Constructor
        public AnalyseInventorySummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }
        #endregion

        #region protected overrides

        protected override void OnBeforeDataCollectionViewInitilaised()
        {
            // Only the first run with no data reads the flag straight from the factory; on other
            // runs the value left by the last GetDataModels call stays in place.
            if (!this.FirstRunWithNoData)
                return;

            HasMultipleLocations = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.IsMultipleLocations;

        }

        protected override ObservableCollection<RFAnalyseInventorySummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Both parameters are optional: a null item list or a missing zero-quantity flag
            // leaves the provider's current value untouched rather than clearing it.
            IEnumerable<int> itemList = GetReportParameter<IEnumerable<int>>("ItemList");

            if (itemList != null)
            {
                FilterPropertyProvider.SelectedItemIds = itemList;
            }

            bool? includeZeroQuantities = GetReportParameter<bool?>("IncludeZeroQuantity");

            if (includeZeroQuantities.HasValue)
            {
                FilterPropertyProvider.IncludeZeroQuantities = includeZeroQuantities.Value;
            }

            // The factory receives the request-side filter properties, including the item filter
            // group and selected item ids set above. It returns a composite that is both the
            // sequence of rows and the holder of location and custom-list metadata.
            RFAnalyseInventorySummaryCompositeDataModel compositeDataModel = VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetAnalyseInventorySummaryViewModels(
                                    FilterPropertyProvider.FilterProperties);

            // These are refreshed on every load, so later sorting and grouping use the location
            // count of the latest result.
            HasMultipleLocations = compositeDataModel.HasMultipleLocations;
            CustomListDataModel = compositeDataModel.CustomListDataModel;
            CustomFieldDataModel = compositeDataModel.CustomFieldDataModel;

            return new ObservableCollection<RFAnalyseInventorySummaryDataModel>(compositeDataModel);

        }

        protected override void OnSorting()
        {
            // The user's sort keys are kept. With several locations, the group's number and name
            // keys are inserted ahead of them unless already present. E.g. grouping by Location
            // with a user sort on ItemName gives Location.Identifier, Location.Name, ItemName.
            // Grouping by Item with the same sort inserts only ItemNumber at 0, since ItemName is
            // already there.
            if (DataCollectionView.SortDescriptions.Any())
            {
                if (HasMultipleLocations)
                {
                    bool isGroupByLocation = DataViewProperties.GroupBy == ItemGroupBy.Location;
                    
                    string firstSortProperty = isGroupByLocation ? "Location.Identifier" : "ItemNumber";
                    
                    if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != firstSortProperty))
                    {
                        DataCollectionView.SortDescriptions.Insert(0, new SortDescription(firstSortProperty, ListSortDirection.Ascending));
                    }

                    string secondSortProperty = isGroupByLocation ? "Location.Name" : "ItemName";

                    if (DataCollectionView.SortDescriptions.All(s => s.PropertyName != secondSortProperty))
                    {
                        DataCollectionView.SortDescriptions.Insert(1, new SortDescription(secondSortProperty, ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
            
            // PreSetModel runs after every sort, so the group keys and combined columns match the
            // current GroupBy even when only the sort changed.
            var groupBy = HasMultipleLocations ? DataViewProperties.GroupBy : ItemGroupBy.Location;
            PreSetModel(DataCollectionView, groupBy);
        }

        /// <summary>
        /// With several locations the default order is the group's number, then its name, then the
        /// combined columns. Otherwise rows sort only by ItemNumberOrLocationId, which PreSetModel
        /// fills with the item number because grouping is forced to Location.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            if (HasMultipleLocations)
            {
                bool isGroupByLocation = DataViewProperties.GroupBy == ItemGroupBy.Location;
                return new SortDescriptionCollection 
                {
                    new SortDescription(isGroupByLocation ? "Location.Identifier" : "ItemNumber", ListSortDirection.Ascending),
                    new SortDescription(isGroupByLocation ? "Location.Name" : "ItemName", ListSortDirection.Ascending),
                    new SortDescription("ItemNumberOrLocationId", ListSortDirection.Ascending),
                    new SortDescription("ItemNameOrLocationName", ListSortDirection.Ascending)
                };
            }

            return new SortDescriptionCollection
            {
                new SortDescription("ItemNumberOrLocationId", ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// Gets the primary filters ribbon view for the current report type.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _primaryFilterView ?? (_primaryFilterView = new AnalyseInventorySummaryFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFiltersView ?? (_additionalFiltersView = new AnalyseInventorySummaryAdditionalFilters(this)); }
        }

        public override ReportDataViewProperties<RFAnalyseInventorySummaryDataModel> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }

        public AnalyseInventorySummaryDataViewProperties DataViewProperties
        {
            // Sorting, regeneration and serialization all read GroupBy from this single cached
            // instance.
            get { return _dataViewProperties ?? (_dataViewProperties = new AnalyseInventorySummaryDataViewProperties()); }
        }

        #endregion

        #region IPrintableReport Methods

        /// <summary>
        /// Clears the inventory-specific filters (item ids, zero-quantity flag, custom lists)
        /// before the base reset runs.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override ReportFilterProperties<RFAnalyseInventorySummaryDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public AnalyseInventorySummaryFilterProperties FilterPropertyProvider
        {
            get { return _filterProperties ?? (_filterProperties = new AnalyseInventorySummaryFilterProperties()); }
        }

        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();

            // Regeneration can replace the rows, so group keys and combined columns are set again.
            // Refresh then lets the view regroup on the new group objects.
            var groupBy = HasMultipleLocations ? DataViewProperties.GroupBy : ItemGroupBy.Location;
            PreSetModel(DataCollectionView, groupBy);
            DataCollectionView.Refresh();
        }

        /// <summary>
        /// Each row gets a new group object. Grouping by Item keys the group on the row and shows
        /// the location's identifier and name in the combined columns. Grouping by Location keys it
        /// on the row's Location and shows the item number and name. Cast throws if the view holds
        /// another row type, and the Item branch throws if a row's Location is null.
        /// </summary>
        private void PreSetModel(IEnumerable models, ItemGroupBy groupBy)
        {
            foreach (var model in models.Cast<RFAnalyseInventorySummaryDataModel>())
            {
                if (groupBy == ItemGroupBy.Item)
                {                    
                    model.GroupBy = new RFAnalyseInventorySummaryGroupDataModel(model);
                    model.ItemNumberOrLocationId = model.Location.Identifier;
                    model.ItemNameOrLocationName = model.Location.Name;
                }
                else
                {
                    model.GroupBy = new RFAnalyseInventorySummaryGroupDataModel(model.Location);
                    model.ItemNumberOrLocationId = model.ItemNumber;
                    model.ItemNameOrLocationName = model.ItemName;
                }
            }
        }

        #endregion

    }
}
