// Stand-in for the host's report API filter properties (VALNEVIK.Huxley.Report.API.FilterProperties.*): the filter
// values the module's filter-property classes set and the data layer reads.
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;

namespace VALNEVIK.Huxley.Report.API.FilterProperties
{
    public interface IRfFilterProperties
    {
    }

    [Serializable]
    public class RfItemFilterGroup : IRfFilterProperties
    {
        public string CustomListDesc1 { get; set; }

        public string CustomListDesc2 { get; set; }

        public string CustomListDesc3 { get; set; }
    }

    [Serializable]
    public class RfItemSaleFilterGroup : IRfFilterProperties
    {
        public string IDFromFilter { get; set; }

        public string IDToFilter { get; set; }

        public decimal? AmountFromFilter { get; set; }

        public decimal? AmountToFilter { get; set; }

        public IEnumerable<int> CategoryFilters { get; set; }

        public IEnumerable<int> ReferralSourceFilters { get; set; }

        public IEnumerable<int> ShippingMethodFilters { get; set; }

        public IEnumerable<int> SalesPersonFilters { get; set; }

        public DateTime? PromisedDateFromFilter { get; set; }

        public DateTime? PromisedDateToFilter { get; set; }

        public string ReferenceForCardFromFilter { get; set; }

        public string ReferenceForCardToFilter { get; set; }

        public string IdentifierFilter { get; set; }

        public IEnumerable<string> CurrencyFilters { get; set; }
    }

    [Serializable]
    public class RfItemSaleSummaryFilterProperties : IRfFilterProperties
    {
        public ItemGroupBy ItemGroupBy { get; set; }

        public IEnumerable<int> ItemFilters { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }

    [Serializable]
    public class RfGeneralLedgerDetailFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> AccountFilters { get; set; }

        public bool IncludeNoActivity { get; set; }
    }

    [Serializable]
    public class RFSupplierPaymentHistoryFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> SupplierFilters { get; set; }

        public string Identifier { get; set; }

        public RFSupplierPaymentHistoryFilterGroup SupplierPaymentHistoryFilterGroup { get; set; } = new RFSupplierPaymentHistoryFilterGroup();
    }

    [Serializable]
    public class RFSupplierPaymentHistoryFilterGroup : IRfFilterProperties
    {
        public string IDFromFilter { get; set; }

        public string IDToFilter { get; set; }

        public decimal? AmountFromFilter { get; set; }

        public decimal? AmountToFilter { get; set; }

        public IEnumerable<int> CategoryFilters { get; set; }

        public IEnumerable<int> ShippingMethodFilters { get; set; }

        public DateTime? SessionDateFromFilter { get; set; }

        public DateTime? SessionDateToFilter { get; set; }

        public string POFromFilter { get; set; }

        public string POToFilter { get; set; }

        public string SupplierInvoiceNoFromFilter { get; set; }

        public string SupplierInvoiceNoToFilter { get; set; }

        public string Memo { get; set; }

        public IEnumerable<int> CurrencyFilters { get; set; }

        public IEnumerable<int> UserFilters { get; set; }
    }
}

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Accounts
{
    [Serializable]
    public class RfAccountTransactionsAccrualFilterProperties : IRfFilterProperties
    {
        public int SourceJournal { get; set; }

        public IEnumerable<int> AccountFilters { get; set; }

        public RfAccountTransactionsAccrualGroupFilter GroupFilter { get; set; } = new RfAccountTransactionsAccrualGroupFilter();
    }

    [Serializable]
    public class RfAccountTransactionsAccrualGroupFilter : IRfFilterProperties
    {
        public string IdFromFilter { get; set; }

        public string IdToFilter { get; set; }

        public decimal? AmountFromFilter { get; set; }

        public decimal? AmountToFilter { get; set; }

        public DateTime? SessionFromFilter { get; set; }

        public DateTime? SessionToFilter { get; set; }

        public string MemoPayeeFilter { get; set; }

        public IEnumerable<int> CategoryFilter { get; set; }

        public IEnumerable<int> UserIdFilter { get; set; }

        public IEnumerable<int> CurrencyFilter { get; set; }

        public IEnumerable<int> CardsFilter { get; set; }

        public IEnumerable<int> JobsFilter { get; set; }
    }
}

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Inventory
{
    [Serializable]
    public class RfAnalyseInventorySummaryFilterProperties : IRfFilterProperties
    {
        public ProductCode Product { get; set; }

        public IEnumerable<int> SelectedItemIds { get; set; }

        public bool IncludeZeroQuantities { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }

    [Serializable]
    public class RfInventoryCountSheetFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemIds { get; set; }

        public IEnumerable<int> LocationIds { get; set; }

        public bool IncludeZeroQuantities { get; set; }

        public bool IncludeInactiveItems { get; set; }

        public bool IncludeInactiveLocations { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }

    [Serializable]
    public class RfItemListSummaryFilterProperties : IRfFilterProperties
    {
        public ProductCode Product { get; set; }

        public IEnumerable<int> ItemsFilters { get; set; }

        public IEnumerable<int> SupplierFilters { get; set; }

        public bool IncludeZeroQuantities { get; set; }

        public IncludeItems IncludeItems { get; set; }

        public SellPriceType SellingPriceType { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }

    [Serializable]
    public class RfItemRegisterDetailsFilterProperties : IRfFilterProperties
    {
        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public IEnumerable<int> ItemFilters { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }

    [Serializable]
    public class RfItemRegisterSummaryFilterProperties : IRfFilterProperties
    {
        public DateTime AsOfDate { get; set; }

        public IEnumerable<int> ItemsFilters { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }

    [Serializable]
    public class RfItemSalesHistoryFilterProperties : IRfFilterProperties
    {
        public DateTime StartDate { get; set; }

        public IEnumerable<int> ItemFilters { get; set; }

        public RfItemFilterGroup FilterGroup { get; set; }
    }

    [Serializable]
    public class RfPriceAnalysisFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemIds { get; set; }

        public RfPriceListFilterItemFilterGroup ItemFilterGroup { get; set; } = new RfPriceListFilterItemFilterGroup();
    }

    [Serializable]
    public class RfPriceListFilterItemFilterGroup : IRfFilterProperties
    {
        public string CustomListDesc1 { get; set; }

        public string CustomListDesc2 { get; set; }

        public string CustomListDesc3 { get; set; }
    }
}

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Purchases
{
    public interface IRfBasePurchaseFilterProperties : IRfFilterProperties
    {
        string EventIdFrom { get; set; }

        string EventIdTo { get; set; }

        decimal? PurchaseAmountFrom { get; set; }

        decimal? PurchaseAmountTo { get; set; }

        IEnumerable<int> CategoryIds { get; set; }

        IEnumerable<int> ShippingMethodIds { get; set; }

        DateTime? PromisedDateFrom { get; set; }

        DateTime? PromisedDateTo { get; set; }

        string ItemSupplierInvoiceNumberFrom { get; set; }

        string ItemSupplierInvoiceNumberTo { get; set; }
    }

    [Serializable]
    public class RfItemPurchasesFilterProperties : IRfBasePurchaseFilterProperties
    {
        public DateTime DateOccurredFrom { get; set; }

        public DateTime DateOccurredTo { get; set; }

        public PurchaseReportStatus Status { get; set; }

        public IEnumerable<int> ItemIds { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();

        public string EventIdFrom { get; set; }

        public string EventIdTo { get; set; }

        public decimal? PurchaseAmountFrom { get; set; }

        public decimal? PurchaseAmountTo { get; set; }

        public IEnumerable<int> CategoryIds { get; set; }

        public IEnumerable<int> ShippingMethodIds { get; set; }

        public DateTime? PromisedDateFrom { get; set; }

        public DateTime? PromisedDateTo { get; set; }

        public string ItemSupplierInvoiceNumberFrom { get; set; }

        public string ItemSupplierInvoiceNumberTo { get; set; }
    }

    [Serializable]
    public class RfItemAnalysePurchasesMultiPeriodFilterProperties : IRfFilterProperties
    {
        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public IEnumerable<int> ItemFilters { get; set; }

        public bool IncludeZeroBalance { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();

        public AnalysePurchasesMode AnalyseMode { get; set; }
    }

    /// <summary>What the item purchase analysis adds up.</summary>
    public enum AnalysePurchasesMode
    {
        DollarsBought,
        UnitsBought,
    }
}

namespace VALNEVIK.Huxley.Report.API.FilterProperties.Sales
{
    [Serializable]
    public class RfItemAnalyseSalesBaseFilterProperties : IRfFilterProperties
    {
        public IEnumerable<int> ItemFilters { get; set; }

        public bool IncludeZeroBalance { get; set; }

        public RfItemFilterGroup ItemFilterGroup { get; set; } = new RfItemFilterGroup();
    }

    [Serializable]
    public class RfItemAnalyseSalesFilterProperties : RfItemAnalyseSalesBaseFilterProperties
    {
    }

    [Serializable]
    public class RfItemAnalyseSalesMultiPeriodFilterProperties : RfItemAnalyseSalesBaseFilterProperties
    {
        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public AnalyseSalesMode AnalyseMode { get; set; }
    }

    /// <summary>What the item sales analysis adds up.</summary>
    public enum AnalyseSalesMode
    {
        DollarsSold,
        UnitsSold,
        CostOfSales,
    }
}
