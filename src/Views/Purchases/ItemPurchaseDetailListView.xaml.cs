/*
 * Drives a purchase report list of item purchase detail rows: it decides which cells and group
 * headers can be drilled into, and opens the matching window. Drilldown targets are the purchase
 * transaction, the location, the find-transactions table or a tab of the inventory item window,
 * and all of them are opened through RFDataViewModelFactory. Group footers for the item and
 * supplier groupings get a label from the group's first detail row. They also get quantity and
 * amount totals, which Sum builds by walking nested CollectionViewGroups down to the detail rows.
 * IsCellDrilldownEnable and OnReportDrilldown apply the same column lists and emptiness checks, so
 * a column must be kept in step in both. The base report overrides set the date range, the custom
 * field and list column headers, and the visibility of the supplier and grand total groups from
 * the data view properties.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Properties;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.UI.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    public partial class ItemPurchaseDetailListView : ReportView
    {
        /// <summary>
        /// Totals one numeric field over every detail row under a group, however deeply the group
        /// is nested. For example, a group holding subgroup A with rows of quantity 2 and 3, and
        /// subgroup B with one row of quantity 5, returns 10 for "LineQuantity".
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            // A null or empty group yields zero, so footers of empty groups show a zero total
            // rather than failing.
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            var entry = default(decimal);

            foreach (var item in group.Items)
            {
                // Nested groups are summed recursively and their result is added here; the
                // continue keeps the group object itself from reaching the detail-row checks
                // below.
                if (item is CollectionViewGroup)
                {
                    entry += Sum(item as CollectionViewGroup, fieldName);
                    continue;
                }

                // Items that are neither groups nor detail rows contribute nothing.
                if (!(item is RFItemPurchasesDetailDataModel))
                {
                    continue;
                }

                // Only two field names are recognised: "LineAmount" reads PurchaseAmount and
                // "LineQuantity" reads Quantity. Any other name adds nothing, so the result is
                // zero.
                if (fieldName == "LineAmount")
                {
                    entry += (item as RFItemPurchasesDetailDataModel).PurchaseAmount;
                }
                else if (fieldName == "LineQuantity")
                {
                    entry += (item as RFItemPurchasesDetailDataModel).Quantity;
                }
            }
            return entry;
        }
        #region Overrides

        /// <summary>
        /// Handles a click on a report cell or a group header. Record clicks are routed by the
        /// clicked column's property name, and a case either returns early after opening an
        /// inventory item tab or falls through to the single ShowUIWindow call with the chosen view
        /// type, entity type, record id and arguments. Clicks on an empty value return without
        /// opening anything.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFItemPurchasesDetailDataModel dataModel;
                string propertyName;
                // If the base class cannot supply the clicked property name and its detail row,
                // nothing happens.
                if (!GetDrilldownCellDetails(drillDownArgs, out propertyName, out dataModel)) return;

                // The purchase record id is the default target; only the location cases replace it
                // with the row's LocationId.
                object recordId = dataModel.RecordId;

                // type and args stay null unless a case sets them. viewType is assigned on every
                // path that reaches ShowUIWindow, which the compiler requires because it has no
                // initial value.
                Type type = null;
                UIViewType viewType;
                object[] args = null;

                switch (propertyName)
                {
                    // Every column in this group opens the purchase transaction itself in view
                    // mode, as long as the clicked value is present.
                    case "EventId":
                    case "Comment":
                    case "DueDate":
                    case "DateOccurred":
                    case "DatePromised":
                    case "Job.SubJobOf":
                    case "Status":
                    case "SupplierInvNo":
                    case "SupplierNotes":
                    case "AppliedAmount":
                    case "ShipToAddress":
                    case "LineTaxAmount":
                    case "Job.StartDate":
                    case "Term":
                    case "Memo":
                    case "SupplierCreditLimit":
                    case "SupplierTaxIdNumber":
                    case "LinePercentDiscount":
                    case "IncFreightTaxAmount":
                    case "SupplierVolumeDiscount":
                    case "SupplierCardIdentifier":
                    case "ItemSupplierItemNumber":
                    case "Job.LinkedCustomerName":
                    case "BalanceDue":
                    case "FreightTaxCode":
                    case "PurchaseAmount":
                    case "LineUnitAmount":
                    case "Job.Identifier":
                    case "Job.StatusText":
                    case "ShippingMethodDescription":
                    case "SupplierCardName":
                    case "Job.Reimbursable":
                    case "ReceivedQuantity":
                    case "SupplierAddress1.Address":
                    case "SupplierAddress1.Phone1":
                    case "LineUnitAmountInclusive":
                    case "SupplierAddress1.ContactName":
                    case "Quantity":
                    case "Job.Name":
                    case "LineTaxCode":
                    case "Job.Contact":
                    case "Job.EndDate":
                    case "Job.Manager":
                    case "ItemQuantityOnHand":
                    case "LineDescription":
                    case "Job.Description":
                    case "LineTotalAmount":
                    case "Job.PercentCompleted":
                    case "LineImportDutyAmount":
                        // Mirrors the emptiness checks in IsCellDrilldownEnable: strings count as
                        // empty when null or "", nullable values when null, and Job or
                        // SupplierAddress1 sub-properties also count as empty when the parent
                        // object is null. Columns not tested here, such as Quantity or BalanceDue,
                        // open the transaction for any row.
                        if ((propertyName == "DatePromised" && dataModel.DatePromised == null) ||
                            (propertyName == "SupplierInvNo" && string.IsNullOrEmpty(dataModel.SupplierInvNo)) ||
                            (propertyName == "Term" && dataModel.Term == null) ||
                            (propertyName == "SupplierTaxIdNumber" && string.IsNullOrEmpty(dataModel.SupplierTaxIdNumber)) ||
                            (propertyName == "Memo" && string.IsNullOrEmpty(dataModel.Memo)) ||
                            (propertyName == "Comment" && string.IsNullOrEmpty(dataModel.Comment)) ||
                            (propertyName == "DueDate" && dataModel.DueDate == null) ||
                            (propertyName == "ShipToAddress" && string.IsNullOrEmpty(dataModel.ShipToAddress)) ||
                            (propertyName == "SupplierCardIdentifier" && string.IsNullOrEmpty(dataModel.SupplierCardIdentifier)) ||
                            (propertyName == "SupplierCardName" && string.IsNullOrEmpty(dataModel.SupplierCardName)) ||
                            (propertyName == "SupplierNotes" && string.IsNullOrEmpty(dataModel.SupplierNotes)) ||
                            (propertyName == "SupplierAddress1.Address" && (dataModel.SupplierAddress1 == null || string.IsNullOrEmpty(dataModel.SupplierAddress1.Address))) ||
                            (propertyName == "SupplierAddress1.Phone1" && (dataModel.SupplierAddress1 == null || string.IsNullOrEmpty(dataModel.SupplierAddress1.Phone1))) ||
                            (propertyName == "SupplierAddress1.ContactName" && (dataModel.SupplierAddress1 == null || string.IsNullOrEmpty(dataModel.SupplierAddress1.ContactName))) ||
                            (propertyName == "LineTaxCode" && string.IsNullOrEmpty(dataModel.LineTaxCode)) ||
                            (propertyName == "ReceivedQuantity" && dataModel.ReceivedQuantity == null) ||
                            (propertyName == "ItemSupplierItemNumber" && string.IsNullOrEmpty(dataModel.ItemSupplierItemNumber)) ||
                            (propertyName == "ItemQuantityOnHand" && dataModel.ItemQuantityOnHand == null) ||
                            (propertyName == "LineDescription" && string.IsNullOrEmpty(dataModel.LineDescription)) ||
                            (propertyName == "Job.Identifier" && (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Identifier))) ||
                            (propertyName == "Job.SubJobOf" && (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.SubJobOf))) ||
                            (propertyName == "Job.Name" && (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Name))) ||
                            (propertyName == "Job.Description" && (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Description))) ||
                            (propertyName == "Job.Contact" && (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Contact))) ||
                            (propertyName == "Job.PercentCompleted" && dataModel.Job == null) ||
                            (propertyName == "Job.StartDate" && (dataModel.Job == null || !dataModel.Job.StartDate.HasValue)) ||
                            (propertyName == "Job.EndDate" && (dataModel.Job == null || !dataModel.Job.EndDate.HasValue)) ||
                            (propertyName == "Job.Manager" && (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.Manager))) ||
                            (propertyName == "Job.LinkedCustomerName" && (dataModel.Job == null || string.IsNullOrEmpty(dataModel.Job.LinkedCustomerName))) ||
                            (propertyName == "Job.StatusText" && dataModel.Job == null) ||
                            (propertyName == "Job.Reimbursable" && dataModel.Job == null) ||
                            (propertyName == "ShippingMethodDescription" && string.IsNullOrEmpty(dataModel.ShippingMethodDescription)) ||
                            (propertyName == "CategoryIdentifier" && string.IsNullOrEmpty(dataModel.CategoryIdentifier)))
                        {
                            return;
                        }

                        viewType = UIViewType.Purchase_DetailView;
                        // The report status picks the entity interface for the detail window. The
                        // three estimate/propose statuses share IPurchaseEvent. Any status not
                        // listed leaves type null, and null is what gets passed on.
                        switch (dataModel.Status)
                        {
                            case PurchaseReportStatus.EstimateOrder:
                            case PurchaseReportStatus.EstimateReturn:
                            case PurchaseReportStatus.ProposeOrder:
                                type = typeof(VALNEVIK.Huxley.API.Entities.IPurchaseEvent);
                                break;
                            case PurchaseReportStatus.Order:
                                type = typeof(VALNEVIK.Huxley.API.Entities.IPurchaseOrder);
                                break;
                            case PurchaseReportStatus.Quote:
                                type = typeof(VALNEVIK.Huxley.API.Entities.IPurchaseQuote);
                                break;
                        }

                        break;
                    // A discount amount opens the find-transactions table filtered to this
                    // purchase's record id, with the filter and the Purchase search type passed as
                    // window arguments. The entity type is the row's own runtime type.
                    case "DiscountAmount":
                        viewType = UIViewType.FindTransactionTableView;
                        type = dataModel.GetType();
                        var searchFilter = new FindTransactionsSearchFilter();
                        searchFilter.InvoiceID = dataModel.RecordId;
                        args = new object[] { searchFilter, FindTransactionsType.Purchase };
                        break;
                    // A location click is ignored when the clicked location text is empty.
                    case "LocationName":
                    case "LocationIdentifier":
                        if ((propertyName == "LocationIdentifier" && string.IsNullOrEmpty(dataModel.LocationIdentifier)) || (propertyName == "LocationName" && string.IsNullOrEmpty(dataModel.LocationName)))
                        {
                            return;
                        }

                        // Opens the location window keyed by LocationId instead of the purchase
                        // record id.
                        viewType = UIViewType.Purchses_Locations;
                        type = typeof(VALNEVIK.Huxley.API.Entities.ILocation);
                        recordId = dataModel.LocationId;
                        break;

                    // These item columns open the inventory item window directly on the purchasing
                    // tab and return, so the ShowUIWindow call at the end is not reached.
                    case "ItemBuyingUom":
                    case "ItemStandardCost":
                    case "ItemLastPurchasePrice":
                        if ((propertyName == "ItemBuyingUom" && string.IsNullOrEmpty(dataModel.ItemBuyingUom)))
                        {
                            return;
                        }
                        RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, (InventoryItemDetailType.Item_PurchasingTab));
                        return;

                    // Selling price and selling unit open the item's selling tab; an empty selling
                    // unit opens nothing.
                    case "ItemSalePrice":
                    case "ItemSellingUom":
                        if ((propertyName == "ItemSellingUom" && string.IsNullOrEmpty(dataModel.ItemSellingUom)))
                        {
                            return;
                        }
                        RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, (InventoryItemDetailType.Item_SellingTab));
                        return;

                    // Cost columns have no emptiness check and always open the item's standard
                    // tab.
                    case "ItemLastCost":
                    case "ItemAverageCost":
                        RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, (InventoryItemDetailType.Item_StandardTab));
                        return;

                    // Custom field and list columns, and the item description, open the item's
                    // custom tab only when the clicked value is non-empty.
                    case "ItemCustomField1":
                    case "ItemCustomField2":
                    case "ItemCustomField3":
                    case "ItemDescription":
                    case "ItemCustomList1":
                    case "ItemCustomList2":
                    case "ItemCustomList3":
                        if ((propertyName == "ItemDescription" && string.IsNullOrEmpty(dataModel.ItemDescription)) ||
                            (propertyName == "ItemCustomList1" && string.IsNullOrEmpty(dataModel.ItemCustomList1)) ||
                            (propertyName == "ItemCustomList2" && string.IsNullOrEmpty(dataModel.ItemCustomList2)) ||
                            (propertyName == "ItemCustomList3" && string.IsNullOrEmpty(dataModel.ItemCustomList3)) ||
                            (propertyName == "ItemCustomField1" && string.IsNullOrEmpty(dataModel.ItemCustomField1)) ||
                            (propertyName == "ItemCustomField2" && string.IsNullOrEmpty(dataModel.ItemCustomField2)) ||
                            (propertyName == "ItemCustomField3" && string.IsNullOrEmpty(dataModel.ItemCustomField3)))
                        {
                            return;
                        }
                        RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, (InventoryItemDetailType.Item_CustomTab));
                        return;

                    // Columns not listed anywhere above are not drillable, and a click on them
                    // does nothing.
                    default:
                        return;
                }

                // Reached only by the purchase, discount and location cases, each of which has set
                // viewType.
                RFDataViewModelFactory.ShowUIWindow(viewType, type, recordId, EditMode.View, args);
            }

            // Group header clicks are handled separately from record clicks; only one of the two
            // branches can match a given event.
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // The as cast leaves groupItem null for any other group header model, and the
                // branch then does nothing.
                var groupItem = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).GroupByItem as RFItemPurchasesGroupingDataModel;
                if (groupItem != null)
                {
                    RFItemPurchasesSummaryDataModel dataModel;
                    // The summary row behind the header supplies the ItemId; without it the click
                    // is ignored.
                    if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel)) return;
                    // Only item groupings act on a header click; other groupings do nothing.
                    if (groupItem.GroupedBy == RFItemPurchasesGroupingDataModel.GroupBy.Item)
                    {
                        // Item group headers open the inventory item window on its standard tab.
                        RFDataViewModelFactory.ShowInventoryItemDetailUIView(dataModel.ItemId, (InventoryItemDetailType.Item_StandardTab));
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a cell is shown as drillable. Anything that is not a detail row is
        /// refused, and so is a column not listed here. A listed column is refused when its value
        /// is empty, using the same rules OnReportDrilldown applies before it opens a window.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var detailDataModel = dataModel as RFItemPurchasesDetailDataModel;
            // Group rows and other non-detail objects are never drillable.
            if (detailDataModel == null) return false;

            switch (columnName)
            {
                case "EventId":
                case "Comment":
                case "DueDate":
                case "DateOccurred":
                case "DatePromised":
                case "Job.SubJobOf":
                case "Status":
                case "SupplierInvNo":
                case "SupplierNotes":
                case "AppliedAmount":
                case "ShipToAddress":
                case "LineTaxAmount":
                case "Job.StartDate":
                case "Term":
                case "Memo":
                case "SupplierCreditLimit":
                case "SupplierTaxIdNumber":
                case "LinePercentDiscount":
                case "IncFreightTaxAmount":
                case "SupplierVolumeDiscount":
                case "SupplierCardIdentifier":
                case "ItemSupplierItemNumber":
                case "Job.LinkedCustomerName":
                case "BalanceDue":
                case "FreightTaxCode":
                case "PurchaseAmount":
                case "LineUnitAmount":
                case "Job.Identifier":
                case "Job.StatusText":
                case "ShippingMethodDescription":
                case "SupplierCardName":
                case "Job.Reimbursable":
                case "ReceivedQuantity":
                case "SupplierAddress1.Address":
                case "SupplierAddress1.Phone1":
                case "LineUnitAmountInclusive":
                case "SupplierAddress1.ContactName":
                case "Quantity":
                case "Job.Name":
                case "LineTaxCode":
                case "Job.Contact":
                case "Job.EndDate":
                case "Job.Manager":
                case "ItemQuantityOnHand":
                case "LineDescription":
                case "Job.Description":
                case "LineTotalAmount":
                case "Job.PercentCompleted":
                case "LineImportDutyAmount":
                    // The same emptiness checks as the purchase-transaction case of
                    // OnReportDrilldown. Unlisted columns in this group, such as the amount and
                    // quantity columns, are enabled for any detail row.
                    if ((columnName == "DatePromised" && detailDataModel.DatePromised == null) ||
                        (columnName == "SupplierInvNo" && string.IsNullOrEmpty(detailDataModel.SupplierInvNo)) ||
                        (columnName == "Term" && detailDataModel.Term == null) ||
                        (columnName == "SupplierTaxIdNumber" && string.IsNullOrEmpty(detailDataModel.SupplierTaxIdNumber)) ||
                        (columnName == "Memo" && string.IsNullOrEmpty(detailDataModel.Memo)) ||
                        (columnName == "Comment" && string.IsNullOrEmpty(detailDataModel.Comment)) ||
                        (columnName == "DueDate" && detailDataModel.DueDate == null) ||
                        (columnName == "ShipToAddress" && string.IsNullOrEmpty(detailDataModel.ShipToAddress)) ||
                        (columnName == "SupplierCardIdentifier" && string.IsNullOrEmpty(detailDataModel.SupplierCardIdentifier)) ||
                        (columnName == "SupplierCardName" && string.IsNullOrEmpty(detailDataModel.SupplierCardName)) ||
                        (columnName == "SupplierNotes" && string.IsNullOrEmpty(detailDataModel.SupplierNotes)) ||
                        (columnName == "SupplierAddress1.Address" && (detailDataModel.SupplierAddress1 == null || string.IsNullOrEmpty(detailDataModel.SupplierAddress1.Address))) ||
                        (columnName == "SupplierAddress1.Phone1" && (detailDataModel.SupplierAddress1 == null || string.IsNullOrEmpty(detailDataModel.SupplierAddress1.Phone1))) ||
                        (columnName == "SupplierAddress1.ContactName" && (detailDataModel.SupplierAddress1 == null || string.IsNullOrEmpty(detailDataModel.SupplierAddress1.ContactName))) ||
                        (columnName == "LineTaxCode" && string.IsNullOrEmpty(detailDataModel.LineTaxCode)) ||
                        (columnName == "ReceivedQuantity" && detailDataModel.ReceivedQuantity == null) ||
                        (columnName == "ItemSupplierItemNumber" && string.IsNullOrEmpty(detailDataModel.ItemSupplierItemNumber)) ||
                        (columnName == "ItemQuantityOnHand" && detailDataModel.ItemQuantityOnHand == null) ||
                        (columnName == "LineDescription" && string.IsNullOrEmpty(detailDataModel.LineDescription)) ||
                        (columnName == "Job.Identifier" && (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Identifier))) ||
                        (columnName == "Job.SubJobOf" && (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.SubJobOf))) ||
                        (columnName == "Job.Name" && (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Name))) ||
                        (columnName == "Job.Description" && (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Description))) ||
                        (columnName == "Job.Contact" && (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Contact))) ||
                        (columnName == "Job.PercentCompleted" && detailDataModel.Job == null) ||
                        (columnName == "Job.StartDate" && (detailDataModel.Job == null || !detailDataModel.Job.StartDate.HasValue)) ||
                        (columnName == "Job.EndDate" && (detailDataModel.Job == null || !detailDataModel.Job.EndDate.HasValue)) ||
                        (columnName == "Job.Manager" && (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.Manager))) ||
                        (columnName == "Job.LinkedCustomerName" && (detailDataModel.Job == null || string.IsNullOrEmpty(detailDataModel.Job.LinkedCustomerName))) ||
                        (columnName == "Job.StatusText" && detailDataModel.Job == null) ||
                        (columnName == "Job.Reimbursable" && detailDataModel.Job == null) ||
                        (columnName == "ShippingMethodDescription" && string.IsNullOrEmpty(detailDataModel.ShippingMethodDescription)))
                        return false;
                    break;
                case "LocationName":
                case "LocationIdentifier":
                    // Location cells also require a LocationId, since the location window is keyed
                    // by it; the text checks below then refuse an empty identifier or name.
                    if (!detailDataModel.LocationId.HasValue) return false;
                    if (columnName == "LocationIdentifier" && string.IsNullOrEmpty(detailDataModel.LocationIdentifier) ||
                        columnName == "LocationName" && string.IsNullOrEmpty(detailDataModel.LocationName))
                        return false;
                    break;
                case "ItemLastCost":
                case "ItemBuyingUom":
                case "ItemSalePrice":
                case "ItemSellingUom":
                case "ItemStandardCost":
                case "ItemCustomField1":
                case "ItemCustomField2":
                case "ItemCustomField3":
                case "ItemDescription":
                case "ItemAverageCost":
                case "ItemCustomList1":
                case "ItemCustomList2":
                case "ItemCustomList3":
                case "ItemLastPurchasePrice":
                    // Because && binds tighter than ||, the unparenthesised ItemDescription clause
                    // behaves like the others. The cost and price columns in this group have no
                    // check, so they are enabled for every detail row.
                    if ((columnName == "ItemBuyingUom" && string.IsNullOrEmpty(detailDataModel.ItemBuyingUom)) ||
                        (columnName == "ItemSellingUom" && string.IsNullOrEmpty(detailDataModel.ItemSellingUom)) ||
                        columnName == "ItemDescription" && string.IsNullOrEmpty(detailDataModel.ItemDescription) ||
                        (columnName == "ItemCustomList1" && string.IsNullOrEmpty(detailDataModel.ItemCustomList1)) ||
                        (columnName == "ItemCustomList2" && string.IsNullOrEmpty(detailDataModel.ItemCustomList2)) ||
                        (columnName == "ItemCustomList3" && string.IsNullOrEmpty(detailDataModel.ItemCustomList3)) ||
                        (columnName == "ItemCustomField1" && string.IsNullOrEmpty(detailDataModel.ItemCustomField1)) ||
                        (columnName == "ItemCustomField2" && string.IsNullOrEmpty(detailDataModel.ItemCustomField2)) ||
                        (columnName == "ItemCustomField3" && string.IsNullOrEmpty(detailDataModel.ItemCustomField3)))
                        return false;
                    break;

                // Discount amount is always drillable, with no emptiness check.
                case "DiscountAmount":
                    break;

                // Every column not named in a case is refused.
                default:
                    return false;
            }

            return true;
        }


        #endregion

        #region Private Variables

        /// <summary>
        /// Typed view of the base DataViewModel; it is null whenever that model is missing or of
        /// another type, so callers must check it.
        /// </summary>
        private ItemPurchaseDetailDataViewModel ItemPurchaseDetailDataViewModel
        {
            get
            {
                return DataViewModel as ItemPurchaseDetailDataViewModel;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the view and wires the footer calculations.
        /// </summary>
        public ItemPurchaseDetailListView()
        {
            // InitializeComponent must run first because it creates the named columns and footer
            // elements that the next lines use.
            InitializeComponent();
            InitializeReportColumnHeaders();

            // Item and supplier (card) footers each get their own label handler, since their group
            // shapes differ.
            Item_Text.Calc += Item_Text_Calc;
            Card_Text.Calc += Card_Text_Calc;
            // The quantity and amount handlers are shared by both groupings, because Sum walks any
            // depth of nesting.
            Item_QtyTotal.Calc += QtyTotal_Calc;
            Item_AmtTotal.Calc += AmtTotal_Calc;

            Card_QtyTotal.Calc += QtyTotal_Calc;
            Card_AmtTotal.Calc += AmtTotal_Calc;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Set the tax related column headers from the localised texts
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            // Each tax-related header is replaced only when the localised lookup returns text;
            // otherwise the header set in the markup is kept.
            var taxHeaderName = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCode_String");
            if (!string.IsNullOrEmpty(taxHeaderName))
            {
                taxColumn.Header = taxHeaderName;
            }

            var taxAmountHeaderName = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxAmount");
            if (!string.IsNullOrEmpty(taxAmountHeaderName))
            {
                taxAmtColumn.Header = taxAmountHeaderName;
            }

            var taxIdHeaderName = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
            if (!string.IsNullOrEmpty(taxIdHeaderName))
            {
                taxIdColumn.Header = taxIdHeaderName;
            }

            var incPriceHeaderName = RFLocalisationUtil.GetRFLocalisedText("Report_PurchaseItem_IncTaxPrice");
            if (!string.IsNullOrEmpty(incPriceHeaderName))
            {
                incTaxPriceColumn.Header = incPriceHeaderName;
            }

            var incTaxTotalHeaderName = RFLocalisationUtil.GetRFLocalisedText("Report_PurchaseItem_IncTaxTotal");
            if (!string.IsNullOrEmpty(incTaxTotalHeaderName))
            {
                incTaxTotalColumn.Header = incTaxTotalHeaderName;
            }
        }
        #endregion

        #region Footer Calculation Methods

        /// <summary>
        /// Builds the item group footer label. It expects the item group's first child to be a
        /// nested group whose first child is a detail row, and it takes the item name from that
        /// row.
        /// </summary>
        private void Item_Text_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // An empty or missing group leaves CalculationOutput untouched.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            // If the item group holds detail rows directly instead of a subgroup, the cast yields
            // null and no label is set.
            var groupItem = e.Group.Items[0] as CollectionViewGroup;
            if (groupItem == null || groupItem.Items.Count == 0)
            {
                return;
            }

            var dataModel = groupItem.Items[0] as RFItemPurchasesDetailDataModel;
            if (dataModel == null)
            {
                return;
            }

            // For example, a first row whose ItemName is "Widget" gives "Widget Total:".
            e.CalculationOutput = $"{dataModel.ItemName} Total:";
        }

        /// <summary>
        /// Builds the supplier footer label from the first detail row, which must sit directly in
        /// the group. A nested group there gives no label.
        /// </summary>
        private void Card_Text_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            var dataModel = e.Group.Items[0] as RFItemPurchasesDetailDataModel;
            if (dataModel == null)
            {
                return;
            }

            e.CalculationOutput = $"{dataModel.SupplierCardName} Total:";
        }

        /// <summary>
        /// Footer quantity total: the recursive sum of Quantity over the group's rows, formatted
        /// through QuantityConverter.
        /// </summary>
        private void QtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var qty = Sum(e.Group, "LineQuantity");
            e.CalculationOutput = QuantityConverter.Convert(qty, null);
        }

        /// <summary>
        /// Footer amount total: the recursive sum of PurchaseAmount over the group's rows.
        /// </summary>
        private void AmtTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var amt = Sum(e.Group, "LineAmount");
            // The "c" format string renders the decimal as currency in the current culture.
            e.CalculationOutput = amt.ToString("c");
        }

        #endregion

        #region Report Base Methods Overridden
        /// <summary>
        /// Fills the report's header fields and the custom column headers.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (ItemPurchaseDetailDataViewModel != null)
            {
                // The date range field is set only when both the start and the end date are
                // present; with either one missing, it is left as is.
                if (ItemPurchaseDetailDataViewModel.StartDate != null && ItemPurchaseDetailDataViewModel.EndDate != null)
                {
                    SetReportDateRangeField(ItemPurchaseDetailDataViewModel.StartDate.Value,
                        ItemPurchaseDetailDataViewModel.EndDate.Value);
                }
            }

            // The custom list headers take the ListName of the detail-table custom labels one to
            // three. They are set whether or not the typed view model is available.
            this.ItemCustomList1.Header =
                RFDataViewModelFactory.GetCustomLabel((int)
                    (CustomListTableIdType.Detail),
                    (int)(CustomFieldListNumber.One)).ListName;
            this.ItemCustomList2.Header =
                RFDataViewModelFactory.GetCustomLabel((int)
                    (CustomListTableIdType.Detail),
                    (int)(CustomFieldListNumber.Two)).ListName;
            this.ItemCustomList3.Header =
                RFDataViewModelFactory.GetCustomLabel((int)
                    (CustomListTableIdType.Detail),
                    (int)(CustomFieldListNumber.Three)).ListName;
            // The custom field headers use the field labels for the same table and numbers.
            this.ItemCustomField1.Header =
                RFDataViewModelFactory.GetCustomFieldLabel((int)
                    (CustomListTableIdType.Detail),
                    (int)(CustomFieldListNumber.One));
            this.ItemCustomField2.Header =
                RFDataViewModelFactory.GetCustomFieldLabel((int)
                    (CustomListTableIdType.Detail),
                    (int)(CustomFieldListNumber.Two));
            this.ItemCustomField3.Header =
                RFDataViewModelFactory.GetCustomFieldLabel((int)
                    (CustomListTableIdType.Detail),
                    (int)(CustomFieldListNumber.Three));
        }

        /// <summary>
        /// Applies the print options to the report groups whenever the data context changes.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handler runs first, before the typed properties are read.
            base.OnViewDataContextChanged(e);

            // Group visibility is changed only when the properties are of the item purchase detail
            // type.
            var dataViewProperties = ItemPurchaseDetailDataViewModel.ReportDataViewProperties as ItemPurchaseDetailDataViewProperties;
            if (dataViewProperties != null)
            {
                // SingleOrDefault throws if more than one group uses the same property name, so
                // each name must appear at most once. The header and the footer of the supplier
                // group are shown or collapsed together by PrintCardTotals.
                var tempGroup = Groups.SingleOrDefault(g => g.PropertyName == "SupplierId");
                if (tempGroup != null)
                    tempGroup.GroupHeaderVisiblity = tempGroup.GroupFooterVisiblity = dataViewProperties.PrintCardTotals
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                
                // Only the grand total footer follows ShowGrandTotal; its header visibility is
                // left unchanged.
                tempGroup = Groups.SingleOrDefault(g => g.PropertyName == "GrandTotal");
                if (tempGroup != null)
                    tempGroup.GroupFooterVisiblity = dataViewProperties.ShowGrandTotal ? Visibility.Visible : Visibility.Collapsed;

                // Called after both visibility values have been assigned, and only when the
                // properties were found.
                UpdateGroupStyles(false);
            }
        }

        #endregion
    }
}
