/*
 * Drives an inventory summary report view. The constructor hides group footers for the Standard
 * product. It also picks a grouping mode, and either wires footer total calculations (multiple
 * locations) or removes the "GroupBy" grouping (single location). Footer totals add up quantity or
 * value recursively through nested collection view groups. Drilldowns on cells or group headers
 * map the clicked column or header type to a window, record id and edit mode, and open it through
 * the factory. When the data context changes, the chosen grouping swaps column headers, updates
 * _groupBy for later drilldowns and reapplies the group descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataViewModels.Reportable;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public partial class ItemsListSummaryView
    {
        /// <summary>
        /// Yields null when DataViewModel is null or of another type.
        /// </summary>
        private ItemsListSummaryDataViewModel ItemListDataViewModel
        {
            get { return DataViewModel as ItemsListSummaryDataViewModel; }
        }

        /// <summary>
        ///  contructor
        /// </summary>
        public ItemsListSummaryView()
        {
            InitializeComponent();
            // In the Standard product the group total footer is collapsed regardless of location
            // count.
            if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.Standard)
            {
                groupTotal.GroupFooterVisiblity = Visibility.Collapsed;
            }

            // Item grouping is the starting mode only for multiple locations; the single-location
            // path below overwrites it.
            _groupBy = ItemGroupBy.Item;
            
            if (DataModelsService.RFDataViewModelFactory.IsMultipleLocations)
            {
                // The footer handlers are subscribed only here, and the early return keeps the
                // "GroupBy" group in Groups.
                QtyTotal.Calc += OnTotalQuantityCalc;
                AmtTotal.Calc += OnTotalAmountCalc;
                return;
            }

            // With a single location, the report is grouped by item only, and the "GroupBy" group
            // is removed. This lowers the count that OnViewDataContextChanged checks before
            // regrouping.
            _groupBy = ItemGroupBy.OnlyItem;

            // SingleOrDefault throws if more than one group has the "GroupBy" property name.
            var group = Groups.SingleOrDefault(g => g.PropertyName == "GroupBy");
            if (group != null)
            {
                Groups.Remove(group);
            }
        }

        private void OnTotalQuantityCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group returns without setting CalculationOutput.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var total = Sum(e.Group, "QuantityOnHand");
            e.CalculationOutput = QuantityConverter.Convert(total, null);
        }

        private void OnTotalAmountCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var total = Sum(e.Group, "CurrentValue");
            // The "c" format uses the current culture's currency, so in en-US a total of 1234.5
            // becomes "$1,234.50".
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Walks a group tree and adds one field from every summary row at any depth. For example,
        /// a group holding a subgroup with quantities 2 and 3 plus a direct row of 5 returns 10. A
        /// null or empty group returns zero.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var total = decimal.Zero;
            foreach (var item in group.Items)
            {
                // Nested groups are summed by recursion before rows, so multi-level grouping still
                // totals every leaf row.
                if (item is CollectionViewGroup)
                {
                    total += Sum(item as CollectionViewGroup, fieldName);
                    continue;
                }

                // Items that are neither groups nor summary rows contribute nothing.
                var row = item as RFItemsListSummaryDataModel;
                if (row == null)
                {
                    continue;
                }

                // Any field name other than the two handled adds nothing, so the result stays
                // zero.
                switch (fieldName)
                {
                    case "QuantityOnHand":
                        total += (decimal)row.QuantityOnHand;
                        break;

                    case "CurrentValue":
                        total += row.CurrentValue;
                        break;
                }
            }

            return total;
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var drilldownLocation = dataModel as RFItemsListSummaryDataModel;
            // Drilldown is allowed for any non-blank column on a summary row; the column name then
            // picks the target window in OnReportDrilldown.
            return drilldownLocation != null && !columnName.IsBlank();
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Data record drilldown opens a window chosen by the clicked column.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string columnName;
                RFItemsListSummaryDataModel targetCell;
                // Stops when the clicked cell's column or row cannot be resolved.
                if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out targetCell))
                {
                    return;
                }

                if (!IsCellDrilldownEnable(columnName, targetCell))
                {
                    return;
                }

                int ReferenceId;
                Type DataModelContractType;
                // Only the item detail columns pass a tab to open; every other target gets null
                // view arguments.
                object[] viewArgs = null;
                UIViewType uiView;
                EditMode editMode;

                switch (columnName)
                {
                    // Price columns open the item on its Selling tab.
                    case "SellingPriceType":
                    case "CurrentPrice":
                        uiView = UIViewType.ItemDetail;
                        editMode = EditMode.EditRecord;
                        ReferenceId = targetCell.ItemId;
                        DataModelContractType = typeof(IItem);
                        viewArgs = new object[] { ItemDetailTab.Selling };
                        break;

                    case "Item.CustomList1":
                    case "Item.CustomList2":
                    case "Item.CustomList3":
                    case "Item.CustomField1":
                    case "Item.CustomField2":
                    case "Item.CustomField3":
                    case "ItemDescription":

                        uiView = UIViewType.ItemDetail;
                        editMode = EditMode.EditRecord;
                        ReferenceId = targetCell.ItemId;
                        DataModelContractType = typeof(IItem);
                        viewArgs = new object[] { ItemDetailTab.Details };
                        break;

                    // Value and quantity open the balance view read-only rather than an editable
                    // record.
                    case "CurrentValue":
                    case "QuantityOnHand":

                        uiView = UIViewType.BalanceAndValue;
                        editMode = EditMode.View;
                        ReferenceId = targetCell.ItemId;
                        DataModelContractType = typeof(IItem);
                        break;

                    case "SupplierCompanyName":
                        uiView = UIViewType.CompanyCardDetail;
                        editMode = EditMode.EditRecord;
                        // A row without a supplier falls back to id 0.
                        ReferenceId = targetCell.SupplierId != null ? targetCell.SupplierId.Value : 0;
                        DataModelContractType = typeof(ICard);
                        break;

                    case "ItemNameOrLocationName":
                    case "ItemNumberOrLocationId":
                        editMode = EditMode.EditRecord;
                        // When grouped by item, these columns show location id and name (see
                        // OnViewDataContextChanged), so they open the location. In Location or
                        // OnlyItem mode they open the item.
                        if (_groupBy == ItemGroupBy.Item)
                        {
                            uiView = UIViewType.LocationDetail;
                            ReferenceId = targetCell.Location.Id;
                            DataModelContractType = typeof(ILocation);
                        }
                        else
                        {
                            uiView = UIViewType.ItemDetail;
                            ReferenceId = targetCell.ItemId;
                            DataModelContractType = typeof(IItem);
                        }

                        break;

                    // Any other non-blank column opens the item detail with no tab specified.
                    default:
                        uiView = UIViewType.ItemDetail;
                        editMode = EditMode.EditRecord;
                        ReferenceId = targetCell.ItemId;
                        DataModelContractType = typeof(IItem);
                        break;
                }

                DataModelsService.RFDataViewModelFactory.ShowUIWindow(uiView, DataModelContractType, ReferenceId, editMode, viewArgs);
                return;
            }

            // Group header drilldown opens the location or item that the header groups by.
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFItemsListSummaryDataModel targetCell;
                if (!this.GetDrilldownGroupHeader(drillDownArgs, out targetCell))
                {
                    return;
                }

                var headerDrilldown = (ReportGroupHeaderDrilldownEventArgs)drillDownArgs;
                if (headerDrilldown.GroupByItem is RFLocationDataModel)
                {
                    // The id comes from the header's resolved row, not from GroupByItem itself.
                    DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.LocationDetail, typeof(ILocation), targetCell.Location.Id, EditMode.EditRecord, null);
                    return;
                }

                // Headers of any other group type open nothing.
                if (headerDrilldown.GroupByItem is RFItemSummaryDataModel)
                {
                    DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemDetail, typeof(IItem), targetCell.ItemId, EditMode.EditRecord, null);
                }
            }
        }

        /// <summary>
        /// Labels the three custom list and three custom field columns with the labels at indices 0
        /// to 2.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (ItemListDataViewModel == null)
            {
                return;
            }

            if (ItemListDataViewModel.CustomListDataModel != null)
            {
                ItemCustomList1.Header = ItemListDataViewModel.CustomListDataModel.GetLabel(CustomListType.ItemCustomList, 0);
                ItemCustomList2.Header = ItemListDataViewModel.CustomListDataModel.GetLabel(CustomListType.ItemCustomList, 1);
                ItemCustomList3.Header = ItemListDataViewModel.CustomListDataModel.GetLabel(CustomListType.ItemCustomList, 2);
            }

            // Field headers are set only when a field model exists, independent of whether list
            // headers were set.
            if (ItemListDataViewModel.CustomFieldDataModel == null)
            {
                return;
            }

            ItemCustomField1.Header = ItemListDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.ItemCustomField, 0);
            ItemCustomField2.Header = ItemListDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.ItemCustomField, 1);
            ItemCustomField3.Header = ItemListDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.ItemCustomField, 2);
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            var itemListDataProperties = ItemListDataViewModel.ReportDataViewProperties as ItemsListSummaryDataViewProperties;
            // Regrouping needs at least two groups, so a single-location view that kept only one
            // group is left as built.
            if (Groups == null || Groups.Count() <= 1 || itemListDataProperties == null)
            {
                return;
            }

            if (itemListDataProperties.GroupBy == ItemGroupBy.Item)
            {
                // Grouping by item means each item's rows are per location, so the shared columns
                // show location identity.
                ItemNumberOrLocationId.Header = "Location ID";
                ItemNameOrLocationName.Header = "Location Name";
                // _groupBy is updated here so drilldown on these columns targets what they now
                // display.
                _groupBy = ItemGroupBy.Item;
            }
            else
            {
                ItemNumberOrLocationId.Header = "Item No.";
                ItemNameOrLocationName.Header = "Item Name";
                _groupBy = ItemGroupBy.Location;
            }

            // DeferRefresh batches the clear and re-add so the list refreshes once, not after each
            // change.
            using (ReportDataListView.Items.DeferRefresh())
            {
                ItemListDataViewModel.DataCollectionView.GroupDescriptions.Clear();
                foreach (var group in Groups)
                {
                    ItemListDataViewModel.DataCollectionView.GroupDescriptions.Add(group);
                }
            }

            // Group styles are refreshed after the new descriptions are in place.
            UpdateGroupStyles(false);
        }

        /// <summary>
        /// Shared grouping mode: set by the constructor and OnViewDataContextChanged, and read by
        /// OnReportDrilldown.
        /// </summary>
        private ItemGroupBy _groupBy;
    }
}
