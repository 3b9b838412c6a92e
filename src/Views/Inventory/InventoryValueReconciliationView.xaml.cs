/*
 * Drives an inventory value reconciliation report that groups item rows and lets the user open the
 * item or account behind what they click. The constructor replaces the XAML column headers with
 * localised text where a translation exists, then subscribes the footer calculation handlers. The
 * current-value footer adds up CurrentValue across a group and all groups nested inside it.
 * OnReportDrilldown and IsCellDrilldownEnable apply the same per-column emptiness checks, so a
 * cell that is shown as clickable passes the same tests the click handler repeats before it opens
 * the item window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.IAPI.Presentation.DataModelFactory;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public partial class InventoryValueReconciliationView : ReportView
    {
        #region Private Members

        /// <summary>
        /// Typed view of the base DataViewModel; the "as" cast yields null when no model is set or
        /// when it is of another type, so callers must check for null before using it.
        /// </summary>
        private InventoryValueReconciliationDataViewModel ReconDataViewModel
        {
            get
            {
                return this.DataViewModel as InventoryValueReconciliationDataViewModel;
            }
        }

        #endregion Private Members

        #region Public Methods

        public InventoryValueReconciliationView() : base()
        {
            InitializeComponent();

            // Headers are set before the footer handlers are attached; any header whose localised
            // lookup comes back empty keeps the text declared in the XAML.
            this.InitializeReportColumnHeaders();

            //footers
            this.footerCurrentValueTotal.Calc += new GroupFooterTextCalcEventHandler(this.footerCurrentValueTotal_Calc);
            // Each footer label raises Calc per group, and the handler writes the label text into
            // the event args.
            this.footerAccountBalance.Calc += new GroupFooterTextCalcEventHandler(this.footerAccountBalance_Calc);
            this.footerOutOfBalance.Calc += new GroupFooterTextCalcEventHandler(this.OnOutOfBalance);

        }
        /// <summary>
        /// Every column follows the same pattern of looking up a resource key and assigning it only
        /// when the result is non-empty, so a missing translation never blanks a header.
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            string rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemNumber_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                ItemNoColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemName_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                ItemNameColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_OnHand_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                OnHandColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_ItemDescription_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                ItemDescColumn.Header = rfLocalisedText;
            }            

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_AverageCost_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                AverageCostColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_StandardCost_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                StandardCostColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_CurrentValue_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                CurrentValueColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_SellingPrice_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                SellingPriceColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_BuyingPrice_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                BuyingPriceColumn.Header = rfLocalisedText;
            }

            // The selling and buying unit headers use the "_1" variants of their resource keys.
            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_SellingUnit_1_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                SellingUnitColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_BuyingUnit_1_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                BuyingUnitColumn.Header = rfLocalisedText;
            }

            rfLocalisedText = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_AssetAccount_Text");
            if (!string.IsNullOrEmpty(rfLocalisedText))
            {
                AssetAccountColumn.Header = rfLocalisedText;
            }
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Pushes the view model's as-of date into the shared report date field; with no view model
        /// or no AsOf value, the field is left as the base class set it.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.ReconDataViewModel != null)
            {
                if (this.ReconDataViewModel.AsOf.HasValue) this.SetReportDateField(this.ReconDataViewModel.AsOf.Value);
            }
        }

        #endregion Protected Methods

        #region Events

        private void footerCurrentValueTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The group's total is formatted through the shared currency helper, so footer totals
            // follow the same currency formatting as the rest of the reports.
            e.CalculationOutput = Extensions.FormatCurrency(this.SumOfCurrentValue(e.Group), false);
        }

        /// <summary>
        /// Adds up CurrentValue for every record under a group, going down through subgroups; for
        /// example, a group holding a subgroup with rows of 10.50 and no value, plus a row of 4,
        /// totals 14.50.
        /// </summary>
        private decimal SumOfCurrentValue(CollectionViewGroup group)
        {
            // A null or empty group totals zero rather than failing, so an empty footer still
            // shows a formatted zero.
            if (group == null || group.Items.Count == 0) return decimal.Zero;

            decimal sumValue = decimal.Zero;

            // Items can be nested groups or data records; any other item type is ignored and adds
            // nothing.
            foreach (var item in group.Items)
            {
                // Recursion makes an outer group's footer include the rows of all its inner
                // groups, not just its direct rows.
                if (item is CollectionViewGroup)
                    sumValue += this.SumOfCurrentValue((item as CollectionViewGroup));
                else if (item is RFInventoryValueReconciliationDataModel)
                {
                    var recordValue = (item as RFInventoryValueReconciliationDataModel).CurrentValue;
                    // Rows with no current value are skipped instead of being counted as zero or
                    // throwing.
                    if (recordValue.HasValue) sumValue += recordValue.Value;
                }
            }
            return sumValue;
        }

        #endregion Events

        /// <summary>
        /// Two kinds of drilldown are handled: a data cell opens the row's item, and a group header
        /// opens the row's account; any other drilldown type is ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFInventoryValueReconciliationDataModel dataRecord = null;
                String columnName = String.Empty;
                Object[] args = null;

                // Resolves the clicked column name and the row's data model; when that fails,
                // nothing is opened.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataRecord))
                {
                    return;
                }

                switch (columnName)
                {
                    case "ItemNumber":
                    case "ItemName":
                    case "QuantityOnHand":
                    case "CurrentValue":
                    case "StandardCost":
                    case "AssetAccount":
                    case "ItemDescription":
                    case "AverageCost":
                    case "BaseSellingPrice":
                    case "SellingUnitOfMeasure":
                    case "LastPuchasedPrice":
                    case "BuyingUnitOfMeasure":
                        // Repeats the emptiness checks of IsCellDrilldownEnable for the clicked
                        // column; for nullable values such as CurrentValue, a null formats as an
                        // empty string and so blocks the drilldown.
                        if ((columnName == "ItemNumber" && String.IsNullOrEmpty(dataRecord.ItemNumber)) ||
                            (columnName == "ItemName" && String.IsNullOrEmpty(dataRecord.ItemName)) ||
                            (columnName == "QuantityOnHand" && String.IsNullOrEmpty(dataRecord.QuantityOnHand.ToString())) ||
                            (columnName == "CurrentValue" && String.IsNullOrEmpty(dataRecord.CurrentValue.ToString())) ||
                            (columnName == "ItemDescription" && String.IsNullOrEmpty(dataRecord.ItemDescription)) ||
                            (columnName == "AverageCost" && String.IsNullOrEmpty(dataRecord.AverageCost.ToString())) ||
                            (columnName == "BaseSellingPrice" && String.IsNullOrEmpty(dataRecord.BaseSellingPrice.ToString())) ||
                            (columnName == "SellingUnitOfMeasure" && String.IsNullOrEmpty(dataRecord.SellingUnitOfMeasure)) ||
                            (columnName == "LastPuchasedPrice" && String.IsNullOrEmpty(dataRecord.LastPuchasedPrice.ToString())) ||
                            (columnName == "BuyingUnitOfMeasure" && String.IsNullOrEmpty(dataRecord.BuyingUnitOfMeasure)) ||
                            (columnName == "StandardCost" && String.IsNullOrEmpty(dataRecord.StandardCost.ToString())) ||
                            (columnName == "AssetAccount" && String.IsNullOrEmpty(dataRecord.AssetAccount))
                            )
                        {
                            return;
                        }
                        // Chooses which part of the item window to show: ItemDescription gives
                        // general details, the selling price and unit give the selling price view,
                        // and the last purchased price, buying unit and standard cost give the
                        // buying price view; the other listed columns leave args null.
                        if (columnName == "ItemDescription")
                        { args = new Object[1] { InventoryItemDetailType.GeneralDetails }; }
                        if ((columnName == "BaseSellingPrice") || (columnName == "SellingUnitOfMeasure"))
                        { args = new Object[1] { InventoryItemDetailType.SellingPrice }; }
                        if ((columnName == "LastPuchasedPrice") || (columnName == "BuyingUnitOfMeasure") || (columnName == "StandardCost"))
                        { args = new Object[1] { InventoryItemDetailType.BuyingPrice }; }
                        break;

                    default:
                        return;
                }
 

                // Opens the item for editing by its ItemId, passing the detail type chosen above,
                // or null when none was chosen.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemPresentation, typeof(IItem), dataRecord.ItemId, EditMode.Edit, args);

            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Only an RFTextBlock header with drilldown turned on can open the account, so
                // other senders and disabled headers are ignored.
                var sender = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender;
                var command = sender as RFTextBlock;

                if ((command == null) || (!command.IsDrillDownEnabled))
                {
                    return;
                }
                
                RFInventoryValueReconciliationDataModel accModel = null;

                // Gets a data model from the group header; its AccountId identifies the account to
                // open.
                if (!GetDrilldownGroupHeader(drillDownArgs, out accModel))
                {
                    return;
                }

                // Opens the account in edit mode with no extra arguments.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.AccountPresentation, typeof(IAccount), accModel.AccountId, EditMode.Edit, null);
            }
        }

        /// <summary>
        /// Tells the base report whether a cell is clickable: a null or non-matching model is never
        /// clickable, and a listed column is clickable only when its value is non-empty.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var _dataModel = dataModel as RFInventoryValueReconciliationDataModel;

            if (_dataModel == null)
            {
                return false;
            }

            // Columns that are not listed here fall through to true, while OnReportDrilldown
            // returns without acting for any column outside its own list.
            switch (columnName)
            {
                case "ItemNumber":
                    if (String.IsNullOrEmpty(_dataModel.ItemNumber)) { return false; }
                    break;
                case "ItemName":
                    if (String.IsNullOrEmpty(_dataModel.ItemName)) { return false; }
                    break;
                case "QuantityOnHand":
                    if (String.IsNullOrEmpty(_dataModel.QuantityOnHand.ToString())) { return false; }
                    break;
                case "CurrentValue":
                    if (String.IsNullOrEmpty(_dataModel.CurrentValue.ToString())) { return false; }
                    break;
                case "ItemDescription":
                    if (String.IsNullOrEmpty(_dataModel.ItemDescription)) { return false; }
                    break;
                case "AverageCost":
                    if (String.IsNullOrEmpty(_dataModel.AverageCost.ToString())) { return false; }
                    break;
                case "BaseSellingPrice":
                    if (String.IsNullOrEmpty(_dataModel.BaseSellingPrice.ToString())) { return false; }
                    break;
                case "SellingUnitOfMeasure":
                    if (String.IsNullOrEmpty(_dataModel.SellingUnitOfMeasure)) { return false; }
                    break;
                case "LastPuchasedPrice":
                    if (String.IsNullOrEmpty(_dataModel.LastPuchasedPrice.ToString())) { return false; }
                    break;
                case "BuyingUnitOfMeasure":
                    if (String.IsNullOrEmpty(_dataModel.BuyingUnitOfMeasure)) { return false; }
                    break;
                case "StandardCost":
                    if (String.IsNullOrEmpty(_dataModel.StandardCost.ToString())) { return false; }
                    break;
                case "AssetAccount":
                    if (String.IsNullOrEmpty(_dataModel.AssetAccount)) { return false; }
                    break;
            }

            // Reached when the column has a value, or when the column is not one of those checked
            // above.
            return true;
        }
    }
}
