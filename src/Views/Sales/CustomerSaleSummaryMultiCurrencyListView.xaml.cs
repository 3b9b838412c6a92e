/*
 * Renders a customer sale summary report in which amounts can be shown in their original
 * currencies. The constructor builds the XAML, adds a bold sub-header block and points every
 * footer's Calc event at shared static handlers that sum sale, tax and balance-due values for
 * whichever group they are given. When the data context changes, the original-currency flag and
 * the data view properties decide which groups are inserted (grand total, card, currency) and in
 * what order. Clicks on cells and group headers open sale, historical sale, transaction search or
 * customer card windows in read-only mode. Each layout pass shifts the date range field and places
 * the sub-header from the same captured margin.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for CustomerSaleSummaryMultiCurrencyListView.xaml
    /// </summary>
    public partial class CustomerSaleSummaryMultiCurrencyListView : ReportView
    {
        /// <summary>
        /// Typed view of DataViewModel, re-cast on every read; it is null when DataViewModel is
        /// null or of another type.
        /// </summary>
        private CustomerSaleSummaryDataViewModel CustomerSaleSummaryDVM
        {
            get
            {
                return DataViewModel as CustomerSaleSummaryDataViewModel;
            }
        }

        /// <summary>
        /// Set on the text block in AddHeaderItem and matched in UpdateSubHeader to find that block
        /// among HeaderItems, so both must use this one value.
        /// </summary>
        private const string SubHeaderId = "TITLE_SUBHEADER";

        /// <summary>
        /// Margin of the date range field before this view shifts it; null until the first
        /// UpdateSubHeader pass captures it.
        /// </summary>
        private Thickness? originalDateRangeMargin;
        /// <summary>
        /// Margin this view last gave the date range field, used to tell its own shift apart from a
        /// margin set elsewhere.
        /// </summary>
        private Thickness? shiftedDateRangeMargin;

        public CustomerSaleSummaryMultiCurrencyListView()
			: base()
		{
			// InitializeComponent assigns the named XAML elements, so it must run before the steps
			// below that read taxColumn, footerSaleAmount and the others.
			this.InitializeComponent();

            // The sub-header starts with no text; UpdateSubHeader fills it in once the data view
            // model is known.
            AddHeaderItem();
			this.InitializeReportColumnHeaders();
            // The card footers, grand-total footers and original-currency footers share one
            // handler per measure; each handler sums only the group passed in its event args, so
            // one handler gives a different total in each footer.
            this.footerSaleAmount.Calc += footerSaleAmount_Calc;
            this.footerTaxAmount.Calc += footerTaxAmount_Calc;
            this.footerBalanceDue.Calc += footerBalanceDue_Calc;
            this.footerGrandSaleAmount.Calc += footerSaleAmount_Calc;
            this.footerGrandTaxAmount.Calc += footerTaxAmount_Calc;
            this.footerGrandBalanceDue.Calc += footerBalanceDue_Calc; 
            // The total label is built from the group's first row, not summed.
            this.footerTotalLabel.Calc += footerTotalLabel_Calc;
            this.footerOriginalCurrencySaleAmount.Calc += footerSaleAmount_Calc;
            this.footerOriginalCurrencyTaxAmount.Calc += footerTaxAmount_Calc;
            this.footerOriginalCurrencyBalanceDue.Calc += footerBalanceDue_Calc; 
		}

        /// <summary>
        /// Adds the sub-header block once, with CanDelete false; UpdateSubHeader later finds it by
        /// SubHeaderId.
        /// </summary>
        private void AddHeaderItem()
        {
            HeaderItems.Add(new RFTextBlock
            {
                CanDelete = false,
                RFControlId = SubHeaderId,
                FontWeight = FontWeights.Bold
            });
        }

		/// <summary>
		/// Initializes the report column headers.
		/// </summary>
		private void InitializeReportColumnHeaders()
		{ 
			
			// A localised header replaces the XAML header only when the lookup returns text; on
			// null or empty the XAML header stays.
			var taxLabel = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
			if (!string.IsNullOrEmpty(taxLabel))
			{
				this.taxColumn.Header = taxLabel;
			}

			// The tax ID column follows the same rule: a missing localised string keeps the header
			// from the XAML.
			var taxIdLabel = RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSale_TaxID");
			if (!string.IsNullOrEmpty(taxIdLabel))
			{
				this.taxIdColumn.Header = taxIdLabel;
			}
		}

        /// <summary>
        /// Takes card name and currency code from the first row of the group, giving card name, a
        /// space, currency code, a space and "Total:". With no first data model, CalculationOutput
        /// is left as it was.
        /// </summary>
        private static void footerTotalLabel_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var registerSaleLineDM = e.Group.FirstDataModel<RFCustomerSaleSummaryDataModel>();
            if (registerSaleLineDM == null)
                return;

            e.CalculationOutput = registerSaleLineDM.Card.CardName + " " + registerSaleLineDM.Currency.Code + " Total:";
        }

        /// <summary>
        /// A null or empty group leaves CalculationOutput unset. Otherwise BalanceDue is summed
        /// over the group and formatted with "n2", so 1234.5 shows as 1,234.50 under an en-US
        /// culture.
        /// </summary>
        private static void footerBalanceDue_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            var totalBalanceDue = e.Group.Sum<RFCustomerSaleSummaryDataModel>(x => x.BalanceDue);
            e.CalculationOutput = totalBalanceDue.ToString("n2");
        }

        /// <summary>
        /// Same pattern as the balance handler but over TaxAmount; it is attached to three footers,
        /// so the sum follows whichever group raised the event.
        /// </summary>
        private static void footerTaxAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            var totalNumber = e.Group.Sum<RFCustomerSaleSummaryDataModel>(x => x.TaxAmount);
            e.CalculationOutput = totalNumber.ToString("n2");
        }

        /// <summary>
        /// Sums SaleAmount over the group with two-decimal "n2" formatting; e.g. rows of 100 and
        /// 50.255 give 150.26 after rounding.
        /// </summary>
        private static void footerSaleAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
                return;

            var totalAmount = e.Group.Sum<RFCustomerSaleSummaryDataModel>(x => x.SaleAmount);
            e.CalculationOutput = totalAmount.ToString("n2");
        }

        /// <summary>
        /// Handles two kinds of click: a data cell opens a view chosen by its column, and a group
        /// header opens the customer card.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Both the drilldown type and the runtime type of the args must match before the cell
            // is resolved.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFCustomerSaleSummaryDataModel reportDM;
                string columnName;
                // Resolves the clicked column name and row; when it cannot, nothing is opened.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out reportDM))
                    return;

                // RecordId is the object passed to ShowUIWindow for sale and discount clicks; card
                // clicks use CardId instead.
                var objectToShow = reportDM.RecordId;
                Type contractType = null;
                var viewType = UIViewType.Undefined;
                object[] constructorParams = null;
                switch (columnName)
                {
                    // Every column in this run of cases opens the sale itself, whichever field was
                    // clicked.
                    case Property<RFCustomerSaleSummaryDataModel>.Name.EventId:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.DueDate:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Freight:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.DateOccurred:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.CurrencyCode:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.DatePromised:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.SaleAmount:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.BalanceDue:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.TaxAmount:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Status:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.ReferenceForCard:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.TotalAmount:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.TaxIdNumber:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.SalePerson + "." + Property<RFCurrencyDataModel>.Name.CardName:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.ReferralSource:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.ShippingMethod:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.AppliedAmount:

                        // Mirrors the blank-value checks in IsCellDrilldownEnable, so an empty
                        // date, reference, tax ID, sales person, referral source or shipping
                        // method opens nothing.
                        if ((columnName == Property<RFCustomerSaleSummaryDataModel>.Name.DueDate && reportDM.DueDate == null) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.DatePromised && reportDM.DatePromised == null) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.ReferenceForCard && string.IsNullOrEmpty(reportDM.ReferenceForCard)) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.TaxIdNumber && string.IsNullOrEmpty(reportDM.TaxIdNumber)) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.SalePerson + "." + Property<RFCurrencyDataModel>.Name.CardName && string.IsNullOrEmpty(reportDM.SalePerson.CardName))||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.ReferralSource && string.IsNullOrEmpty(reportDM.ReferralSource))||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.ShippingMethod && string.IsNullOrEmpty(reportDM.ShippingMethod)))
                        {
                            return;
                        }
                        // A historical sale opens the historical detail view, with the row's own
                        // runtime type as the contract type.
                        var typeMap = reportDM.GetType();
                        if (reportDM.IsHistoricalSale)
                        {
                            viewType = UIViewType.HistoricalSaleDetail;
                            contractType = typeMap;
                        }
                        else
                        {
                            // A live sale opens the sale entry form, with the form kind and
                            // contract interface chosen by status. For any status not named below,
                            // saleType stays invoice and contractType stays null.
                            viewType = UIViewType.EnterSale;
                            var saleType = EnterSalesFormType.EnterSalesInvoice;
                            switch (reportDM.Status)
                            {
                                case SaleReportStatus.InvoiceNotYetSent:
                                case SaleReportStatus.InvoiceSent:
                                case SaleReportStatus.InvoicePaid:
                                    saleType = EnterSalesFormType.EnterSalesInvoice;
                                    contractType = typeof(ISaleEvent);
                                    break;
                                case SaleReportStatus.Order:
                                    saleType = EnterSalesFormType.EnterSalesOrder;
                                    contractType = typeof(ISaleOrder);
                                    break;
                                case SaleReportStatus.Quote:
                                    saleType = EnterSalesFormType.EnterSalesQuote;
                                    contractType = typeof(ISaleQuote);
                                    break;
                            }
                            // The form kind goes to the view as its only constructor argument.
                            constructorParams = new object[] { saleType };
                        }
                        break;
                    // The discount column does not open the sale. It opens a transaction search
                    // filtered to this invoice's RecordId, with InvoiceTransactions as the search
                    // type.
                    case Property<RFCustomerSaleSummaryDataModel>.Name.DiscountAmount:
                        viewType = UIViewType.FindTransactions;
                        contractType = reportDM.GetType();
                        var filter = new FindTransactionsSearchFilter();
                        filter.InvoiceID = reportDM.RecordId;
                        constructorParams = new object[] { filter, FindTransactionsType.InvoiceTransactions };
                        break;
                    // Card columns open the customer card rather than the sale.
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CardID:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue1:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue2:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue3:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField1:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField2:
                    case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField3:
                        // A row without a card opens nothing.
                        if (reportDM.Card == null)
                            return;
                        // An empty custom list or custom field value opens nothing, matching
                        // IsCellDrilldownEnable.
                        if ((columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue1 && string.IsNullOrEmpty(reportDM.Card.CustomListValue1)) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue2 && string.IsNullOrEmpty(reportDM.Card.CustomListValue2)) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue3 && string.IsNullOrEmpty(reportDM.Card.CustomListValue3)) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField1 && string.IsNullOrEmpty(reportDM.Card.CustomField1)) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField2 && string.IsNullOrEmpty(reportDM.Card.CustomField2)) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField3 && string.IsNullOrEmpty(reportDM.Card.CustomField3)))
                        {
                            return;
                        }
                        // The CardID column opens the main card details; any custom list or custom
                        // field column opens the custom field section instead.
                        var cardDetailType = columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CardID
                                                         ? CardDetailType.CardDetails
                                                         : CardDetailType.CardCustomField;
                        // Card drilldown returns here and so never reaches the ShowUIWindow call
                        // below.
                        RFDataViewModelFactory.ShowCardDetailUIView(reportDM.CardId, CardType.Customer, cardDetailType);
                        return;
                }

                // Reached by the sale and discount cases, and by any column no case names, using
                // whatever view type, contract and parameters the switch left; every window opens
                // read-only.
                RFDataViewModelFactory.ShowUIWindow(viewType, contractType, objectToShow, EditMode.ReadOnly, constructorParams);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                     drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            { 
                // A group header click resolves the first row of the group and opens its customer
                // card details.
                RFCustomerSaleSummaryDataModel reportDM;
                if (!GetDrilldownGroupHeader(drillDownArgs, out reportDM)) 
                    return;

                RFDataViewModelFactory.ShowCardDetailUIView(reportDM.CardId, CardType.Customer, CardDetailType.CardDetails);
            }
        }

        /// <summary>
        /// Decides whether a cell may be clicked. Its case lists and blank checks track
        /// OnReportDrilldown, so a cell is enabled only where a click opens something.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var reportDM = dataModel as RFCustomerSaleSummaryDataModel;
            // Rows of any other model type are never clickable.
            if (reportDM == null)
                return false;

            switch (columnName)
            {
                // DiscountAmount is listed here with the sale columns but has no blank check, so
                // it is always enabled; OnReportDrilldown handles it in its own case.
                case Property<RFCustomerSaleSummaryDataModel>.Name.EventId:
                case Property<RFCustomerSaleSummaryDataModel>.Name.DueDate:
                case Property<RFCustomerSaleSummaryDataModel>.Name.Freight:
                case Property<RFCustomerSaleSummaryDataModel>.Name.DateOccurred:
                case Property<RFCustomerSaleSummaryDataModel>.Name.CurrencyCode:
                case Property<RFCustomerSaleSummaryDataModel>.Name.DatePromised:
                case Property<RFCustomerSaleSummaryDataModel>.Name.SaleAmount:
                case Property<RFCustomerSaleSummaryDataModel>.Name.BalanceDue:
                case Property<RFCustomerSaleSummaryDataModel>.Name.TaxAmount:
                case Property<RFCustomerSaleSummaryDataModel>.Name.Status:
                case Property<RFCustomerSaleSummaryDataModel>.Name.ReferenceForCard:
                case Property<RFCustomerSaleSummaryDataModel>.Name.DiscountAmount:
                case Property<RFCustomerSaleSummaryDataModel>.Name.ReferralSource:
                case Property<RFCustomerSaleSummaryDataModel>.Name.ShippingMethod:
                case Property<RFCustomerSaleSummaryDataModel>.Name.TotalAmount:
                case Property<RFCustomerSaleSummaryDataModel>.Name.TaxIdNumber:
                case Property<RFCustomerSaleSummaryDataModel>.Name.SalePerson + "." + Property<RFCurrencyDataModel>.Name.CardName:
                case Property<RFCustomerSaleSummaryDataModel>.Name.AppliedAmount:

                    // A listed column is disabled only when its own value is null or empty; every
                    // other listed column returns true.
                    if ((columnName == Property<RFCustomerSaleSummaryDataModel>.Name.DueDate && reportDM.DueDate == null) ||
                        (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.DatePromised
                        && reportDM.DatePromised == null) ||
                        (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.ReferenceForCard
                        && string.IsNullOrEmpty(reportDM.ReferenceForCard)) ||
                        (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.TaxIdNumber
                        && string.IsNullOrEmpty(reportDM.TaxIdNumber)) ||
                        (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.SalePerson + "." + Property<RFCurrencyDataModel>.Name.CardName
                        && string.IsNullOrEmpty(reportDM.SalePerson.CardName))||
                        (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.ReferralSource
                        && string.IsNullOrEmpty(reportDM.ReferralSource))||
                        (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.ShippingMethod
                        && string.IsNullOrEmpty(reportDM.ShippingMethod)))
                    {
                        return false;
                    }
                    return true;
                case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CardID:
                case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue1:
                case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue2:
                case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue3:
                case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField1:
                case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField2:
                case Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField3:
                    {
                        // Without a card no card column can drill down, whatever its value.
                        if (reportDM.Card == null)
                            return false;

                        // An empty custom list or custom field disables the cell; CardID is
                        // enabled whenever a card is present.
                        if ((columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue1
                         && string.IsNullOrEmpty(reportDM.Card.CustomListValue1)) ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue2 && string.IsNullOrEmpty(reportDM.Card.CustomListValue2))
                            ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomListValue3 && string.IsNullOrEmpty(reportDM.Card.CustomListValue3))
                            ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField1 && string.IsNullOrEmpty(reportDM.Card.CustomField1))
                            ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField2 && string.IsNullOrEmpty(reportDM.Card.CustomField2))
                            ||
                            (columnName == Property<RFCustomerSaleSummaryDataModel>.Name.Card + "." + Property<RFCustomerSaleSummaryDataModel.RFCard>.Name.CustomField3 && string.IsNullOrEmpty(reportDM.Card.CustomField3)))
                        {
                            return false;
                        }
                        return true;
                    }
            }

            // Any column not named in a case is never clickable.
            return false;
        }

        /// <summary>
        /// Fills the date range and the custom list and field headers. The date range is set only
        /// when both dates have values; the six headers are set even when the data view model is
        /// null.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (CustomerSaleSummaryDVM != null)
            {
                if ((CustomerSaleSummaryDVM.StartDate != null) && (CustomerSaleSummaryDVM.EndDate != null))
                {
                    SetReportDateRangeField(
                        CustomerSaleSummaryDVM.StartDate.Value,
                        CustomerSaleSummaryDVM.EndDate.Value);
                }
            }

            // Custom list headers use the ListName of the customer custom label for each of the
            // three lists.
            this.CardCustomList1.Header = RFDataViewModelFactory.GetCustomLabel(CardType.Customer, CardCustomListNumber.CustomList1).ListName;
            this.CardCustomList2.Header = RFDataViewModelFactory.GetCustomLabel(CardType.Customer, CardCustomListNumber.CustomList2).ListName;
            this.CardCustomList3.Header = RFDataViewModelFactory.GetCustomLabel(CardType.Customer, CardCustomListNumber.CustomList3).ListName;

            // Custom field headers take the customer label text for each of the three fields.
            this.CardCustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Customer, CustomFieldType.CustomField1);
            this.CardCustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Customer, CustomFieldType.CustomField2);
            this.CardCustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Customer, CustomFieldType.CustomField3);
        }

        /// <summary>
        /// Rebuilds the groups before the base handler runs, then refreshes group styles. When the
        /// data view model or its properties are missing, the method returns early and the base
        /// handler is not called.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            var filter = CustomerSaleSummaryDVM?.ReportDataViewProperties as CustomerSaleSummaryDataViewProperties;
            if (filter == null)
            {
                return;
            }
            // The original-currency flag comes from the filter provider, not from the data view
            // properties, and drives both the grouping and the footer visibility.
            var isUsingOriginatingCurrency = CustomerSaleSummaryDVM.FilterPropertyProvider.IsUsingOriginalCurrency;
            SetReportGroup(filter, isUsingOriginatingCurrency);
            base.OnViewDataContextChanged(e);

            this.UpdateGroupStyles(false);
        }

        /// <summary>
        /// Rebuilds Groups from scratch, in insertion order. Flag off: grand total, then card with
        /// its footer shown. Flag on with ShowGrandTotal: grand total, card with its footer hidden,
        /// then currency. Flag on without it: card, then currency.
        /// </summary>
        private void SetReportGroup(CustomerSaleSummaryDataViewProperties dataView, bool showOriginatingCurrency)
        {
            Groups.Clear();
            int index = 0;
            // The grand total is left out only when original currency is shown and ShowGrandTotal
            // is false.
            if (!showOriginatingCurrency || dataView.ShowGrandTotal)
            {
                Groups.Insert(index++, groupGrandTotal);
            }
            Groups.Insert(index++, groupCard);   
            // The card footer is shown only when amounts are not in original currency; with the
            // flag on, currency is the innermost group and comes after card.
            groupCard.GroupFooterVisiblity = showOriginatingCurrency ? Visibility.Collapsed : Visibility.Visible;
            if (showOriginatingCurrency)
            {
                Groups.Insert(index++, groupCurrency);
            }
        }

        /// <summary>
        /// The base layout runs first so the sub-header reads the date range field's margin after
        /// base has placed it.
        /// </summary>
        protected override void UpdateBaseReportControlsLayout()
        {
            base.UpdateBaseReportControlsLayout();
            UpdateSubHeader();
        }

        private void UpdateSubHeader()
        {
            // Without a date range field or the sub-header block there is nothing to position.
            if (ReportDateRangeField == null)
                return;

            var subHeaderControl = HeaderItems.OfType<RFTextBlock>().FirstOrDefault(a => a.RFControlId == SubHeaderId);
            if (subHeaderControl == null)
                return;

            // The original margin is captured once. Both offsets below are taken from it, so the
            // sub-header does not inherit the date field's shift. The unshifted margin is kept
            // while the field still has the margin set here, so repeated layout passes do not shift
            // it again.
            if (ReportDateRangeField.Margin != shiftedDateRangeMargin)
            {
                // On the first pass shiftedDateRangeMargin is null, so the test is true and the
                // margin is captured before .Value is read below.
                originalDateRangeMargin = ReportDateRangeField.Margin;
            }
            var marginOrigin = originalDateRangeMargin.Value;
            // text should move right
            ReportDateRangeField.Margin = MultiCurrencyViewHelper.IncreaseBounding(marginOrigin, 0d, 13d, 0d, 0d);
            // Records the margin just set, so the next pass sees its own shift and keeps the
            // captured original.
            shiftedDateRangeMargin = ReportDateRangeField.Margin;

            // The sub-header text depends on the original-currency flag and the local currency
            // format, both read from the data view model.
            subHeaderControl.Text = MultiCurrencyViewHelper.CalcSubHeaderTextForCurrency(CustomerSaleSummaryDVM.FilterPropertyProvider.IsUsingOriginalCurrency, CustomerSaleSummaryDVM.LocalCurrencyFormat);

            // header should move left
            subHeaderControl.Margin = MultiCurrencyViewHelper.IncreaseBounding(marginOrigin, 0d, -5d, 0d, 0d);
        }
    }
}
