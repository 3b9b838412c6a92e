/*
 * Shows a grouped list of customer sale summaries with group and grand-total footers for sale
 * amount, tax and balance due. The constructor hooks a row-loading handler that copies the
 * filter's original-currency flag onto each row, and it attaches the same three footer handlers to
 * both footer sets. Each footer handler totals its group with the recursive Sum. In multi-currency
 * mode it then formats the total in the currency of a sample row, and leaves the footer blank when
 * rows in original currency differ. OnReportDrilldown and IsCellDrilldownEnable share the same
 * column lists, so a cell is enabled for drilldown where the drilldown code would act on it.
 * SetBaseReportFields and OnViewDataContextChanged set the date range, the custom column headers
 * and the grand-total visibility.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using VALNEVIK.Huxley.RF.Data.Models.DataModelInterfaces;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using System.Linq;

using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    using API = VALNEVIK.Huxley.API.Entities;

    public partial class CustomerSaleSummaryListView : ReportView
    {
        /// <summary>
        /// Yields null when DataViewModel is missing or of another type; SetBaseReportFields checks
        /// for that, while the row and data-context handlers dereference it directly.
        /// </summary>
        private CustomerSaleSummaryDataViewModel CustomerSaleSummaryDVM
        {
            get { return DataViewModel as CustomerSaleSummaryDataViewModel; }
        }

        public CustomerSaleSummaryListView()
        {
            InitializeComponent();

            // LoadingRow fires as each row is realised, so every displayed row gets the current
            // currency flag before its amounts are shown.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            InitializeReportColumnHeaders();

            // In multi-currency mode the grand-total footer starts collapsed;
            // OnViewDataContextChanged later shows it if the report properties ask for a grand
            // total.
            groupGrandTotal.GroupFooterVisiblity = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            // Each handler reads only e.Group, so one method serves both a group footer and the
            // matching grand-total footer attached below.
            footerSaleAmount.Calc += footerSaleAmount_Calc;
            footerTaxAmount.Calc += footerTaxAmount_Calc;
            footerBalanceDue.Calc += footerBalanceDue_Calc;

            footerGrandSaleAmount.Calc += footerSaleAmount_Calc;
            footerGrandTaxAmount.Calc += footerTaxAmount_Calc;
            footerGrandBalanceDue.Calc += footerBalanceDue_Calc;
        }

        void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            RFCustomerSaleSummaryDataModel saleSummary = e.Row.Item as RFCustomerSaleSummaryDataModel;
            if (saleSummary == null)
            {
                return;
            }
            // Each row's IsUsingOriginalCurrency follows the filter, and the footer handlers later
            // read that flag from a sample row to pick the currency.
            saleSummary.IsUsingOriginalCurrency = CustomerSaleSummaryDVM.FilterPropertyProvider.IsUsingOriginalCurrency;
        }

        /// <summary>
        /// Each localised header replaces the XAML header only when the lookup returns non-empty
        /// text, so a missing resource keeps the markup header.
        /// </summary>
        private void InitializeReportColumnHeaders()
        {
            string tax = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
            if (!string.IsNullOrEmpty(tax))
            {
                taxColumn.Header = tax;
            }

            string taxID = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
            if (!string.IsNullOrEmpty(taxID))
            {
                taxIdColumn.Header = taxID;
            }
        }

        /// <summary>
        /// Totals BalanceDue across the group and every nested subgroup. A null or empty group
        /// leaves CalculationOutput unset, so the footer stays blank. In multi-currency mode with
        /// original currency, rows of 100 and 50 in one currency give 150 formatted through that
        /// currency, and mixed currencies give a blank footer.
        /// </summary>
        private void footerBalanceDue_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            decimal balance = Sum(e.Group, "BalanceDue");
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                // The sample row is the group's first item, or, when that item is a subgroup, that
                // subgroup's first item; only one level of nesting is looked into. A null result
                // skips to the plain format below.
                RFCustomerSaleSummaryDataModel data = e.Group.Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel 
                                                    ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel;
                if (data != null)
                {
                    // A group whose rows are in different original currencies has no single total,
                    // so its footer stays blank.
                    if (data.IsUsingOriginalCurrency && !HasSingleCurrency(e.Group, data))
                    {
                        return;
                    }
                    // With original currency the row's own currency formats the total; otherwise a
                    // null currency is passed, leaving the choice of currency to the factory.
                    e.CalculationOutput = data.IsUsingOriginalCurrency ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(data.Currency, balance) : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, balance);
                    return;
                }
            }

            // Used when multi-currency is off or no sample row was found. The "c" format uses the
            // current culture's currency symbol and decimals.
            e.CalculationOutput = balance.ToString("c");
        }

        /// <summary>
        /// Same steps as the balance footer, applied to TaxAmount: blank for an empty group, blank
        /// for mixed original currencies, and otherwise a formatted total.
        /// </summary>
        void footerTaxAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            decimal tax = Sum(e.Group, "TaxAmount");
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                RFCustomerSaleSummaryDataModel data = e.Group.Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel
                                                    ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel;
                if (data != null)
                {
                    if (data.IsUsingOriginalCurrency && !HasSingleCurrency(e.Group, data))
                    {
                        return;
                    }
                    e.CalculationOutput = data.IsUsingOriginalCurrency ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(data.Currency, tax) : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, tax);
                    return;
                }
            }

            e.CalculationOutput = tax.ToString("c");
        }

        /// <summary>
        /// Same steps as the balance footer, applied to SaleAmount; it feeds both the per-group
        /// sale footer and the grand-total sale footer.
        /// </summary>
        void footerSaleAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            decimal sale = Sum(e.Group, "SaleAmount");
            if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                RFCustomerSaleSummaryDataModel data = e.Group.Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel
                                                    ?? ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFCustomerSaleSummaryDataModel;
                if (data != null)
                {
                    if (data.IsUsingOriginalCurrency && !HasSingleCurrency(e.Group, data))
                    {
                        return;
                    }
                    e.CalculationOutput = data.IsUsingOriginalCurrency ? DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(data.Currency, sale) : DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, sale);
                    return;
                }
            }

            e.CalculationOutput = sale.ToString("c");
        }

        /// <summary>
        /// Walks the group depth-first, adding the named amount of each row and recursing into each
        /// subgroup. For a subgroup holding 10 and 20 plus a direct row of 5, the result is 35.
        /// Field names other than the three handled add nothing, and items of other types are
        /// skipped.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }
            decimal ret = 0;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    ret += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFCustomerSaleSummaryDataModel)
                {
                    if (fieldName == "SaleAmount")
                    {
                        ret += ((RFCustomerSaleSummaryDataModel)item).SaleAmount;
                    }
                    else if (fieldName == "TaxAmount")
                    {
                        ret += ((RFCustomerSaleSummaryDataModel)item).TaxAmount;
                    }
                    else if (fieldName == "BalanceDue")
                    {
                        ret += ((RFCustomerSaleSummaryDataModel)item).BalanceDue;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks every row at any depth against first.Currency and returns true for an empty
        /// group. object.Equals treats two null currencies as equal and otherwise uses the currency
        /// type's Equals.
        /// </summary>
        internal static bool HasSingleCurrency(CollectionViewGroup group, RFCustomerSaleSummaryDataModel first)
        {
            foreach (var item in group.Items)
            {
                CollectionViewGroup inner = item as CollectionViewGroup;
                RFCustomerSaleSummaryDataModel row = item as RFCustomerSaleSummaryDataModel;
                if ((inner != null && !HasSingleCurrency(inner, first)) || (row != null && !object.Equals(row.Currency, first.Currency)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles two kinds of drilldown, a data cell and a group header; any other kind or
        /// argument type is ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFCustomerSaleSummaryDataModel rfDataModel = null;
                string dataField = string.Empty;
                // Supplies the clicked column's binding path and its row; when that fails, nothing
                // opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out dataField, out rfDataModel))
                {
                    return;
                }
                // RecordId identifies the sale for ShowUIWindow at the end; the card cases use
                // CardId instead and return early.
                int recordId = rfDataModel.RecordId;
                Type type = null;
                UIViewType viewType = UIViewType.None;
                object[] parameters = null;

                switch (dataField)
                {
                    case "EventId":
                    case "DueDate":
                    case "AppliedAmountString":
                    case "DateOccurred":
                    case "DatePromised":
                    case "SaleAmountString":
                    case "BalanceDueString":
                    case "ReferenceForCard":
                    case "TaxAmountString":
                    case "Status":
                    case "FreightString":
                    case "TotalAmountString":
                    case "TaxIdNumber":
                    case "SalePerson.CardName":
                    case "ReferralSource":
                    case "ShippingMethod":
                        // Empty optional values make the click do nothing, matching the checks in
                        // IsCellDrilldownEnable. SalePerson is dereferenced here only when the
                        // clicked column is SalePerson.CardName.
                        if ((dataField == "DueDate" && !rfDataModel.DueDate.HasValue) || (dataField == "DatePromised" && !rfDataModel.DatePromised.HasValue) ||
                                (dataField == "ReferenceForCard" && string.IsNullOrEmpty(rfDataModel.ReferenceForCard)) || (dataField == "TaxIdNumber" && string.IsNullOrEmpty(rfDataModel.TaxIdNumber)) ||
                                (dataField == "SalePerson.CardName" && string.IsNullOrEmpty(rfDataModel.SalePerson.CardName)) || (dataField == "ReferralSource" && string.IsNullOrEmpty(rfDataModel.ReferralSource)) ||
                                (dataField == "ShippingMethod" && string.IsNullOrEmpty(rfDataModel.ShippingMethod)))
                        {
                            return;
                        }
                        // Historical sales open a historical-sale view keyed by the row's runtime
                        // type, and no form parameters are passed.
                        if (rfDataModel.IsHistoricalSale)
                        {
                            viewType = UIViewType.ViewHistoricalSale;
                            type = rfDataModel.GetType();
                        }
                        else
                        {
                            viewType = UIViewType.EnterSalesForm;
                            EnterSalesFormType formtype = EnterSalesFormType.Invoice;
                            // The status chooses the sales form and the API interface type. A
                            // status not listed keeps the Invoice form type and leaves type null.
                            switch (rfDataModel.Status)
                            {
                                case SaleReportStatus.Open:
                                case SaleReportStatus.PartiallyCompleted:
                                case SaleReportStatus.Completed:
                                    formtype = EnterSalesFormType.Invoice;
                                    type = typeof(API.ISaleEvent);
                                    break;

                                case SaleReportStatus.BackOrdered:
                                    formtype = EnterSalesFormType.Order;
                                    type = typeof(API.ISaleOrder);
                                    break;

                                case SaleReportStatus.Quotation:
                                    formtype = EnterSalesFormType.Quote;
                                    type = typeof(API.ISaleQuote);
                                    break;
                            }
                            parameters = new object[] { formtype };
                        }
                        break;
                    // The discount column opens the find-transactions view for sales, filtered to
                    // this sale's RecordId as InvoiceID.
                    case "DiscountAmountString":
                        viewType = UIViewType.FindEnterTransaction;
                        type = rfDataModel.GetType();
                        FindTransactionsSearchFilter searchFilter = new FindTransactionsSearchFilter();
                        searchFilter.InvoiceID = rfDataModel.RecordId;
                        parameters = new object[] { searchFilter, FindTransactionsType.EnterSale };
                        break;
                    case "Card.CustomField1":
                    case "Card.CustomField2":
                    case "Card.CustomField3":
                    case "Card.CardID":
                    case "Card.CustomListValue1":
                    case "Card.CustomListValue2":
                    case "Card.CustomListValue3":

                        // Card columns open the customer's card instead of a sale, provided the
                        // card is present and the clicked value is not empty.
                        if (rfDataModel.Card == null)
                        {
                            return;
                        }

                        if ((dataField == "Card.CustomListValue1" && string.IsNullOrEmpty(rfDataModel.Card.CustomListValue1))
                            || (dataField == "Card.CustomListValue2" && string.IsNullOrEmpty(rfDataModel.Card.CustomListValue2))
                            || (dataField == "Card.CustomListValue3" && string.IsNullOrEmpty(rfDataModel.Card.CustomListValue3))
                            || (dataField == "Card.CustomField1" && string.IsNullOrEmpty(rfDataModel.Card.CustomField1))
                            || (dataField == "Card.CustomField2" && string.IsNullOrEmpty(rfDataModel.Card.CustomField2))
                            || (dataField == "Card.CustomField3" && string.IsNullOrEmpty(rfDataModel.Card.CustomField3)))
                        {
                            return;
                        }
                        // Card.CardID opens the customer's transaction history; the custom fields
                        // and lists open the card details.
                        DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(rfDataModel.CardId, API.CardType.Customer,
                            dataField == "Card.CardID" ? CardDetailType.TransactionHistory : CardDetailType.Details);
                        return;
                    // Other columns still reach ShowUIWindow below with UIViewType.None, a null
                    // type and no parameters.
                    default:
                        break;
                }

                // Opens the chosen view read-only for the sale record.
                DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, type, recordId, EditMode.Read, parameters);
                return;
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFCustomerSaleSummaryDataModel rfDataModel = null;
                if (!GetDrilldownGroupHeader(drillDownArgs, out rfDataModel))
                {
                    return;
                }
                DataModelsService.RFDataViewModelFactory.ShowCardDetailUIView(rfDataModel.CardId, API.CardType.Customer, CardDetailType.TransactionHistory);
            }
        }

        /// <summary>
        /// Mirrors the column lists of OnReportDrilldown so that cells are enabled where the
        /// drilldown would open something. DiscountAmountString sits in the first list but has no
        /// empty-value check, so it is enabled for every summary row. Unlisted columns and
        /// non-summary items return false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFCustomerSaleSummaryDataModel rfDataModel = dataModel as RFCustomerSaleSummaryDataModel;
            if (rfDataModel == null)
            {
                return false;
            }
            switch (columnName)
            {
                case "EventId":
                case "DueDate":
                case "AppliedAmountString":
                case "DateOccurred":
                case "DatePromised":
                case "SaleAmountString":
                case "BalanceDueString":
                case "ReferenceForCard":
                case "TaxAmountString":
                case "Status":
                case "FreightString":
                case "DiscountAmountString":
                case "TotalAmountString":
                case "TaxIdNumber":
                case "SalePerson.CardName":
                case "ReferralSource":
                case "ShippingMethod":
                    // Same empty-value rules as the drilldown: missing dates and blank text
                    // disable the cell.
                    if ((columnName == "DueDate" && !rfDataModel.DueDate.HasValue) || (columnName == "DatePromised" && !rfDataModel.DatePromised.HasValue) ||
                                (columnName == "ReferenceForCard" && string.IsNullOrEmpty(rfDataModel.ReferenceForCard)) || (columnName == "TaxIdNumber" && string.IsNullOrEmpty(rfDataModel.TaxIdNumber)) ||
                                (columnName == "SalePerson.CardName" && string.IsNullOrEmpty(rfDataModel.SalePerson.CardName)) || (columnName == "ReferralSource" && string.IsNullOrEmpty(rfDataModel.ReferralSource)) ||
                                (columnName == "ShippingMethod" && string.IsNullOrEmpty(rfDataModel.ShippingMethod)))
                    {
                        return false;
                    }

                    return true;

                case "Card.CustomField1":
                case "Card.CustomField2":
                case "Card.CustomField3":
                case "Card.CardID":
                case "Card.CustomListValue1":
                case "Card.CustomListValue2":
                case "Card.CustomListValue3":

                    // Without a card, no card column can drill down.
                    if (rfDataModel.Card == null)
                    {
                        return false;
                    }

                    if ((columnName == "Card.CustomListValue1" && string.IsNullOrEmpty(rfDataModel.Card.CustomListValue1))
                        || (columnName == "Card.CustomListValue2" && string.IsNullOrEmpty(rfDataModel.Card.CustomListValue2))
                        || (columnName == "Card.CustomListValue3" && string.IsNullOrEmpty(rfDataModel.Card.CustomListValue3))
                        || (columnName == "Card.CustomField1" && string.IsNullOrEmpty(rfDataModel.Card.CustomField1))
                        || (columnName == "Card.CustomField2" && string.IsNullOrEmpty(rfDataModel.Card.CustomField2))
                        || (columnName == "Card.CustomField3" && string.IsNullOrEmpty(rfDataModel.Card.CustomField3)))
                    {
                        return false;
                    }

                    return true;

                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// The date range is set only when both the start and end dates have values; with either
        /// one missing, the range field is left as is.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (CustomerSaleSummaryDVM != null)
            {
                if (CustomerSaleSummaryDVM.StartDate.HasValue)
                {
                    if (CustomerSaleSummaryDVM.EndDate.HasValue)
                    {
                        SetReportDateRangeField(CustomerSaleSummaryDVM.StartDate.Value, CustomerSaleSummaryDVM.EndDate.Value);
                    }
                }
            }
            //custom label headers:
            CardCustomList1.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(2, 0).ListName;
            // The first argument, 2, is passed for every lookup, while the second argument 0, 1 or
            // 2 selects the label for column 1, 2 or 3. The headers are set even when the data
            // view model is null.
            CardCustomList2.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(2, 1).ListName;
            CardCustomList3.Header = DataModelsService.RFDataViewModelFactory.GetCustomLabel(2, 2).ListName;
            CardCustomField1.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(2, 0);
            CardCustomField2.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(2, 1);
            CardCustomField3.Header = DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(2, 2);

        }

        /// <summary>
        /// Only multi-currency mode changes anything beyond the base handling.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            if (!DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
            {
                return;
            }
            CustomerSaleSummaryDataViewProperties reportProperties = CustomerSaleSummaryDVM?.ReportDataViewProperties as CustomerSaleSummaryDataViewProperties;
            if (reportProperties != null)
            {
                // SingleOrDefault returns null when no group is named GrandTotal and throws when
                // more than one is.
                ReportGroup grandTotal = Groups.SingleOrDefault(g => g.PropertyName == "GrandTotal");
                if (grandTotal != null)
                {
                    grandTotal.GroupFooterVisiblity = reportProperties.ShowGrandTotal ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                }
                // Reapplies the group styles after the footer visibility has been set.
                UpdateGroupStyles(false);
            }
        }
    }
}
