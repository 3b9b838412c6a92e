/*
 * Drives a supplier purchase detail report view. It sets localized headers on the tax columns,
 * wires the group footer calculators, and builds the report's grouping levels from the view
 * properties. Footer totals walk nested CollectionViewGroups down to detail rows and sum quantity,
 * amount, tax or total fields. When multi-currency is on, those sums are formatted in the currency
 * of the group's first detail row; otherwise they use plain currency format. Each row's
 * original-currency flag is copied from the filter as the row loads, and the amount footers read
 * it back later. Clicking a cell or group header opens the matching transaction, point-of-sale,
 * location, item or supplier card window, and IsCellDrilldownEnable applies the same column rules
 * to decide which cells can be clicked.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Enums;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierPurchaseDetailListView.xaml
    /// </summary>
    public partial class SupplierPurchaseDetailListView : ReportView
    {
        #region Constructor

        public SupplierPurchaseDetailListView()
        {
            // InitializeComponent has to run first because every field used below (header columns,
            // footers, groups, the data grid) is created by the XAML load.
            InitializeComponent();
            // Localized header text replaces the XAML headers for the tax columns, but only where
            // a translation exists.
            InitializeReportColumnHeaders();
            // The grand-total group footer is shown only when multi-currency is off; with
            // multi-currency on it is collapsed.
            this.groupGrandTotal.GroupFooterVisiblity = !DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            // Each footer raises Calc to get its text. Quantity and card-label footers have their
            // own handlers, while the amount, tax and amount-with-tax footers share three
            // handlers.
            this.footerQtyTotal.Calc += footerQtyTotal_Calc;
            this.footerAmtTotal.Calc += GetTotalOfAmount;
            this.footerCardTotal.Calc += footerCardTotal_Calc;
            this.footerTaxTotal.Calc += GetTotalOfTaxAmount;
            this.footerAmtTaxTotal.Calc += GetTotalOfPurchaseAmount;

            // The sub-total footers reuse the same three handlers, because Sum recurses through
            // whatever nesting the group in the event has, so one handler works at any level.
            this.footerAmtSubTotal.Calc += GetTotalOfAmount;
            this.footerTaxSubTotal.Calc += GetTotalOfTaxAmount;
            this.footerAmtTaxSubTotal.Calc += GetTotalOfPurchaseAmount;

            // The grand-total footers also reuse them. Here the group passed in holds the supplier
            // groups, which in turn hold the item groups.
            this.footerAmtGrandTotal.Calc += GetTotalOfAmount;
            this.footerTaxGrandTotal.Calc += GetTotalOfTaxAmount;
            this.footerAmtTaxGrandTotal.Calc += GetTotalOfPurchaseAmount;
            // Each row is stamped with the filter's currency mode as the grid creates it; see
            // ReportDataListView_LoadingRow.
            this.ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
        }

        /// <summary>
        /// Overwrites a column header only when the localization lookup returns non-empty text, so
        /// a missing key keeps whatever header the XAML declared.
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            var taxText = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
            if (!string.IsNullOrEmpty(taxText)) this.taxColumn.Header = taxText;
            var taxAmount = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxAmount");
            if (!string.IsNullOrEmpty(taxAmount)) this.taxAmtColumn.Header = taxAmount;
            var amtTax = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Amount_Tax");
            if (!string.IsNullOrEmpty(amtTax)) this.amtTaxColumn.Header = amtTax;
            var taxId = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
            if (!string.IsNullOrEmpty(taxId)) this.taxIdColumn.Header = taxId;
            var freightTaxCode = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxCode");
            if (!string.IsNullOrEmpty(freightTaxCode)) this.freightTaxCodeColumn.Header = freightTaxCode;
            var freightTaxAmount = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_Freight_TaxAmount");
            if (!string.IsNullOrEmpty(freightTaxAmount)) this.freightTaxAmtColumn.Header = freightTaxAmount;
            var incFreightTaxAmount = RFLocalisationUtil.GetRFLocalisedText("Report_SupplierPurchase_Inc_Freight_TaxAmount");
            if (!string.IsNullOrEmpty(incFreightTaxAmount)) this.incFreightTaxAmtColumn.Header = incFreightTaxAmount;
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Typed view of the base view model. It is null when the base view model is absent or of
        /// another type, which is why SetBaseReportFields checks it before use.
        /// </summary>
        protected SupplierPurchaseDetailDataViewModel DataViewModel
        {
            get { return base.DataViewModel as SupplierPurchaseDetailDataViewModel; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs as each grid row is prepared. Items that are not detail models are left alone.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var itemData = e.Row.Item as RFSupplierPurchasesDetailDataModel;
            if (itemData == null) return;

            // Both the row model and its Line get the filter's original-currency setting, so both
            // levels format amounts the same way. The amount footer handlers later read this flag
            // from a group's first detail row to choose a currency.
            itemData.IsUsingOriginalCurrency = itemData.Line.IsUsingOriginalCurrency = ((ISupplierPurchaseFilterProperties)DataViewModel.FilterPropertyProvider).IsUsingOriginalCurrency;
        }
        /// <summary>
        /// Calculates total of qty/unit
        /// </summary>
        void footerQtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group leaves CalculationOutput unset, so the footer shows nothing.
            if (e.Group == null || e.Group.Items.Count == 0) return;

            // Only groups whose key (Group.Name) is an RFSupplierPurchasesGroupDataModel get a
            // quantity total; any other grouping level is left blank.
            if (!(e.Group.Name is RFSupplierPurchasesGroupDataModel)) return;

            // Cast requires every item at this level to be a detail row, so this footer only suits
            // the innermost grouping level, where rows are not nested further.
            var detailItems = e.Group.Items.Cast<RFSupplierPurchasesDetailDataModel>();
            // When no line has a unit count, the footer stays blank instead of showing zero.
            // Example: counts 2, null and 3 give 5; all null gives blank.
            if (detailItems.Any(s => s.Line.UnitCount.HasValue))
            {
                var total = detailItems.Sum(s => s.Line.UnitCount ?? 0);
                e.CalculationOutput = QuantityConverter.Convert(total);
            }
        }
        /// <summary>
        /// Produces the label "&lt;card name&gt; Total:" for groups keyed by a card model; other
        /// group keys get no text.
        /// </summary>
        void footerCardTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0) return;
            var card = e.Group.Name as RFCardDataModel;
            if (card != null)
            {
                e.CalculationOutput = string.Format("{0} Total:", card.CardName);
            }
        }

        /// <summary>
        /// Sums Line.Amount over the group and all its subgroups via Sum, then formats the result.
        /// In multi-currency mode it uses the first detail row it can reach; otherwise, or when no
        /// row is found, it falls back to the culture's currency format.
        /// </summary>
        private void GetTotalOfAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = this.Sum(e.Group, "Amount");
            // Without multi-currency, control goes straight to the plain "c" formatting at the
            // end.
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                // Looks for a representative detail row up to three levels deep: the first item
                // itself, then the first item of the first subgroup, then one level further.
                // Example: from the grand-total group, the first item is a supplier group, whose
                // first item is an item group, whose first item is a row, so the third alternative
                // matches.
                var item = e.Group.Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                        ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                        ?? ((e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel;
                if (item != null)
                {
                    // The currency of that single first row stands for the whole group. Rows in
                    // original-currency mode pass their own currency; otherwise null is passed as
                    // the currency.
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                                      ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, total)
                                      : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    // Returning here keeps the plain currency format below from overwriting the
                    // multi-currency text.
                    return;
                }
            }
            // Plain formatting uses the current culture's currency format, e.g. 1234.5 becomes
            // "$1,234.50" under an en-US culture.
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Same flow as GetTotalOfAmount, but sums Line.TaxAmount through Sum's "TaxAmount" key.
        /// </summary>
        private void GetTotalOfTaxAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = this.Sum(e.Group, "TaxAmount");
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                // Same three-level probe for a detail row whose currency flag and currency drive
                // the formatting.
                var item = e.Group.Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                        ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                        ?? ((e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel;
                if (item != null)
                {
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                                      ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, total)
                                      : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }
            // Culture currency format when multi-currency is off or no detail row was found.
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Same flow as GetTotalOfAmount, but sums Line.TotalAmount through Sum's "TotalAmount"
        /// key.
        /// </summary>
        private void GetTotalOfPurchaseAmount(object sender, GroupFooterTextCalcEventArgs e)
        {
            var total = this.Sum(e.Group, "TotalAmount");
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                // Same three-level probe for a representative detail row.
                var item = e.Group.Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                        ?? (e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel
                        ?? ((e.Group.Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as CollectionViewGroup).Items.FirstOrDefault() as RFSupplierPurchasesDetailDataModel;
                if (item != null)
                {
                    e.CalculationOutput = item.IsUsingOriginalCurrency
                                      ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(item.Currency, total)
                                      : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
                    return;
                }
            }
            // Culture currency format fallback.
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Recursive depth-first total over a group tree. Subgroups are summed recursively, detail
        /// rows add the chosen Line field, and any other item is ignored. A null or empty group, or
        /// an unrecognized field name, yields zero. Example: for "Amount", a group holding subgroup
        /// A (rows 10 and 5) and subgroup B (row 2.50) returns 17.50.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0) return decimal.Zero;

            decimal total = 0;
            foreach (var gItem in group.Items)
            {
                // Subgroups are summed before moving on, so nesting depth does not matter.
                if (gItem is CollectionViewGroup)
                {
                    total += this.Sum(gItem as CollectionViewGroup, fieldName);
                }
                else if (gItem is RFSupplierPurchasesDetailDataModel)
                {
                    // Field names are matched exactly and are case-sensitive; they must be
                    // "Amount", "TaxAmount" or "TotalAmount".
                    if (fieldName == "Amount")
                    {
                        total += (gItem as RFSupplierPurchasesDetailDataModel).Line.Amount;
                    }
                    else if (fieldName == "TaxAmount")
                    {
                        total += (gItem as RFSupplierPurchasesDetailDataModel).Line.TaxAmount;
                    }
                    else if (fieldName == "TotalAmount")
                    {
                        total += (gItem as RFSupplierPurchasesDetailDataModel).Line.TotalAmount;
                    }
                }
            }
            return total;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Handles two kinds of click. For a data-cell click, the clicked column picks the target
        /// window and recordId, and a single ShowUIWindow call after the switch opens it; cases
        /// that return early open nothing, or open the supplier card directly. For a group-header
        /// click, the type of the group key decides between the supplier card and the item window.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFSupplierPurchasesDetailDataModel dataModel = null;
                string columnName;
                // When the clicked cell or its row cannot be resolved, nothing opens.
                if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel)) return;             
                
                // By default the window opens on the row's own record; the location and item cases
                // replace this with their own ids.
                object recordId = dataModel.RecordId;
                var uiViewType = UIViewType.NONE;
                Type dataModelType = null;
                object[] args = null;
                switch (columnName)
                {
                    // Every column in this list opens the purchase transaction the row belongs to,
                    // not the field the column shows.
                    case "EventId":
                    case "TaxCode":
                    case "Comment":
                    case "DueDate":
                    case "DateOccurred":
                    case "DatePromised":
                    case "Line.UnitCount":
                    case "Supplier.Notes":
                    case "VolumeDiscount":
                    case "FreightTaxCode":
                    case "GroupBy.ItemOrAccount":
                    case "Line.Job.Reimbursable":
                    case "Line.Description":
                    case "Address1.Address":
                    case "BalanceDueString":
                    case "Line.Job.Contact":
                    case "Line.Job.EndDate":
                    case "Line.Job.Manager":
                    case "FreightTaxAmount":
                    case "Line.AmountString":
                    case "Line.Job.SubJobOf":
                    case "CreditLimitString":
                    case "TotalAmountString":
                    case "Status":
                    case "SupplierInvNo":
                    case "FreightString":
                    case "Line.Job.Name":
                    case "ShipToAddress":
                    case "Address1.Phone1":
                    case "Address1.ContactName":
                    case "Line.TaxAmountString":
                    case "Line.Job.Description":
                    case "DiscountAmountString":
                    case "Supplier.Identifier":
                    case "AppliedAmountString":
                    case "Line.Job.Identifier":
                    case "Line.Job.StatusText":
                    case "Term":
                    case "Memo":
                    case "Line.TotalAmountString":
                    case "ShippingMethod.Description":
                    case "Line.Job.PercentCompleted":
                    case "IncFreightTaxAmountString":
                    case "Line.Job.StartDate":
                    case "Line.Job.LinkedCustomerName":
                    case "Line.ImportDutyAmountString":
                    case "TaxIdNumber":
                    case "Category.CategoryNumber":
                    case "FreightImportDutyAmountString":
                        // A cell whose value is blank or absent does nothing, matching
                        // IsCellDrilldownEnable so blank cells are not clickable. The || chain
                        // runs left to right, and the Line.Job prefix test comes before the
                        // per-field job reads, so a line with no job stops before Line.Job
                        // properties are read.
                        if ((columnName == "Line.UnitCount" && !dataModel.Line.UnitCount.HasValue) ||
                            (columnName == "GroupBy.ItemOrAccount" && string.IsNullOrEmpty(dataModel.GroupBy.ItemOrAccount)) ||
                            (columnName == "Line.Description" && string.IsNullOrEmpty(dataModel.Line.Description)) ||
                            (columnName == "TaxCode" && string.IsNullOrEmpty(dataModel.TaxCode)) ||
                            (columnName == "SupplierInvNo" && string.IsNullOrEmpty(dataModel.SupplierInvNo)) ||
                            (columnName == "Address1.Address" && string.IsNullOrEmpty(dataModel.Address1.Address)) ||
                            (columnName == "Address1.Phone1" && string.IsNullOrEmpty(dataModel.Address1.Phone1)) ||
                            (columnName == "Address1.ContactName" && string.IsNullOrEmpty(dataModel.Address1.ContactName)) ||
                            (columnName == "Supplier.Identifier" && string.IsNullOrEmpty(dataModel.Supplier.Identifier)) ||
                            (columnName == "Supplier.Notes" && string.IsNullOrEmpty(dataModel.Supplier.Notes)) ||
                            (columnName == "Term" && !dataModel.TermId.HasValue) ||
                            (columnName == "ShippingMethod.Description" && !dataModel.ShippingMethodId.HasValue) ||
                            (columnName == "Memo" && string.IsNullOrEmpty(dataModel.Memo)) ||
                            (columnName == "Comment" && string.IsNullOrEmpty(dataModel.Comment)) ||
                            (columnName.StartsWith("Line.Job") && !dataModel.Line.JobId.HasValue) ||
                            (columnName == "Line.Job.Identifier" && string.IsNullOrEmpty(dataModel.Line.Job.Identifier)) ||
                            (columnName == "Line.Job.SubJobOf" && string.IsNullOrEmpty(dataModel.Line.Job.SubJobOf)) ||
                            (columnName == "Line.Job.Name" && string.IsNullOrEmpty(dataModel.Line.Job.Name)) ||
                            (columnName == "Line.Job.Description" && string.IsNullOrEmpty(dataModel.Line.Job.Description)) ||
                            (columnName == "Line.Job.Contact" && string.IsNullOrEmpty(dataModel.Line.Job.Contact)) ||
                            (columnName == "Line.Job.PercentCompleted" && !dataModel.Line.JobId.HasValue) ||
                            (columnName == "Line.Job.StartDate" && !dataModel.Line.Job.StartDate.HasValue) ||
                            (columnName == "Line.Job.EndDate" && !dataModel.Line.Job.EndDate.HasValue) ||
                            (columnName == "Line.Job.Manager" && string.IsNullOrEmpty(dataModel.Line.Job.Manager)) ||
                            (columnName == "Line.Job.LinkedCustomerName" && string.IsNullOrEmpty(dataModel.Line.Job.LinkedCustomerName)) ||
                            (columnName == "Line.Job.StatusText" && !dataModel.Line.JobId.HasValue) ||
                            (columnName == "Line.Job.Reimbursable" && !dataModel.Line.JobId.HasValue) ||
                            (columnName == "DueDate" && !dataModel.DueDate.HasValue) ||
                            (columnName == "DatePromised" && !dataModel.DatePromised.HasValue) ||
                            (columnName == "TaxIdNumber" && string.IsNullOrEmpty(dataModel.TaxIdNumber)) ||
                            (columnName == "Category.CategoryNumber" && string.IsNullOrEmpty(dataModel.Category.CategoryNumber)) ||
                            (columnName == "ShipToAddress" && string.IsNullOrEmpty(dataModel.ShipToAddress)) ||
                            (columnName == "FreightTaxCode" && string.IsNullOrEmpty(dataModel.FreightTaxCode)))
                        {
                            return;
                        }

                        // Point-of-sale rows open the point-of-sale view, and the row's runtime
                        // type serves as the data model type.
                        if (dataModel.Type == PurchaseReportType.POSTransaction)
                        {
                            uiViewType = UIViewType.PointOfSaleUIView;
                            dataModelType = dataModel.GetType();
                        }
                        else
                        {
                            // All other rows open the supplier order view; the row status picks
                            // both the form type and the record interface.
                            uiViewType = UIViewType.SupplierOrderUIView;
                            EnterPurchasesFormType purchaseFormType = EnterPurchasesFormType.PurchaseTransaction;
                            // Statuses not listed here keep the PurchaseTransaction form type and
                            // leave dataModelType null.
                            switch (dataModel.Status)
                            {
                                case PurchaseReportStatus.ReconciledActive:
                                case PurchaseReportStatus.UnReconciledActive:
                                case PurchaseReportStatus.ServiceActive:
                                    purchaseFormType = EnterPurchasesFormType.PurchaseTransaction;
                                    dataModelType = typeof(IPurchaseEvent);
                                    break;
                                case PurchaseReportStatus.PurchaseOrder:
                                    purchaseFormType = EnterPurchasesFormType.PurchaseOrder;
                                    dataModelType = typeof(IPurchaseOrder);
                                    break;
                                case PurchaseReportStatus.Quote:
                                    purchaseFormType = EnterPurchasesFormType.Quote;
                                    dataModelType = typeof(IPurchaseQuote);
                                    break;
                            }

                            // The form type is the only extra argument for the supplier order
                            // view. The point-of-sale path leaves args null.
                            args = new object[]
                            {
                                purchaseFormType
                            };
                        }
                        break;
                    // Location drilldown applies only under product code A and only when the line
                    // has a location; the window then opens on the location id.
                    case "Line.Location.Identifier":
                        if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode != ProductCode.A || !dataModel.Line.LocationId.HasValue)
                        {
                            return;
                        }

                        uiViewType = UIViewType.LocationUIView;
                        dataModelType = typeof(ILocation);
                        recordId = dataModel.Line.LocationId.Value;
                        break;

                    // Item columns open the item window on the line's item.
                    case "Line.Item.Description":
                    case "Line.Item.CustomList1":
                    case "Line.Item.CustomList2":
                    case "Line.Item.CustomList3":
                    case "Line.Item.CustomField1":
                    case "Line.Item.CustomField2":
                    case "Line.Item.CustomField3":
                        // ItemId is checked first so that Line.Item is read only when the line has
                        // an item; after that, a blank value in the clicked column cancels the
                        // click.
                        if (!dataModel.Line.ItemId.HasValue ||
                            (columnName == "Line.Item.Description" && string.IsNullOrEmpty(dataModel.Line.Item.Description)) ||
                            (columnName == "Line.Item.CustomList1" && string.IsNullOrEmpty(dataModel.Line.Item.CustomList1)) ||
                            (columnName == "Line.Item.CustomList2" && string.IsNullOrEmpty(dataModel.Line.Item.CustomList2)) ||
                            (columnName == "Line.Item.CustomList3" && string.IsNullOrEmpty(dataModel.Line.Item.CustomList3)) ||
                            (columnName == "Line.Item.CustomField1" && string.IsNullOrEmpty(dataModel.Line.Item.CustomField1)) ||
                            (columnName == "Line.Item.CustomField2" && string.IsNullOrEmpty(dataModel.Line.Item.CustomField2)) ||
                            (columnName == "Line.Item.CustomField3" && string.IsNullOrEmpty(dataModel.Line.Item.CustomField3)))
                        {
                            return;
                        }

                        uiViewType = UIViewType.ItemUIView;
                        dataModelType = typeof(IItem);
                        recordId = dataModel.Line.Item.Id;
                        break;
                    // Supplier custom columns open the supplier card on its Custom page when the
                    // row has a supplier and the clicked value is not blank.
                    case "Supplier.CustomField1":
                    case "Supplier.CustomField2":
                    case "Supplier.CustomField3":
                    case "Supplier.CustomListValue1":
                    case "Supplier.CustomListValue2":
                    case "Supplier.CustomListValue3":
                        if (!dataModel.SupplierId.HasValue ||
                            (columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(dataModel.Supplier.CustomListValue1)) ||
                            (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(dataModel.Supplier.CustomListValue2)) ||
                            (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(dataModel.Supplier.CustomListValue3)) ||
                            (columnName == "Supplier.CustomField1" && string.IsNullOrEmpty(dataModel.Supplier.CustomField1)) ||
                            (columnName == "Supplier.CustomField2" && string.IsNullOrEmpty(dataModel.Supplier.CustomField2)) ||
                            (columnName == "Supplier.CustomField3" && string.IsNullOrEmpty(dataModel.Supplier.CustomField3)))
                        {
                            return;
                        }

                        DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(dataModel.SupplierId.Value, CardType.Supplier, CardDetailType.Custom);
                        // Returning here skips the generic ShowUIWindow call, because the card
                        // window has already been opened.
                        return;
                    // Columns not listed above do nothing when clicked.
                    default:
                        return;
                }
                // Drilldown windows always open in view mode.
                DataModelsService.RFDataViewModelFactory.ShowUIWindow(uiViewType, dataModelType, recordId, EditMode.View, args);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader
                && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Header-click path. A card-keyed header opens the supplier's contact page, a
                // purchase-group-keyed header opens the item window, and any other header key does
                // nothing.
                RFSupplierPurchasesDetailDataModel dataModel;
                var drilldownGroupheaderArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                if(drilldownGroupheaderArgs !=null && drilldownGroupheaderArgs.GroupByItem is RFCardDataModel)
                {
                    // GetDrilldownGroupHeader supplies a detail row from under the clicked header;
                    // without one, or without a supplier id, nothing opens.
                    if (!this.GetDrilldownGroupHeader(drillDownArgs, out dataModel) || !dataModel.SupplierId.HasValue) return;

                    DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(dataModel.SupplierId.Value, CardType.Supplier, CardDetailType.Contact);
                    return;
                }

                if (drilldownGroupheaderArgs != null && drilldownGroupheaderArgs.GroupByItem is RFSupplierPurchasesGroupDataModel)
                {
                    // Lines without an item open nothing, because the item window needs
                    // Line.ItemId.
                    if (!this.GetDrilldownGroupHeader(drillDownArgs, out dataModel) || dataModel.Line == null || !dataModel.Line.ItemId.HasValue) return;
                    DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemUIView, typeof(IItem), dataModel.Line.ItemId.Value, EditMode.View, null);
                }
            }
        }

        /// <summary>
        /// Tells the base view whether a cell is clickable. It uses the same column lists and
        /// blank-value rules as OnReportDrilldown, so a cell is enabled only when clicking it would
        /// open something. Non-detail rows are never clickable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var dataItem = dataModel as RFSupplierPurchasesDetailDataModel;
            if (dataItem == null) return false;

            switch (columnName)
            {
                case "EventId":
                case "TaxCode":
                case "Comment":
                case "DueDate":
                case "DateOccurred":
                case "DatePromised":
                case "Line.UnitCount":
                case "Supplier.Notes":
                case "VolumeDiscount":
                case "FreightTaxCode":
                case "GroupBy.ItemOrAccount":
                case "Line.Job.Reimbursable":
                case "Line.Description":
                case "Address1.Address":
                case "BalanceDueString":
                case "Line.Job.Contact":
                case "Line.Job.EndDate":
                case "Line.Job.Manager":
                case "FreightTaxAmount":
                case "Line.AmountString":
                case "Line.Job.SubJobOf":
                case "CreditLimitString":
                case "TotalAmountString":
                case "Status":
                case "SupplierInvNo":
                case "FreightString":
                case "Line.Job.Name":
                case "ShipToAddress":
                case "Address1.Phone1":
                case "Address1.ContactName":
                case "Line.TaxAmountString":
                case "Line.Job.Description":
                case "DiscountAmountString":
                case "Supplier.Identifier":
                case "AppliedAmountString":
                case "Line.Job.Identifier":
                case "Line.Job.StatusText":
                case "Term":
                case "Memo":
                case "Line.TotalAmountString":
                case "ShippingMethod.Description":
                case "Line.Job.PercentCompleted":
                case "IncFreightTaxAmountString":
                case "Line.Job.StartDate":
                case "Line.Job.LinkedCustomerName":
                case "Line.ImportDutyAmountString":
                case "TaxIdNumber":
                case "Category.CategoryNumber":
                case "FreightImportDutyAmountString":
                    // This copy also returns false for any Address1 column when Address1 itself is
                    // null, before the per-field address checks read from it. A blank value
                    // returns false; otherwise the break leads to true.
                    if ((columnName == "Line.UnitCount" && !dataItem.Line.UnitCount.HasValue) ||
                        (columnName == "GroupBy.ItemOrAccount" && string.IsNullOrEmpty(dataItem.GroupBy.ItemOrAccount)) ||
                        (columnName == "Line.Description" && string.IsNullOrEmpty(dataItem.Line.Description)) ||
                        (columnName == "TaxCode" && string.IsNullOrEmpty(dataItem.TaxCode)) ||
                        (columnName == "SupplierInvNo" && string.IsNullOrEmpty(dataItem.SupplierInvNo)) ||
                        (columnName.StartsWith("Address1.") && dataItem.Address1 == null) ||
                        (columnName == "Address1.Address" && string.IsNullOrEmpty(dataItem.Address1.Address)) ||
                        (columnName == "Address1.Phone1" && string.IsNullOrEmpty(dataItem.Address1.Phone1)) ||
                        (columnName == "Address1.ContactName" && string.IsNullOrEmpty(dataItem.Address1.ContactName)) ||
                        (columnName == "Supplier.Identifier" && string.IsNullOrEmpty(dataItem.Supplier.Identifier)) ||
                        (columnName == "Supplier.Notes" && string.IsNullOrEmpty(dataItem.Supplier.Notes)) ||
                        (columnName == "Term" && !dataItem.TermId.HasValue) ||
                        (columnName == "ShippingMethod.Description" && !dataItem.ShippingMethodId.HasValue) ||
                        (columnName == "Memo" && string.IsNullOrEmpty(dataItem.Memo)) ||
                        (columnName == "Comment" && string.IsNullOrEmpty(dataItem.Comment)) ||
                        (columnName.StartsWith("Line.Job") && !dataItem.Line.JobId.HasValue) ||
                        (columnName == "Line.Job.Identifier" && string.IsNullOrEmpty(dataItem.Line.Job.Identifier)) ||
                        (columnName == "Line.Job.SubJobOf" && string.IsNullOrEmpty(dataItem.Line.Job.SubJobOf)) ||
                        (columnName == "Line.Job.Name" && string.IsNullOrEmpty(dataItem.Line.Job.Name)) ||
                        (columnName == "Line.Job.Description" && string.IsNullOrEmpty(dataItem.Line.Job.Description)) ||
                        (columnName == "Line.Job.Contact" && string.IsNullOrEmpty(dataItem.Line.Job.Contact)) ||
                        (columnName == "Line.Job.PercentCompleted" && !dataItem.Line.JobId.HasValue) ||
                        (columnName == "Line.Job.StartDate" && !dataItem.Line.Job.StartDate.HasValue) ||
                        (columnName == "Line.Job.EndDate" && !dataItem.Line.Job.EndDate.HasValue) ||
                        (columnName == "Line.Job.Manager" && string.IsNullOrEmpty(dataItem.Line.Job.Manager)) ||
                        (columnName == "Line.Job.LinkedCustomerName" && string.IsNullOrEmpty(dataItem.Line.Job.LinkedCustomerName)) ||
                        (columnName == "Line.Job.StatusText" && !dataItem.Line.JobId.HasValue) ||
                        (columnName == "Line.Job.Reimbursable" && !dataItem.Line.JobId.HasValue) ||
                        (columnName == "DueDate" && !dataItem.DueDate.HasValue) ||
                        (columnName == "DatePromised" && !dataItem.DatePromised.HasValue) ||
                        (columnName == "TaxIdNumber" && string.IsNullOrEmpty(dataItem.TaxIdNumber)) ||
                        (columnName == "Category.CategoryNumber" && string.IsNullOrEmpty(dataItem.Category.CategoryNumber)) ||
                        (columnName == "ShipToAddress" && string.IsNullOrEmpty(dataItem.ShipToAddress)) ||
                        (columnName == "FreightTaxCode" && string.IsNullOrEmpty(dataItem.FreightTaxCode)))
                        return false;

                    break;
                // Under product code A, a location cell is clickable only when the line has a
                // location; under any other product code it never is.
                case "Line.Location.Identifier":
                    if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.A)
                        return dataItem.Line.LocationId.HasValue;

                    return false;
                case "Line.Item.Description":
                case "Line.Item.CustomList1":
                case "Line.Item.CustomList2":
                case "Line.Item.CustomList3":
                case "Line.Item.CustomField1":
                case "Line.Item.CustomField2":
                case "Line.Item.CustomField3":
                    // A line without an item disables every item column; otherwise only a blank
                    // value in the clicked column does.
                    if (!dataItem.Line.ItemId.HasValue ||
                        (columnName == "Line.Item.Description" && string.IsNullOrEmpty(dataItem.Line.Item.Description)) ||
                        (columnName == "Line.Item.CustomList1" && string.IsNullOrEmpty(dataItem.Line.Item.CustomList1)) ||
                        (columnName == "Line.Item.CustomList2" && string.IsNullOrEmpty(dataItem.Line.Item.CustomList2)) ||
                        (columnName == "Line.Item.CustomList3" && string.IsNullOrEmpty(dataItem.Line.Item.CustomList3)) ||
                        (columnName == "Line.Item.CustomField1" && string.IsNullOrEmpty(dataItem.Line.Item.CustomField1)) ||
                        (columnName == "Line.Item.CustomField2" && string.IsNullOrEmpty(dataItem.Line.Item.CustomField2)) ||
                        (columnName == "Line.Item.CustomField3" && string.IsNullOrEmpty(dataItem.Line.Item.CustomField3)))
                    {
                        return false;
                    }
                    break;
                case "Supplier.CustomField1":
                case "Supplier.CustomField2":
                case "Supplier.CustomField3":
                case "Supplier.CustomListValue1":
                case "Supplier.CustomListValue2":
                case "Supplier.CustomListValue3":
                    // A row without a supplier disables every supplier custom column; otherwise
                    // only a blank value in the clicked column does.
                    if (!dataItem.SupplierId.HasValue ||
                        (columnName == "Supplier.CustomListValue1" && string.IsNullOrEmpty(dataItem.Supplier.CustomListValue1)) ||
                        (columnName == "Supplier.CustomListValue2" && string.IsNullOrEmpty(dataItem.Supplier.CustomListValue2)) ||
                        (columnName == "Supplier.CustomListValue3" && string.IsNullOrEmpty(dataItem.Supplier.CustomListValue3)) ||
                        (columnName == "Supplier.CustomField1" && string.IsNullOrEmpty(dataItem.Supplier.CustomField1)) ||
                        (columnName == "Supplier.CustomField2" && string.IsNullOrEmpty(dataItem.Supplier.CustomField2)) ||
                        (columnName == "Supplier.CustomField3" && string.IsNullOrEmpty(dataItem.Supplier.CustomField3)))
                    {
                        return false;
                    }

                    break;
                default:
                    // Any column not listed is never clickable.
                    return false;
            }

            // Reached only through a break, meaning the column is listed and its value is present.
            return true;
        }

        /// <summary>
        /// Sets headers for the three item and three card custom list and custom field columns from
        /// the labels at indices 0 to 2. Each family is skipped when its data model is null. The
        /// report date range is set only when both start and end dates exist. Nothing happens when
        /// the view model is absent or of another type.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel == null) return;
            if (this.DataViewModel.CustomListDataModel != null)
            {
                ItemCustomList1.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 0);
                ItemCustomList2.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 1);
                ItemCustomList3.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Item, 2);

                CardCustomList1.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Card_all_cards, 0);
                CardCustomList2.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Card_all_cards, 1);
                CardCustomList3.Header = this.DataViewModel.CustomListDataModel.GetLabel(CustomListType.Card_all_cards, 2);

            }
            if (this.DataViewModel.CustomFieldDataModel != null)
            {
                ItemCustomField1.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 0);
                ItemCustomField2.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 1);
                ItemCustomField3.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Item, 2);

                CardCustomField1.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Card_all_cards, 0);
                CardCustomField2.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Card_all_cards, 1);
                CardCustomField3.Header = this.DataViewModel.CustomFieldDataModel.GetLabel(CustomFieldType.Card_all_cards, 2);
            }
            // A one-sided date range leaves the date range field as it was.
            if (this.DataViewModel.StartDate.HasValue && this.DataViewModel.EndDate.HasValue)
            {
                this.SetReportDateRangeField(this.DataViewModel.StartDate.Value, this.DataViewModel.EndDate.Value);
            }
        }

        /// <summary>
        /// Groups are rebuilt before the base handler runs, so the base handler works with the new
        /// group list. Group styles are refreshed afterwards, once both steps are done.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            this.AddGroups();
            base.OnViewDataContextChanged(e);
            this.UpdateGroupStyles();
        }

        #endregion

        #region private method

        /// <summary>
        /// Clears the existing group items and adds back the new ones
        /// </summary>
        private void AddGroups()
        {
            // When the view properties are not SupplierPurchaseDetailDataViewProperties, the
            // existing groups are kept unchanged.
            var dataViewProps = DataViewModel.ReportDataViewProperties as SupplierPurchaseDetailDataViewProperties;
            if (dataViewProps != null)
            {
                // groupCount is the insert position for the next group. It advances only when a
                // group is appended or, for the last group, afterwards, so each insert lands at
                // the end of the list.
                int groupCount = 0;
                this.Groups.Clear();

                // Grand total is the outermost level when enabled. Example: with ShowGrandTotal
                // off and PrintItemTotals on, the supplier group lands at index 0 and the item
                // group at index 1.
                if (dataViewProps.ShowGrandTotal)
                {
                    AppendGroups(groupCount++, dataViewProps.ShowGrandTotal, this.groupGrandTotal);
                }
                // The supplier grouping is always present.
                AppendGroups(groupCount++, true, this.grpSupplier);
                // The item/account grouping is the innermost level, and it is added only when item
                // totals are to be printed.
                AppendGroups(groupCount++, dataViewProps.PrintItemTotals, this.grpGroupBy);
            }
        }
        /// <summary>
        /// Adds the group for the ReportView items
        /// </summary>
        private void AppendGroups(int indx, bool isVisible, ReportGroup group)
        {
            // Inserts the group at indx only when isVisible is true. indx is expected to be the
            // next free position in Groups.
            if (isVisible)
            {
                this.Groups.Insert(indx, group);
            }
        }

        #endregion
    }
}
