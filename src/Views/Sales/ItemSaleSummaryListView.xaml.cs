/*
 * Drives an item sale summary report view: it drops the location grouping when only one location
 * exists, hooks group-footer handlers that label each group and total its quantity and sale
 * amount, and sends drilldown clicks on cells and group headers to detail windows.
 * IsCellDrilldownEnable decides which cells are clickable, and OnReportDrilldown repeats the same
 * column checks before opening anything. When the data context changes, the configured GroupBy
 * setting reorders the Item and Location groups and swaps the first two sort descriptions so sort
 * order follows grouping. Footer totals come from recursive walks over nested CollectionViewGroup
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for ItemSaleSummaryListView.xaml
    /// </summary>
    public partial class ItemSaleSummaryListView : ReportView
    {
        #region Properties

        /// <summary>
        /// Cast of the base DataViewModel; it is null whenever the context is not an
        /// ItemSaleSummaryDataViewModel, so callers check it or reach it only after a null check.
        /// </summary>
        private ItemSaleSummaryDataViewModel SaleDataViewModel
        {
            get { return DataViewModel as ItemSaleSummaryDataViewModel; }
        }

        #endregion Properties

        #region Public Method

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemSaleSummaryListView"/> class.
        /// </summary>
        public ItemSaleSummaryListView()
        {
            InitializeComponent();

            // With a single location the Location group is removed, which leaves Groups[0] as the
            // remaining outer group, and its footer carries the totals; with several locations the
            // first group's footer is collapsed instead. Groups[0] must exist after the removal.
            if (!DataModelsService.RFDataViewModelFactory.IsMultipleLocations)
            {
                var locGroup = Groups.SingleOrDefault(g => g.PropertyName == "Location");
                if (locGroup != null)
                {
                    Groups.Remove(locGroup);
                }
                Groups[0].GroupFooterVisiblity = Visibility.Visible;
            }
            else
            {
                Groups[0].GroupFooterVisiblity = Visibility.Collapsed;
            }

            // The same three handlers serve the item footers and the Loc footers, so each computes
            // from whatever group it is handed rather than assuming a grouping level.
            TotalText.Calc += TotalText_Calc;
            QtyTotal.Calc += QtyTotal_Calc;
            AmtTotal.Calc += AmtTotal_Calc;
            LocTotalText.Calc += TotalText_Calc;
            LocQtyTotal.Calc += QtyTotal_Calc;
            LocAmtTotal.Calc += AmtTotal_Calc;
        }

        private void TotalText_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The label is the name of the first sale found under the group, so a group whose
            // first sale's item is "Widget" shows "Widget Total:", and an empty group shows "
            // Total:".
            e.CalculationOutput = string.Format("{0} Total:", GetItemName(e.Group));
        }

        private void QtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group leaves CalculationOutput untouched.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var qtyTotal = Sum(e.Group, "Quantity");
            e.CalculationOutput = QuantityConverter.Convert(qtyTotal);
        }

        private void AmtTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var amt = Sum(e.Group, "SaleAmount");
            // "c" formats with the current culture's currency, so 1234.5 shows as "$1,234.50"
            // under en-US.
            e.CalculationOutput = amt.ToString("c");
        }

        /// <summary>
        /// Depth-first: if the first item is a subgroup it returns whatever that subgroup yields
        /// without trying later items; at leaf level it returns the Item name of the first
        /// NewRFItemSaleSummaryDataModel, skipping other item types.
        /// </summary>
        private string GetItemName(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
            {
                return string.Empty;
            }

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    return GetItemName(item as CollectionViewGroup);
                }

                var sale = item as NewRFItemSaleSummaryDataModel;
                if (sale != null)
                {
                    return sale.Item.Name;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Totals the field over every leaf sale, recursing into subgroups so an outer Location
        /// group sums all its nested Item groups. For example, a location holding item groups with
        /// quantities 3 and 2+5 gives 10. Items that are not sales are skipped, and any fieldName
        /// other than "Quantity" or "SaleAmount" adds nothing, giving zero.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var sum = decimal.Zero;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum += Sum(item as CollectionViewGroup, fieldName);
                    continue;
                }

                var sale = item as NewRFItemSaleSummaryDataModel;
                if (sale == null) continue;

                if (fieldName == "Quantity")
                {
                    sum += sale.Quantity;
                }
                else if (fieldName == "SaleAmount")
                {
                    sum += sale.SaleAmount;
                }
            }

            return sum;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // For a data cell, GetDrilldownCellDetails resolves the clicked column name and row
            // model; a false result means there is nothing to open.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                NewRFItemSaleSummaryDataModel itemData;
                string columnName;

                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out itemData))
                {
                    return;
                }

                switch (columnName)
                {
                    case "Customer.CardName":
                        // Opens the customer card only when both the id and the loaded Customer
                        // are present; IsCellDrilldownEnable checks only CustomerId, so a cell can
                        // look clickable yet do nothing.
                        if (itemData.CustomerId != null)
                        {
                            if (itemData.Customer != null)
                            {
                                DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(itemData.CustomerId.Value, CardType.Customer, CardDetailType.Normal);
                            }
                        }
                        break;
                    // Both cost columns open the item detail, but on different pages: average cost
                    // on Normal, standard cost on Pricing.
                    case "Item.AverageCost":
                        DataModelsService.RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemData.ItemId.Value, InventoryItemDetailType.Normal);
                        break;
                    case "Item.StandardCost":
                        DataModelsService.RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemData.ItemId.Value, InventoryItemDetailType.Pricing);
                        break;
                    case "Item.SellingUOM":
                        // An empty selling unit means nothing to show, so the click is ignored.
                        if (itemData.Item == null || string.IsNullOrEmpty(itemData.Item.SellingUOM))
                        {
                            break;
                        }
                        DataModelsService.RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemData.ItemId.Value, InventoryItemDetailType.Selling);
                        break;
                    case "Item.CustomField1":
                    case "Item.CustomField2":
                    case "Item.CustomField3":
                    case "Item.Description":
                    case "Item.CustomList1":
                    case "Item.CustomList2":
                    case "Item.CustomList3":
                        // Same emptiness rule as IsCellDrilldownEnable: the Details page opens
                        // only when the clicked column's own field has text.
                        if (itemData.Item == null ||
                            ((columnName == "Item.Description" && string.IsNullOrEmpty(itemData.Item.Description)) ||
                             (columnName == "Item.CustomList1" && string.IsNullOrEmpty(itemData.Item.CustomList1)) ||
                             (columnName == "Item.CustomList2" && string.IsNullOrEmpty(itemData.Item.CustomList2)) ||
                             (columnName == "Item.CustomList3" && string.IsNullOrEmpty(itemData.Item.CustomList3)) ||
                             (columnName == "Item.CustomField1" && string.IsNullOrEmpty(itemData.Item.CustomField1)) ||
                             (columnName == "Item.CustomField2" && string.IsNullOrEmpty(itemData.Item.CustomField2)) ||
                             (columnName == "Item.CustomField3" && string.IsNullOrEmpty(itemData.Item.CustomField3))))
                        {
                            break;
                        }
                        DataModelsService.RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemData.ItemId.Value, InventoryItemDetailType.Details);
                        break;
                    default:
                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                NewRFItemSaleSummaryDataModel itemData = null;
                var reportGroupHeaderEventArg = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;

                if (reportGroupHeaderEventArg != null && reportGroupHeaderEventArg.GroupByItem is RFLocationDataModel)
                {
                    if (!GetDrilldownGroupHeader(drillDownArgs, out itemData))
                    {
                        return;
                    }

                    // A sale without a LocationId has no location record to open.
                    if (itemData.LocationId == null) return;

                    DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.CompanyLocationMaint, typeof(ILocation), itemData.LocationId.Value, EditMode.Edit);
                } 
                else if (reportGroupHeaderEventArg != null && reportGroupHeaderEventArg.GroupByItem is RFItemSummaryDataModel)
                {
                    if (!GetDrilldownGroupHeader(drillDownArgs, out itemData))
                    {
                        return;
                    }
                    if (itemData.ItemId == null) return;

                    DataModelsService.RFDataViewModelFactory.ShowInventoryItemDetailUIView(itemData.ItemId.Value, InventoryItemDetailType.Normal);
                }
            }
        }

        /// <summary>
        /// Acts as a whitelist: only the listed columns can be clicked, and any other column hits
        /// default and returns false. The cost columns are enabled whenever Item is non-null,
        /// because no emptiness check names them.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var itemData = dataModel as NewRFItemSaleSummaryDataModel;
            if (itemData == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "Customer.CardName":
                    if (itemData.CustomerId == null)
                    {
                        return false;
                    }
                    break;
                case "Item.StandardCost":
                case "Item.CustomField1":
                case "Item.CustomField2":
                case "Item.CustomField3":
                case "Item.AverageCost":
                case "Item.Description":
                case "Item.CustomList1":
                case "Item.CustomList2":
                case "Item.CustomList3":
                case "Item.SellingUOM":
                    if (itemData.Item == null ||
                        ((columnName == "Item.SellingUOM" && string.IsNullOrEmpty(itemData.Item.SellingUOM)) ||
                             (columnName == "Item.Description" && string.IsNullOrEmpty(itemData.Item.Description)) ||
                           (columnName == "Item.CustomList1" && string.IsNullOrEmpty(itemData.Item.CustomList1)) ||
                           (columnName == "Item.CustomList2" && string.IsNullOrEmpty(itemData.Item.CustomList2)) ||
                           (columnName == "Item.CustomList3" && string.IsNullOrEmpty(itemData.Item.CustomList3)) ||
                           (columnName == "Item.CustomField1" && string.IsNullOrEmpty(itemData.Item.CustomField1)) ||
                           (columnName == "Item.CustomField2" && string.IsNullOrEmpty(itemData.Item.CustomField2)) ||
                           (columnName == "Item.CustomField3" && string.IsNullOrEmpty(itemData.Item.CustomField3))))
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }

        #endregion Public Method

        #region Protected Method

        /// <summary>
        /// Sets the three inventory custom list and custom field column headers from their labels
        /// at indexes 0, 1 and 2, skipping a set whose data model is null, then sets the report
        /// date range.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (SaleDataViewModel == null)
            {
                return;
            }

            if (SaleDataViewModel.CustomListDataModel != null)
            {
                ItemCustomList1.Header = SaleDataViewModel.CustomListDataModel.GetLabel(CustomListType.Inventory,
                    0);
                ItemCustomList2.Header = SaleDataViewModel.CustomListDataModel.GetLabel(CustomListType.Inventory,
                    1);
                ItemCustomList3.Header = SaleDataViewModel.CustomListDataModel.GetLabel(CustomListType.Inventory,
                    2);
            }
            if (SaleDataViewModel.CustomFieldDataModel != null)
            {
                ItemCustomField1.Header = SaleDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Inventory,
                    0);
                ItemCustomField2.Header = SaleDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Inventory,
                    1);
                ItemCustomField3.Header = SaleDataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Inventory,
                    2);
            }

            // The date range is shown only when both start and end dates are set; a half-open
            // range leaves the field as it was.
            if (SaleDataViewModel.StartDate != null)
            {
                if (SaleDataViewModel.EndDate != null)
                    SetReportDateRangeField(SaleDataViewModel.StartDate.Value, SaleDataViewModel.EndDate.Value);
            }
           
        }

        #endregion Protected Method

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base call runs first so that DataViewModel reflects the new context before its
            // configuration is read.
            base.OnViewDataContextChanged(e);

            var config = SaleDataViewModel?.ReportDataViewProperties as ItemSaleSummaryDataViewProperties;

            // Reordering needs at least three groups and a loaded
            // ItemSaleSummaryDataViewProperties; otherwise the declared group order stays.
            if (Groups != null && Groups.Count() > 2 && config != null)
            {
                // Any GroupBy value other than Item groups by location first.
                var groupByItem = config.GroupBy == ItemGroupBy.Item;

                if (groupByItem)
                {
                    // The property names are swapped, not the group objects, so each position
                    // keeps its own footer and style settings while changing what it groups by;
                    // SwapGroup then rebuilds the view's grouping to match. The check makes a
                    // repeated call with the same setting a no-op.
                    if (Groups[0].PropertyName == "Location")
                    {
                        Groups[0].PropertyName = "Item";
                        Groups[1].PropertyName = "Location";
                        SwapGroup();
                    }
                }
                else
                {
                    if (Groups[0].PropertyName == "Item")
                    {
                        Groups[0].PropertyName = "Location";
                        Groups[1].PropertyName = "Item";
                        SwapGroup();
                    }
                }

                UpdateGroupStyles(false);
            }
        }

        /// <summary>
        /// DeferRefresh batches clearing, re-adding and swapping sorts into one refresh of the list
        /// instead of one per change. Groups are re-added in their current order, and swapping sort
        /// descriptions 0 and 1 keeps the primary sort on the outer group; at least two sort
        /// descriptions must exist.
        /// </summary>
        private void SwapGroup()
        {
            using (ReportDataListView.Items.DeferRefresh())
            {
                SaleDataViewModel.DataCollectionView.GroupDescriptions.Clear();
                foreach (ReportGroup group in Groups)
                {
                    SaleDataViewModel.DataCollectionView.GroupDescriptions.Add(group);
                }

                var sd = SaleDataViewModel.DataCollectionView.SortDescriptions[0];
                SaleDataViewModel.DataCollectionView.SortDescriptions[0] = SaleDataViewModel.DataCollectionView.SortDescriptions[1];
                SaleDataViewModel.DataCollectionView.SortDescriptions[1] = sd;
            }
        }
    }
}
