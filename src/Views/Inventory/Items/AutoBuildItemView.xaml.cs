/*
 * Defines the report view for auto-build items. The constructor localises the column headers and
 * hooks a group-footer handler that totals the component average costs. SetBaseReportFields labels
 * the custom list and field columns. A cell can be drilled into only when IsCellPopulated accepts
 * it, and OnReportDrilldown applies the same check. A data-record drilldown opens the component
 * item on the detail section chosen by GetDrillDownInventoryType, while a group-header drilldown
 * opens the built item itself.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.Items;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory.Items
{
    [Serializable]
    public partial class AutoBuildItemView
    {
        /// <summary>
        /// Yields null when the base view model is not an AutoBuildItemDataViewModel, because of
        /// the as cast.
        /// </summary>
        protected AutoBuildItemDataViewModel DataViewModel
        {
            get { return base.DataViewModel as AutoBuildItemDataViewModel; }
        }

        public AutoBuildItemView()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates the column fields these calls assign
            // to.
            InitializeReportColumnHeaders();
            // The handler is static and keeps no state, so every group footer is computed only
            // from that group's own items.
            FooterAverageCostTotal.Calc += OnCalculateFooterTotalAverageCost;
        }

        private void InitializeReportColumnHeaders()
        {
            SetHeaderCaption(ItemNoColumn, "Report_Inventory_ItemNumber_Text");
            SetHeaderCaption(ItemNameColumn, "Report_Inventory_ItemName_Text");
            SetHeaderCaption(AssembleColumn, "Report_Inventory_Assemble_Text");
            SetHeaderCaption(AverageCostColumn, "Report_Inventory_AverageCost_Text");
            SetHeaderCaption(OnHandColumn, "Report_Inventory_OnHand_Text");
            SetHeaderCaption(ItemDescColumn, "Report_Inventory_ItemDescription_Text");
            SetHeaderCaption(StandardCostColumn, "Report_Inventory_StandardCost_Text");
            SetHeaderCaption(SellingUnitColumn, "Report_Inventory_SellingUnit_Text");
            SetHeaderCaption(ItemsPerSellingUnitColumn, "Report_Inventory_ItemsPerSellingUnit_Text");
            SetHeaderCaption(BuyingUnitColumn, "Report_Inventory_BuyingUnit_Text");
            SetHeaderCaption(ItemsPerBuyingUnitColumn, "Report_Inventory_ItemsPerBuyingUnit_Text");
            SetHeaderCaption(CommittedColumn, "Report_Inventory_Committed_Text");
            SetHeaderCaption(OnOrderColumn, "Report_Inventory_OnOrder_Text");
            SetHeaderCaption(ReorderColumn, "Report_Inventory_Reorder_Text");
            SetHeaderCaption(RestockingLevelColumn, "Report_Inventory_RestockingLevel_Text");
        }

        /// <summary>
        /// When the lookup yields null or whitespace text, the column keeps the header it already
        /// has instead of being blanked.
        /// </summary>
        private static void SetHeaderCaption(System.Windows.Controls.DataGridColumn column, string resourceId)
        {
            var localisedText = RFLocalisationUtil.GetRFLocalisedText(resourceId);
            if (IsSpecified(localisedText))
            {
                column.Header = localisedText;
            }
        }

        /// <summary>
        /// Index 0, 1 and 2 in the second argument pair with the first, second and third custom
        /// list and field columns; the first argument is the same for all six lookups.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            ItemCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(1, 0).ListName;
            ItemCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(1, 1).ListName;
            ItemCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(1, 2).ListName;
            ItemCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 0);
            ItemCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 1);
            ItemCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(1, 2);
        }

        /// <summary>
        /// Any missing cost makes the whole total null, which the footer shows as "NA". Each cost
        /// is rounded to cents before summing, so 2.335 and 1.005 become 2.34 and 1.01 and the
        /// total is 3.35.
        /// </summary>
        private static decimal? CalculateTotalAverageCost(decimal?[] averageCosts)
        {
            if (!averageCosts.All(amount => amount.HasValue))
            {
                return null;
            }

            return averageCosts.Sum(a => RoundedAmounts(a));
        }

        /// <summary>
        /// AwayFromZero sends midpoints such as 1.005 up to 1.01 and -1.005 down to -1.01, unlike
        /// the default banker's rounding.
        /// </summary>
        private static decimal RoundedAmounts(decimal? number)
        {
            return Math.Round(number ?? (decimal)0.0, 2, MidpointRounding.AwayFromZero);
        }

        private static void OnCalculateFooterTotalAverageCost(object sender, GroupFooterTextCalcEventArgs e)
        {
            // An empty group returns here with no output set, so it never reaches the sum, which
            // would give 0 for no items.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            // Every item in the group must be an RFAutoBuildItemDataModel, otherwise Cast throws.
            var averageCost = CalculateTotalAverageCost(e.Group.Items.Cast<RFAutoBuildItemDataModel>().Select(model => model.ComponentAverageCost).ToArray());
            // The "c" format uses the current culture's currency symbol and decimal places.
            e.CalculationOutput = averageCost == null ? "NA" : averageCost.Value.ToString("c");
        }

        /// <summary>
        /// A non-RFAutoBuildItemDataModel row becomes null through the as cast, which disables
        /// drilldown.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object model)
        {
            return IsCellPopulated(columnName, model as RFAutoBuildItemDataModel);
        }

        private static bool IsCellPopulated(string columnName, RFAutoBuildItemDataModel model)
        {
            if (model == null)
            {
                return false;
            }

            // Numeric columns are always drillable. Text columns are drillable only when they hold
            // non-whitespace text. "BlankValue" and any unlisted column are never drillable.
            switch (columnName)
            {
                case "BlankValue":
                    return false;

                case "ComponentQuantityRequired":
                case "ComponentAverageCost":
                case "ComponentQuantityOnHand":
                case "ComponentStandardCost":
                case "ComponentItemsPerSellingUnit":
                case "ComponentItemsPerBuyingUnit":
                case "ComponentQuantityOnOrder":
                case "ComponentReorderQuantity":
                case "ComponentRestockingLevel":
                case "ComponentQuantityCommitted":
                    return true;

                case "ComponentItemNumber":
                    return IsSpecified(model.ComponentItemNumber);

                case "ComponentItemName":
                    return IsSpecified(model.ComponentItemName);

                case "ComponentItemDescription":
                    return IsSpecified(model.ComponentItemDescription);

                case "ComponentCustomList1":
                    return IsSpecified(model.ComponentCustomList1);

                case "ComponentCustomList2":
                    return IsSpecified(model.ComponentCustomList2);

                case "ComponentCustomList3":
                    return IsSpecified(model.ComponentCustomList3);

                case "ComponentCustomField1":
                    return IsSpecified(model.ComponentCustomField1);

                case "ComponentCustomField2":
                    return IsSpecified(model.ComponentCustomField2);

                case "ComponentCustomField3":
                    return IsSpecified(model.ComponentCustomField3);

                case "ComponentSellingUnitOfMeasure":
                    return IsSpecified(model.ComponentSellingUnitOfMeasure);

                case "ComponentBuyingUnitOfMeasure":
                    return IsSpecified(model.ComponentBuyingUnitOfMeasure);

                default:
                    return false;
            }
        }

        private static bool IsSpecified(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                // This cast is used only as a type check; the cell details below are read from the
                // original arguments.
                var dataRecordArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;

                if (dataRecordArgs == null)
                {
                    return;
                }

                string columnName;
                RFAutoBuildItemDataModel dataModel;
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                {
                    return;
                }

                // Reapplies the rule that enables the cell, so a drilldown on an empty text cell
                // does nothing.
                if (!IsCellPopulated(columnName, dataModel))
                {
                    return;
                }

                var detailType = GetDrillDownInventoryType(columnName);
                // Opens the component item in view mode. For example, a click on
                // "ComponentStandardCost" opens it on the Buying section.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.Item, typeof(IItem), dataModel.ComponentItemId, EditMode.View, detailType);
            }

            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
            {
                var groupHeader = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;

                if (groupHeader == null)
                {
                    return;
                }

                RFAutoBuildItemDataModel dataModel;
                // A header whose model cannot be resolved is ignored rather than opening a window
                // with no item.
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel) || dataModel == null)
                {
                    return;
                }

                // Opens the built item rather than a component, with no detail type, so no
                // particular section is requested.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.Item, typeof(IItem), dataModel.BuiltItemId, EditMode.View, null);
            }
        }

        /// <summary>
        /// Every column that IsCellPopulated can accept is listed here, so a new drillable column
        /// added there should also be placed in one of these groups.
        /// </summary>
        private static InventoryItemDetailType GetDrillDownInventoryType(string columnName)
        {
            switch (columnName)
            {
                case "ComponentItemNumber":
                case "ComponentItemName":
                case "ComponentQuantityRequired":
                case "ComponentAverageCost":
                case "ComponentQuantityOnHand":
                case "ComponentQuantityOnOrder":
                case "ComponentQuantityCommitted":
                    return InventoryItemDetailType.GeneralDetails;

                case "ComponentCustomList1":
                case "ComponentCustomList2":
                case "ComponentCustomList3":
                case "ComponentItemDescription":
                case "ComponentCustomField1":
                case "ComponentCustomField2":
                case "ComponentCustomField3":
                    return InventoryItemDetailType.AdditionalDetails;

                case "ComponentSellingUnitOfMeasure":
                case "ComponentItemsPerSellingUnit":
                    return InventoryItemDetailType.Selling;

                case "ComponentReorderQuantity":
                case "ComponentRestockingLevel":
                case "ComponentStandardCost":
                case "ComponentBuyingUnitOfMeasure":
                case "ComponentItemsPerBuyingUnit":
                    return InventoryItemDetailType.Buying;

                // Unknown columns, including ones added without a mapping, fall back to the
                // general details section.
                default:
                    return InventoryItemDetailType.GeneralDetails;
            }
        }
    }
}
