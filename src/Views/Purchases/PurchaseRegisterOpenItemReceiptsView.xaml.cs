/*
 * Builds the purchase register report of open item receipts: it fills group footer totals,
 * switches the sort fields of the value and price columns to match the currency choice, opens
 * item, purchase order or supplier card windows when a cell or group header is drilled into, and
 * sets the date range and custom column headers. The constructor subscribes every handler. The
 * Loaded handler must run before rows load, because the row handler writes to the column fields it
 * rebinds. Footer totals walk one, two or three levels of grouping depending on which footer
 * raises them, so each handler assumes a fixed nesting of groups.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    public partial class PurchaseRegisterOpenItemReceiptsView : ReportView
    {
        /// <summary>
        /// Typed view of the base DataViewModel; the `as` cast yields null when the view model is
        /// of another type, so callers that dereference it rely on the report being bound to this
        /// view model.
        /// </summary>
        private PurchaseRegisterOpenItemReceiptsDataViewModel PurchaseRegisterOpenItemReceiptsDataViewModel
        {
            get { return DataViewModel as PurchaseRegisterOpenItemReceiptsDataViewModel; }
        }

        public PurchaseRegisterOpenItemReceiptsView()
        {
            InitializeComponent();

            ItemTotalOrderedQuantity.Calc += ItemTotalOrderedQuantity_Calc;
            ItemTotalReceivedQuantity.Calc += ItemTotalReceivedQuantity_Calc;
            ItemTotalReceivedPrice.Calc += ItemTotalReceivedPrice_Calc;
            SupplierTotalReceivedPrice.Calc += SupplierTotalReceivedPrice_Calc;
            GrandTotalReceivedPrice.Calc += GrandTotalReceivedPrice_Calc;
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            Loaded += PurchasesRegisterDetailView_Loaded;
        }

        /// <summary>
        /// Replaces each designer column field with the entry in Columns that has the same binding
        /// path, so later sort-field changes are made on the instance held in Columns; First throws
        /// if no such entry exists.
        /// </summary>
        private void PurchasesRegisterDetailView_Loaded(object sender, RoutedEventArgs e)
        {
            colReceivedValue = Columns.First(a => a.BindingPathName == colReceivedValue.BindingPathName);
            colPrice = Columns.First(a => a.BindingPathName == colPrice.BindingPathName);
        }

        /// <summary>
        /// Runs for every row as it loads and sets the same two sort fields each time, so a change
        /// of the original-currency filter takes effect on the next rows loaded; rows whose item is
        /// not a receipt data model, such as placeholder rows, are skipped.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var dataModel = e.Row.Item as RFPurchaseRegisterOpenItemReceiptsDataModel;
            if (dataModel == null)
            {
                return;
            }

            // In original currency, sorting uses the foreign-amount properties, so the order
            // matches the amounts shown rather than the home-currency amounts.
            if (PurchaseRegisterOpenItemReceiptsDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency)
            {
                colReceivedValue.UseThisFieldForSorting = "ReceivedValueForeign";
                colPrice.UseThisFieldForSorting = "PriceForeign";
            }
            else
            {
                colReceivedValue.UseThisFieldForSorting = "ReceivedValue";
                colPrice.UseThisFieldForSorting = "Price";
            }
        }

        /// <summary>
        /// Item-level footer: the group's items must be data rows directly, because the Cast throws
        /// on nested subgroups. For a null or empty group, CalculationOutput is left as it was.
        /// </summary>
        private void ItemTotalOrderedQuantity_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            // The format shows at most six decimals, with no grouping separator and no trailing
            // zeros: 12.5 gives "12.5", 3 gives "3" and 0.1234567 gives "0.123457".
            e.CalculationOutput = e.Group.Items.Cast<RFPurchaseRegisterOpenItemReceiptsDataModel>().Sum(a => a.OrderedQuantity).ToString("####0.######");
        }

        private void ItemTotalReceivedQuantity_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            e.CalculationOutput = e.Group.Items.Cast<RFPurchaseRegisterOpenItemReceiptsDataModel>().Sum(a => a.ReceivedQuantity).ToString("####0.######");

        }

        /// <summary>
        /// Sums the home-currency ReceivedValue of the rows in one item group and formats it with
        /// the current culture's currency format ("c"); unlike the supplier and grand totals, it
        /// never switches to a foreign-currency amount.
        /// </summary>
        private void ItemTotalReceivedPrice_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal receivedValue = 0;

            receivedValue = e.Group.Items.Cast<RFPurchaseRegisterOpenItemReceiptsDataModel>().Sum(a => a.ReceivedValue);
            e.CalculationOutput = receivedValue.ToString("c");
        }

        /// <summary>
        /// Supplier footer: each item of the supplier group is itself a CollectionViewGroup (an
        /// item subgroup) whose items are data rows, so the sum walks two levels. Rows of 100 and
        /// 50 under one item and 25 under another give 175.
        /// </summary>
        private void SupplierTotalReceivedPrice_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0))
            {
                return;
            }

            decimal receivedValue = 0;
            // Holds the first row met; its currency stands for the whole supplier total.
            RFPurchaseRegisterOpenItemReceiptsDataModel item = null;
            foreach (var parentRoot in e.Group.Items)
            {
                foreach (var root in ((System.Windows.Data.CollectionViewGroup)parentRoot).Items)
                {
                    receivedValue += ((RFPurchaseRegisterOpenItemReceiptsDataModel)root).ReceivedValue;

                    if (item == null)
                    {
                        item = (RFPurchaseRegisterOpenItemReceiptsDataModel)root;
                    }
                }
            }

            // With multi-currency on and a currency on that first row, the whole sum is formatted
            // as an amount in that one currency; otherwise it falls back to the culture currency
            // format.
            if (RFDataViewModelFactory.UseMultiCurrency && item != null && item.Currency != null)
            {
                e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, receivedValue);
            }
            else
            {
                e.CalculationOutput = receivedValue.ToString("c");
            }
        }

        /// <summary>
        /// Grand total footer: the group nests three levels (top group, supplier subgroups, item
        /// subgroups, then rows). SetGroupVisibility runs first, and when it hides the footer panel
        /// the total is not computed at all.
        /// </summary>
        private void GrandTotalReceivedPrice_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if ((e.Group == null) || (e.Group.Items.Count == 0) || !SetGroupVisibility(e))
            {
                return;
            }

            decimal receivedValue = 0;
            // As in the supplier total, the first row's currency is used to format the full sum.
            RFPurchaseRegisterOpenItemReceiptsDataModel item = null;
            foreach (var parentRoot in e.Group.Items)
            {
                foreach (var parent in ((System.Windows.Data.CollectionViewGroup)parentRoot).Items)
                {
                    foreach (var root in ((System.Windows.Data.CollectionViewGroup)parent).Items)
                    {
                        receivedValue += ((RFPurchaseRegisterOpenItemReceiptsDataModel)root).ReceivedValue;

                        if (item == null)
                        {
                            item = (RFPurchaseRegisterOpenItemReceiptsDataModel)root;
                        }
                    }
                }
            }

            if (RFDataViewModelFactory.UseMultiCurrency && item != null && item.Currency != null)
            {
                e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, receivedValue);
            }
            else
            {
                e.CalculationOutput = receivedValue.ToString("c");
            }
        }

        /// <summary>
        /// Decides whether the grand total footer may show and applies that to the footer's visual
        /// parent. It returns true and makes the panel visible when multi-currency is off, or when
        /// amounts are in original currency and either exactly one currency filter or exactly one
        /// card filter is set. For any other filter state it collapses the panel and returns false.
        /// When no visual parent is found, visibility is left untouched and false is returned.
        /// </summary>
        private bool SetGroupVisibility(GroupFooterTextCalcEventArgs e)
        {
            var groupPanel = (e.Source as FooterItem).GetVisualParent();
            if (groupPanel != null)
            {
                // A single currency or a single card gives a currency for the total; with several,
                // a summed foreign amount would mix currencies.
                if (!RFDataViewModelFactory.UseMultiCurrency || ((PurchaseRegisterOpenItemReceiptsDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency && PurchaseRegisterOpenItemReceiptsDataViewModel.FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters != null && PurchaseRegisterOpenItemReceiptsDataViewModel.FilterPropertyProvider.PurchaseFilterGroup.CurrencyFilters.Count() == 1) ||
                                                                 (PurchaseRegisterOpenItemReceiptsDataViewModel.FilterPropertyProvider.IsUsingOriginalCurrency && PurchaseRegisterOpenItemReceiptsDataViewModel.FilterPropertyProvider.CardFilters != null && PurchaseRegisterOpenItemReceiptsDataViewModel.FilterPropertyProvider.CardFilters.Count() == 1)))
                {
                    groupPanel.Visibility = Visibility.Visible;
                    return true;
                }

                groupPanel.Visibility = Visibility.Collapsed;
                return false;
            }

            return false;
        }

        /// <summary>
        /// Handles a double click on a data cell or a group header and opens the matching record
        /// window; any other drilldown type or args class does nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // If its drilldown data (double click data cell), take record id from data model and set to new view
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFPurchaseRegisterOpenItemReceiptsDataModel dataModel = null;
                var columnPath = string.Empty;
                // Resolves which column was clicked and the row's data model; if that fails,
                // nothing opens.
                if (!GetDrilldownCellDetails((ReportDataRecordDrilldownEventArgs)drillDownArgs, out columnPath, out dataModel))
                    return;

                switch (columnPath)
                {
                    #region "Item details"
                    // The item number opens the item by ItemId in view mode; the other purchase
                    // columns below open the purchase order by RecordId instead.
                    case "ItemSummary.ItemNumber":
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.Item, typeof(IItem), dataModel.ItemId, EditMode.View);
                        break;
                    case "DateOccurred":
                    case "ViewCurrency":
                    case "PurchaseNo":
                    case "OrderedQuantity":
                    case "LineDescription":
                    case "ReceivedQuantity":
                    case "ViewReceivedValue":
                    case "ViewPrice":
                        // An empty line description is not drillable, matching
                        // IsCellDrilldownEnable, so the click is ignored.
                        if (columnPath == "LineDescription" && string.IsNullOrEmpty(dataModel.LineDescription))
                            break;

                        // The extra argument asks the purchase window to open as an order form.
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.Purchase, typeof(IPurchaseOrder), dataModel.RecordId, EditMode.View, new object[] { EnterPurchasesFormType.Order });
                        break;
                    #endregion

                    #region "Card details"
                    case "Supplier.CardID":
                    case "Supplier.CardName":
                    case "Supplier.CustomListValue1":
                    case "Supplier.CustomListValue2":
                    case "Supplier.CustomListValue3":
                    case "Supplier.CustomField1":
                    case "Supplier.CustomField2":
                    case "Supplier.CustomField3":
                        // Supplier columns need a supplier on the row; without one nothing opens.
                        if (dataModel.Supplier == null)
                            break;

                        // Identity columns open the card's main info page, and custom list or
                        // field columns open its additional info page. A click on an empty value
                        // of either kind opens nothing.
                        if ((columnPath == "Supplier.CardID" && !string.IsNullOrEmpty(dataModel.Supplier.CardID)) ||
                            (columnPath == "Supplier.CardName" && !string.IsNullOrEmpty(dataModel.Supplier.CardName)))
                        {
                            RFDataViewModelFactory.ShowCardDetailUIView(dataModel.CardId, CardType.Supplier, CardDetailType.CardInfo);
                        }
                        else if ((columnPath == "Supplier.CustomListValue1" && !string.IsNullOrEmpty(dataModel.Supplier.CustomListValue1)) ||
                            (columnPath == "Supplier.CustomListValue2" && !string.IsNullOrEmpty(dataModel.Supplier.CustomListValue2)) ||
                            (columnPath == "Supplier.CustomListValue3" && !string.IsNullOrEmpty(dataModel.Supplier.CustomListValue3)) ||
                            (columnPath == "Supplier.CustomField1" && !string.IsNullOrEmpty(dataModel.Supplier.CustomField1)) ||
                            (columnPath == "Supplier.CustomField2" && !string.IsNullOrEmpty(dataModel.Supplier.CustomField2)) ||
                            (columnPath == "Supplier.CustomField3" && !string.IsNullOrEmpty(dataModel.Supplier.CustomField3)))
                        {
                            RFDataViewModelFactory.ShowCardDetailUIView(dataModel.CardId, CardType.Supplier, CardDetailType.AdditionalInfo);
                        }

                        break;
                    #endregion

                    default:
                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Only a drill-enabled RFTextBlock in the header can trigger drilldown; any other
                // sender, or a disabled block, is ignored.
                var textBlock = ((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as RFTextBlock;

                if (textBlock == null || !textBlock.IsDrillDownEnabled)
                    return;

                RFPurchaseRegisterOpenItemReceiptsDataModel dataModel = null;
                // Fetches a representative data row of the clicked group, whose CardId or ItemId
                // identifies what to open.
                if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
                    return;

                // A header grouped by a card data model is a supplier group; any other header is
                // treated as an item group.
                if (((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).GroupByItem is RFCardDataModel)
                {
                    RFDataViewModelFactory.ShowCardDetailUIView(dataModel.CardId, CardType.Supplier, CardDetailType.CardInfo);
                }
                else
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Item, typeof(IItem), dataModel.ItemId, EditMode.View);
                }
            }
        }

        /// <summary>
        /// Tells the base view whether a cell should act as a drilldown link. The case lists must
        /// stay in step with OnReportDrilldown so that a cell marked drillable actually opens
        /// something. Unknown columns and rows of another type are not drillable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFPurchaseRegisterOpenItemReceiptsDataModel dataModelChild = dataModel as RFPurchaseRegisterOpenItemReceiptsDataModel;
            if (dataModelChild == null)
            {
                return false;
            }

            switch (columnName)
            {
                #region "Item details"
                case "DateOccurred":
                case "ViewCurrency":
                case "PurchaseNo":
                case "ItemSummary.ItemNumber":
                case "OrderedQuantity":
                case "LineDescription":
                case "ReceivedQuantity":
                case "ViewReceivedValue":
                case "ViewPrice":
                    // An empty line description has nothing to open, so that cell is not a link.
                    if (columnName == "LineDescription" && string.IsNullOrEmpty(dataModelChild.LineDescription))
                        return false;

                    return true;
                #endregion

                #region "Other parameters"
                case "Supplier.CardID":
                case "Supplier.CardName":
                case "Supplier.CustomListValue1":
                case "Supplier.CustomListValue2":
                case "Supplier.CustomListValue3":
                case "Supplier.CustomField1":
                case "Supplier.CustomField2":
                case "Supplier.CustomField3":
                    // Supplier columns are drillable only with a supplier present and a non-empty
                    // value in the clicked field; CardName is not tested here and stays drillable
                    // whenever a supplier exists.
                    if (dataModelChild.Supplier == null)
                        return false;

                    if ((columnName == "Supplier.CardID" && string.IsNullOrEmpty(dataModelChild.Supplier.CardID)) ||
                        (columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(dataModelChild.Supplier.CustomListValue1)) ||
                        (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(dataModelChild.Supplier.CustomListValue2)) ||
                        (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(dataModelChild.Supplier.CustomListValue3)) ||
                        (columnName == "Supplier.CustomField1" && string.IsNullOrEmpty(dataModelChild.Supplier.CustomField1)) ||
                        (columnName == "Supplier.CustomField2" && string.IsNullOrEmpty(dataModelChild.Supplier.CustomField2)) ||
                        (columnName == "Supplier.CustomField3" && string.IsNullOrEmpty(dataModelChild.Supplier.CustomField3)))
                        return false;

                    return true;
                #endregion

                default:
                    return false;
            }
        }

        /// <summary>
        /// Fills the report header fields. The date range is shown only when both StartDate and
        /// EndDate have values, so a half-open range leaves it unset.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel != null)
            {
                if (PurchaseRegisterOpenItemReceiptsDataViewModel.StartDate.HasValue && PurchaseRegisterOpenItemReceiptsDataViewModel.EndDate.HasValue)
                {
                    SetReportDateRangeField(PurchaseRegisterOpenItemReceiptsDataViewModel.StartDate.Value, PurchaseRegisterOpenItemReceiptsDataViewModel.EndDate.Value);
                }
            }

            // The custom list and custom field column headers take their text from the configured
            // labels; indexes 0 to 2 map to the first, second and third column of each kind.
            CardCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(3, 0).ListName;
            CardCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(3, 1).ListName;
            CardCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(3, 2).ListName;
            CardCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(3, 0);
            CardCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(3, 1);
            CardCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(3, 2);
        }
    }
}
