/*
 * Drives an inventory summary report view: it sets up row grouping, fills group footer totals,
 * relabels columns and reacts to drilldown clicks. With multiple locations, four footer handlers
 * add up On Hand, Committed, On Order and Available through nested groups. With one location, the
 * "GroupBy" grouping is dropped. When the data context changes, the headers and `_groupBy` follow
 * the report's GroupBy setting and the groups are reapplied to the collection view. Drilldown then
 * reads `_groupBy` to choose whether a click opens an item window or a location card.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public partial class AnalyseInventorySummaryView
    {
        #region Fields

        /// <summary>
        /// Chooses what item-number/name cells and group headers open on drilldown. It starts as
        /// Item, or OnlyItem with a single location. OnViewDataContextChanged then sets it to the
        /// opposite of the report's GroupBy setting.
        /// </summary>
        private ItemGroupBy _groupBy;

        #endregion

        #region Properties

        /// <summary>
        /// The `as` cast yields null when DataViewModel is not the summary data view model.
        /// </summary>
        private AnalyseInventorySummaryDataViewModel AnalyseInventoryDataViewModel
        {
            get { return DataViewModel as AnalyseInventorySummaryDataViewModel; }
        }

        #endregion

        #region Constructors

        public AnalyseInventorySummaryView()
        {
            InitializeComponent();
            _groupBy = ItemGroupBy.Item;
            // Footer totals are wired only when multiple locations are enabled, because only then
            // does the view keep its grouping.
            if (RFDataViewModelFactory.IsMultipleLocations)
            {
                OnHandTotal.Calc += OnHandTotal_Calc;
                CommittedTotal.Calc += CommittedTotal_Calc;
                OnOrderTotal.Calc += OnOrderTotal_Calc;
                AvailableTotal.Calc += AvailableTotal_Calc;
            }
            else
            {
                // With one location there is no grouping. The "GroupBy" description is removed
                // from Groups, and SingleOrDefault throws if more than one group has that property
                // name.
                _groupBy = ItemGroupBy.OnlyItem;
                var group = Groups.SingleOrDefault(g => g.PropertyName == "GroupBy");
                if (group != null)
                    Groups.Remove(group);
            }
        }

        #endregion

        #region Events

        private void OnHandTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // For a missing or empty group, CalculationOutput is left untouched, so the footer
            // gets no computed text.
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            var total = Sum(e.Group, "OnHand");
            // The decimal total is formatted through QuantityConverter with a null parameter, the
            // same way as the other three footers.
            e.CalculationOutput = QuantityConverter.Convert(total, null);
        }

        private void CommittedTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            var total = Sum(e.Group, "Committed");
            e.CalculationOutput = QuantityConverter.Convert(total, null);
        }

        private void OnOrderTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            var total = Sum(e.Group, "OnOrder");
            e.CalculationOutput = QuantityConverter.Convert(total, null);
        }

        private void AvailableTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            var total = Sum(e.Group, "Available");
            e.CalculationOutput = QuantityConverter.Convert(total, null);
        }

        /// <summary>
        /// Adds up one quantity column over a group, recursing into subgroups so outer footers
        /// include every nested row. For example, subgroups whose OnHand values are (3, 5) and (2)
        /// give 10. Items of other types add nothing, and so does an unrecognised fieldName.
        /// </summary>
        private decimal Sum(System.Windows.Data.CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
                return decimal.Zero;

            var sum = default(decimal);
            foreach (var item in group.Items)
            {
                if (item is System.Windows.Data.CollectionViewGroup collectionViewGroup)
                    sum += Sum(collectionViewGroup, fieldName);
                else if (item is RFAnalyseInventorySummaryDataModel data)
                {
                    switch (fieldName)
                    {
                        case "OnHand":
                            sum += data.OnHand;
                            break;
                        case "Committed":
                            sum += data.Committed;
                            break;
                        case "OnOrder":
                            sum += data.OnOrder;
                            break;
                        case "Available":
                            sum += data.Available;
                            break;
                    }
                }
            }
            return sum;
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            var reportDataViewProperties = AnalyseInventoryDataViewModel.ReportDataViewProperties as AnalyseInventorySummaryDataViewProperties;
            // Returns without regrouping when no groups are defined or the report properties are
            // not the summary type. This covers the single-location case once its group has been
            // removed.
            if (Groups == null || !Groups.Any() || reportDataViewProperties == null)
                return;
                                                 
            // Grouping by Location shows location columns and stores Item. Any other setting shows
            // item columns and stores Location, and drilldown reads that stored value.
            if (reportDataViewProperties.GroupBy == ItemGroupBy.Location)
            {
                ItemNumberOrLocationId.Header = "Location ID";
                ItemNameOrLocationName.Header = "Location Name";
                _groupBy = ItemGroupBy.Item;
            }
            else
            {
                ItemNumberOrLocationId.Header = "Item No.";
                ItemNameOrLocationName.Header = "Item Name";
                _groupBy = ItemGroupBy.Location;
            }

            // DeferRefresh holds off regrouping until the block ends. Clearing and re-adding the
            // descriptions therefore causes one refresh, not one per change.
            using (ReportDataListView.Items.DeferRefresh())
            {
                AnalyseInventoryDataViewModel.DataCollectionView.GroupDescriptions.Clear();
                foreach (var reportGroup in Groups)
                    AnalyseInventoryDataViewModel.DataCollectionView.GroupDescriptions.Add(reportGroup);
            }
            // Group styles are updated only after the new group descriptions are in place.
            UpdateGroupStyles(false);
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Rows of other model types never drill down.
            if (!(dataModel is RFAnalyseInventorySummaryDataModel inventoryModel)) return false;

            switch (columnName)
            {
                case "ItemNumberOrLocationId":
                case "ItemNameOrLocationName":
                case "OnHand":
                case "Autobuild":
                    return true;
                // Text columns allow drilldown only when they hold a value. Committed, OnOrder,
                // Available and unknown columns fall to the default and are disabled.
                case "ItemDescription":
                    return !string.IsNullOrEmpty(inventoryModel.ItemDescription);
                case "CustomList1":
                    return !string.IsNullOrEmpty(inventoryModel.CustomList1);
                case "CustomList2":
                    return !string.IsNullOrEmpty(inventoryModel.CustomList2);
                case "CustomList3":
                    return !string.IsNullOrEmpty(inventoryModel.CustomList3);
                case "CustomField1":
                    return !string.IsNullOrEmpty(inventoryModel.CustomField1);
                case "CustomField2":
                    return !string.IsNullOrEmpty(inventoryModel.CustomField2);
                case "CustomField3":
                    return !string.IsNullOrEmpty(inventoryModel.CustomField3);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Handles two kinds of click. Data-record clicks route by column name to an item,
        /// location, or where-used window. Group-header clicks open the header row's item or
        /// location.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string cellName;
                RFAnalyseInventorySummaryDataModel cellDataModel;
                // Resolves the clicked column name and row model, and leaves when the click cannot
                // be resolved to one.
                if (!GetDrilldownCellDetails(drillDownArgs, out cellName, out cellDataModel))
                    return;

                if (!IsCellDrilldownEnable(cellName, cellDataModel))
                    return;

                switch (cellName)
                {
                    case "CustomList1":
                        if (string.IsNullOrEmpty(cellDataModel.CustomList1)) return;
                        break;
                    case "CustomList2":
                        if (string.IsNullOrEmpty(cellDataModel.CustomList2)) return;
                        break;
                    case "CustomList3":
                        if (string.IsNullOrEmpty(cellDataModel.CustomList3)) return;
                        break;
                    case "CustomField1":
                        if (string.IsNullOrEmpty(cellDataModel.CustomField1)) return;
                        break;
                    case "CustomField2":
                        if (string.IsNullOrEmpty(cellDataModel.CustomField2)) return;
                        break;
                    case "CustomField3":
                        if (string.IsNullOrEmpty(cellDataModel.CustomField3)) return;
                        break;
                    case "ItemDescription":
                        if (string.IsNullOrEmpty(cellDataModel.ItemDescription)) return;
                        break;
                }

                // Defaults shared by most columns: the inventory item window, keyed by the row's
                // ItemId and model type.
                var openWindow = UIViewType.InvItem;
                object[] constructorParams = null;
                var type = cellDataModel.GetType();
                var pkid = cellDataModel.ItemId;

                switch (cellName)
                {
                    case "Committed":
                    case "Available":
                    case "OnOrder":
                        return;
                    case "ItemNumberOrLocationId":
                    case "ItemNameOrLocationName":
                        // Item number/name cells open a location card only for the Standard
                        // product code with multiple locations and `_groupBy` not Location. For
                        // example, a report grouped by Location stores Item here, so those cells
                        // open the location by LocationId. A report grouped by Item stores
                        // Location, so they open the item window with detail type Standard.
                        if (RFDataViewModelFactory.ProductProfile.ProductCode == global::VALNEVIK.Huxley.API.Configuration.ProductCode.Standard
                            && RFDataViewModelFactory.IsMultipleLocations
                            && _groupBy != ItemGroupBy.Location)
                        {
                            openWindow = UIViewType.LocationCard;
                            pkid = cellDataModel.LocationId;
                        }
                        else
                            constructorParams = new object[] { InventoryItemDetailType.Standard };

                        RFDataViewModelFactory.ShowUIWindow(openWindow, type, pkid, EditMode.Display, constructorParams);
                        return;
                    case "OnHand":
                        // On Hand opens the where-used view for this item as of the client's
                        // current time, typed as IItem and shown with EditMode.None.
                        constructorParams = new object[] { DateUtility.NowForClient(), pkid };

                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemWhereUsed, typeof(global::VALNEVIK.Huxley.API.Entities.IItem), pkid, EditMode.None, constructorParams);
                        return;
                    case "ItemDescription":
                    case "CustomList1":
                    case "CustomList2":
                    case "CustomList3":
                    case "CustomField1":
                    case "CustomField2":
                    case "CustomField3":
                        // Description and custom columns fall through to the final call, opening
                        // the item window with the Custom detail type. Autobuild uses BuildAssets
                        // instead.
                        constructorParams = new object[] { InventoryItemDetailType.Custom };
                        break;
                    case "Autobuild":
                        constructorParams = new object[] { InventoryItemDetailType.BuildAssets };
                        break;
                }
                // A column name matched by no case above reaches this call with the defaults and
                // null constructor parameters.
                RFDataViewModelFactory.ShowUIWindow(openWindow, type, pkid, EditMode.Display, constructorParams);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFAnalyseInventorySummaryDataModel cellDataModel;
                // The model behind the clicked group header. Nothing opens if it cannot be
                // resolved.
                if (!GetDrilldownGroupHeader(drillDownArgs, out cellDataModel))
                    return;

                var openWindow = UIViewType.InvItem;
                object[] constructorParams = null;
                var type = cellDataModel.GetType();
                var pkid = cellDataModel.ItemId;

                // Unlike cell clicks, header clicks check only `_groupBy`, with no product-code or
                // location-count test. Location opens a location card; any other value opens the
                // item window without constructor parameters.
                if (_groupBy == ItemGroupBy.Location)
                {
                    openWindow = UIViewType.LocationCard;
                    pkid = cellDataModel.LocationId;
                }

                RFDataViewModelFactory.ShowUIWindow(openWindow, type, pkid, EditMode.Display, constructorParams);
            }
        }
        #endregion
    }
}
