/*
 * Drives a purchases summary report list. When it is built, it sets up grouping depending on
 * whether several locations exist. Group footer texts (item name label, summed quantity, summed
 * purchase amount) are worked out by walking nested CollectionViewGroups. Clicks on cells or group
 * headers open detail windows through RFDataViewModelFactory, and OnReportDrilldown and
 * IsCellDrilldownEnable apply largely matching per-column checks. When the data context changes,
 * the first two groups are reordered to match the chosen GroupBy setting, and the collection
 * view's group and sort descriptions are rebuilt to follow.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using global::VALNEVIK.Huxley.API.Entities;
    using Base;
    using Base.ViewComponents;
    using global::VALNEVIK.Huxley.UI.API.Base;
    using global::VALNEVIK.Huxley.UI.API.Enums;
    using RF.Data.Models.DataModelsService;
    using Core.Services.Data;

    /// <summary>
    /// Interaction logic for ItemPurchaseSummaryListView.xaml
    /// </summary>
    public partial class ItemPurchaseSummaryListView : ReportView
    {
        /// <summary>
        /// Null when DataViewModel is absent or of another type; SetBaseReportFields checks for
        /// this before reading the dates.
        /// </summary>
        private ItemPurchaseSummaryDataViewModel PurchaseDataViewModel
        {
            get { return this.DataViewModel as ItemPurchaseSummaryDataViewModel; }
        }

        public ItemPurchaseSummaryListView()
        {
            this.InitializeComponent();

            // With a single location, the LocationGroup level is removed if present and the first
            // remaining group shows its footer. With several locations, that footer is collapsed
            // instead. Both branches assume Groups holds at least one entry.
            if (!RFDataViewModelFactory.IsMultipleLocations)
            {
                var locationGroup = this.Groups.SingleOrDefault(g => g.PropertyName == "LocationGroup");
                if (locationGroup != null)
                {
                    this.Groups.Remove(locationGroup);
                }
                
                this.Groups[0].GroupFooterVisiblity = Visibility.Visible;
            }
            else
            {
                this.Groups[0].GroupFooterVisiblity = Visibility.Collapsed;
            }

            // The item-level and location-level footer controls share the same three handlers,
            // because each handler works only from the e.Group it is given, whatever level that
            // is.
            this.TotalText.Calc += this.TotalText_Calc;
            this.QtyTotal.Calc += this.QtyTotal_Calc;
            this.AmtTotal.Calc += this.AmtTotal_Calc;

            this.LocTotalText.Calc += this.TotalText_Calc;
            this.LocQtyTotal.Calc += this.QtyTotal_Calc;
            this.LocAmtTotal.Calc += this.AmtTotal_Calc;
        }
        
        /// <summary>
        /// Produces "&lt;name&gt; Total:" using the first item name found in the group. An empty or
        /// null group gives " Total:".
        /// </summary>
        private void TotalText_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = string.Format("{0} Total:", this.GetItemName(e.Group));
        }

        private void QtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // For a null or empty group, CalculationOutput is left as it was rather than being set
            // to zero.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var qty = this.Sum(e.Group, "Quantity");
            // The summed quantity is passed through QuantityConverter for display.
            e.CalculationOutput = QuantityConverter.Convert(qty, null);
        }

        private void AmtTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var purchaseAmt = this.Sum(e.Group, "PurchaseAmount");
            // The "c" format renders the sum as currency in the current culture.
            e.CalculationOutput = purchaseAmt.ToString("c");
        }

        /// <summary>
        /// Searches depth first and stops at the first element. If that element is a subgroup, its
        /// result is returned even when empty, and later siblings are not examined. A location
        /// group's footer therefore shows the first item name inside its first subgroup.
        /// </summary>
        private string GetItemName(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return string.Empty;
            }

            foreach (var record in group.Items)
            {
                if (record is CollectionViewGroup)
                {
                    return this.GetItemName(record as CollectionViewGroup);
                }

                if (record is RFItemPurchasesSummaryDataModel)
                {
                    return (record as RFItemPurchasesSummaryDataModel).ItemName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Adds the named field across every RFItemPurchasesSummaryDataModel at any depth. A
        /// fieldName other than "Quantity" or "PurchaseAmount" contributes 0, and records of other
        /// types are ignored. Example: subgroups holding quantities {2, 3} and {5} sum to 10.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal sum = 0;
            foreach (var record in group.Items)
            {
                if (record is CollectionViewGroup)
                {                    
                    sum += this.Sum(record as CollectionViewGroup, fieldName);
                }
                else if (record is RFItemPurchasesSummaryDataModel)
                {
                    if (fieldName == "Quantity")
                    {
                        sum += (record as RFItemPurchasesSummaryDataModel).Quantity;
                    }
                    else if (fieldName == "PurchaseAmount")
                    {
                        sum += (record as RFItemPurchasesSummaryDataModel).PurchaseAmount;
                    }
                }
            }
            return sum;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFItemPurchasesSummaryDataModel dataModel;
                string columnName;
                // If the clicked cell's column and record cannot be resolved, nothing opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                {
                    return;
                }

                switch (columnName)
                {
                    case "SupplierCardName":
                        // A supplier card opens only when the row has a supplier id.
                        if (dataModel.SupplierId.HasValue)
                        {
                            RFDataViewModelFactory.ShowCardDetailUIView(dataModel.SupplierId.Value, CardType.Supplier, CardDetailType.Detail);
                        }
                        break;
                    case "ItemAverageCost":
                        RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, InventoryItemDetailType.Details);
                        break;
                    case "ItemSalePrice":
                        RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, InventoryItemDetailType.MasterDetails);
                        break;
                    case "ItemStandardCost":
                    case "ItemSupplierItemNumber":
                        // ItemStandardCost always opens the Pricing view. ItemSupplierItemNumber
                        // opens it only when that number is non-empty.
                        if (columnName == "ItemSupplierItemNumber" && string.IsNullOrEmpty(dataModel.ItemSupplierItemNumber))
                        {
                            break;
                        }
                        else
                        {
                            RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, InventoryItemDetailType.Pricing);
                        }
                        
                        break;
                    case "ItemCustomField1":
                    case "ItemCustomField2":
                    case "ItemCustomField3":
                    case "ItemDescription":
                    case "ItemCustomList1":
                    case "ItemCustomList2":
                    case "ItemCustomList3":
                        // Each column is checked against its own value only. A blank value
                        // suppresses the drilldown; otherwise the item's Misc view opens.
                        if ((columnName == "ItemDescription" && string.IsNullOrEmpty(dataModel.ItemDescription)) ||
                            (columnName == "ItemCustomList1" && string.IsNullOrEmpty(dataModel.ItemCustomList1)) ||
                            (columnName == "ItemCustomList2" && string.IsNullOrEmpty(dataModel.ItemCustomList2)) ||
                            (columnName == "ItemCustomList3" && string.IsNullOrEmpty(dataModel.ItemCustomList3)) ||
                            (columnName == "ItemCustomField1" && string.IsNullOrEmpty(dataModel.ItemCustomField1)) ||
                            (columnName == "ItemCustomField2" && string.IsNullOrEmpty(dataModel.ItemCustomField2)) ||
                            (columnName == "ItemCustomField3" && string.IsNullOrEmpty(dataModel.ItemCustomField3)))
                        {
                            break;
                        }
                        else
                        {
                            RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, InventoryItemDetailType.Misc);
                        }

                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Only RFItemPurchasesGroupingDataModel headers drill down; any other GroupByItem
                // type is ignored.
                var groupItem = ((ReportGroupHeaderDrilldownEventArgs) drillDownArgs).GroupByItem as RFItemPurchasesGroupingDataModel;
                if (groupItem != null)
                {
                    RFItemPurchasesSummaryDataModel dataModel;
                    if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                    {
                        return;
                    }

                    // Item headers open item Details. Location headers open the location detail
                    // window only when the record carries a LocationId.
                    switch (groupItem.GroupedBy)
                    {
                        case RFItemPurchasesGroupingDataModel.GroupBy.Item:
                            RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, InventoryItemDetailType.Details);
                            break;
                        case RFItemPurchasesGroupingDataModel.GroupBy.Location:
                            if (dataModel.LocationId.HasValue)
                            {
                                RFDataViewModelFactory.ShowUIWindow(UIViewType.LocationDetail, typeof(ILocation), dataModel.LocationId.Value, EditMode.Detail, null);
                            }
                            
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A cell is enabled only for a summary record and a listed column. SupplierCardName needs
        /// a SupplierId. The text-valued item columns need a non-empty value, while
        /// ItemStandardCost, ItemAverageCost and ItemSalePrice are always enabled. Any other column
        /// returns false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var purchaseSummaryModel = dataModel as RFItemPurchasesSummaryDataModel;
            if (purchaseSummaryModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "SupplierCardName":
                    if (!purchaseSummaryModel.SupplierId.HasValue)
                    {
                        return false;
                    }

                    break;
                case "ItemStandardCost":
                case "ItemCustomField1":
                case "ItemCustomField2":
                case "ItemCustomField3":
                case "ItemAverageCost":
                case "ItemDescription":
                case "ItemCustomList1":
                case "ItemCustomList2":
                case "ItemCustomList3":
                case "ItemSalePrice":
                case "ItemSupplierItemNumber":
                    if ((columnName == "ItemSupplierItemNumber" && string.IsNullOrEmpty(purchaseSummaryModel.ItemSupplierItemNumber)) ||
                        (columnName == "ItemDescription" && string.IsNullOrEmpty(purchaseSummaryModel.ItemDescription)) ||
                        (columnName == "ItemCustomList1" && string.IsNullOrEmpty(purchaseSummaryModel.ItemCustomList1)) ||
                        (columnName == "ItemCustomList2" && string.IsNullOrEmpty(purchaseSummaryModel.ItemCustomList2)) ||
                        (columnName == "ItemCustomList3" && string.IsNullOrEmpty(purchaseSummaryModel.ItemCustomList3)) ||
                        (columnName == "ItemCustomField1" && string.IsNullOrEmpty(purchaseSummaryModel.ItemCustomField1)) ||
                        (columnName == "ItemCustomField2" && string.IsNullOrEmpty(purchaseSummaryModel.ItemCustomField2)) ||
                        (columnName == "ItemCustomField3" && string.IsNullOrEmpty(purchaseSummaryModel.ItemCustomField3)))
                    {
                        return false;
                    }
                    
                    break;
                default:
                    return false;
            }

            return true;
        }

        protected override void SetBaseReportFields()
        {
            if (this.PurchaseDataViewModel != null)
            {
                // The report date range is set only when both start and end dates have values;
                // otherwise the field is left unchanged.
                if (this.PurchaseDataViewModel.StartDate.HasValue)
                {
                    if (this.PurchaseDataViewModel.EndDate.HasValue)
                    {
                        this.SetReportDateRangeField(this.PurchaseDataViewModel.StartDate.Value, this.PurchaseDataViewModel.EndDate.Value);
                    }
                }
            }
            
            // The custom list and custom field column headers are read from the factory for
            // positions 0, 1 and 2, in that order.
            this.ItemCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(1, 0).ListName;
            this.ItemCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(1, 1).ListName;
            this.ItemCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(1, 2).ListName;

            this.ItemCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 0);
            this.ItemCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 1);
            this.ItemCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 2);
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            // Reads PurchaseDataViewModel without a null check, so the view model is expected to
            // be the purchase summary type by this point.
            var reportViewProps = this.PurchaseDataViewModel.ReportDataViewProperties as ItemPurchaseSummaryDataViewProperties;            
            // Reordering runs only when more than two groups are defined and the view properties
            // are the purchase summary type.
            if (this.Groups != null && this.Groups.Count() > 2 && reportViewProps != null)
            {
                if (reportViewProps.GroupBy == ItemGroupBy.Item)
                {
                    // The PropertyName values of the first two groups are swapped rather than the
                    // group objects being moved. SwapGroup is called only when the current order
                    // differs from the wanted one, so repeated calls with the same setting change
                    // nothing.
                    if (this.Groups[0].PropertyName == "LocationGroup")
                    {
                        this.Groups[0].PropertyName = "ItemGroup";
                        this.Groups[1].PropertyName = "LocationGroup";
                        
                        this.SwapGroup();
                    }
                }
                else
                {
                    if (this.Groups[0].PropertyName == "ItemGroup")
                    {
                        this.Groups[0].PropertyName = "LocationGroup";
                        this.Groups[1].PropertyName = "ItemGroup";
                        
                        this.SwapGroup();
                    }
                }

                // Group styles are refreshed whenever the reorder check runs, whether or not a
                // swap happened.
                this.UpdateGroupStyles(false);
            }
        }

        private void SwapGroup()
        {
            // DeferRefresh holds back the view's refresh until the using block ends, so clearing
            // and re-adding the groups and swapping the sorts cause a single refresh.
            using (this.ReportDataListView.Items.DeferRefresh())
            {
                // Groups are re-added in their current order, so the renamed first group becomes
                // the outer grouping level.
                this.PurchaseDataViewModel.DataCollectionView.GroupDescriptions.Clear();

                foreach (ReportGroup grp in this.Groups)
                {
                    PurchaseDataViewModel.DataCollectionView.GroupDescriptions.Add(grp);
                }

                // The first two sort descriptions are swapped so sorting follows the new group
                // nesting. This requires at least two sort descriptions, and since it runs only on
                // an actual swap, the sorts stay paired with the groups.
                var temp = PurchaseDataViewModel.DataCollectionView.SortDescriptions[0];
                PurchaseDataViewModel.DataCollectionView.SortDescriptions[0] =
                    PurchaseDataViewModel.DataCollectionView.SortDescriptions[1];
                PurchaseDataViewModel.DataCollectionView.SortDescriptions[1] = temp; 
            }
        }
    }
}
