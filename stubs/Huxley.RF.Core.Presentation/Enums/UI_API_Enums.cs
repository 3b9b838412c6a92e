// Stand-in for the host's enumerations in VALNEVIK.Huxley.UI.API.Enums.

namespace VALNEVIK.Huxley.UI.API.Enums
{
    public enum CardDetailType
    {
        Statistics,
        Notes,
        Payment,
        General,
        OtherDetails,
        Bank,
        CustomFields,
        Details,
        Profile,
        CardOverview,
        Contact,
        NotesAndPassword,
        Summary,
        Integrated,
        Timesheet,
        Payroll,
        Standard,
        Detail,
        SupplierDetail,
        Customize,
        TaxID,
        Address,
        FilterCardCardName,
        CardDetail,
        CustomField,
        CardInfo,
        AdditionalInfo,
        ContactList,
        BalancesAndLimit,
        FinanceAndTerms,
        Financial,
        Custom,
        Category,
        Account,
        View,
        GeneralTab,
        CustomFieldTab,
        AnalysePaymentTab,
        CustomProperty,
        RFStandard,
        Edit,
        Display,
        CustomDetails,
        Billing,
        CustomerUI,
        CustomizeListUI,
        Normal,
        ReadOnly,
        Default,
        CardDetails,
        CardCustomField,
        TransactionHistory,
        Self,
        ElectronicPayment,
        Communication,
        CardHistory_History,
        CardDetails_Custom,
        CardDetails_Identification,
        CardDetails_Home,
        Additional,
        Credit,
        Options,
        SellingDetails,
        CustomDetail,
        BusinessDetails,
        Payments,
        Sales,
        Other,
        Snapshot,
    }

    public enum PayrollReportPeriod
    {
        None,
        July,
        August,
        September,
        October,
        November,
        December,
        January,
        February,
        March,
        April,
        May,
        June,
        YearToDate,
        LastQuarter,
        Quarter1,
        Quarter2,
        CurrentHalfYear,
        Custom,
        Q1,
        JulyToAugust,
        JulyToOctober,
        JulyToNovember,
        JulyToDecember,
        JanuaryToFebruary,
        JanuaryToApril,
        JanuaryToMay,
        JanuaryToJune,
        JanuaryToJuly,
        Half1,
        Half2,
        Q2,
        Q3,
        Year,
        FirstQuarter,
        SecondQuarter,
        ThirdQuarter,
        FourthQuarter,
        ThisPayrollYear,
        SpecificDateRange,
        Yesterday,
        ThisWeek,
        LastWeek,
        LastPayrollWeek,
        LastPayrollMonth,
        Weekly,
        Fortnightly,
        Monthly,
        Quarterly,
        Yearly,
        BASReport,
        DateRange,
        Quarter3,
        Quarter4,
        YTD,
        // The payroll period ribbon's quarter and whole-year items: the period item gives them the
        // ranges its filter reads back as these items (Jul-Sep, Oct-Dec, Jan-Mar, Apr-Jun, year).
        JulyToSeptember = YearToDate,
        OctoberToDecember = LastQuarter,
        JanuaryToMarch = Quarter1,
        AprilToJune = Quarter2,
        FullYear = CurrentHalfYear,
        // The payroll reports' PERIOD defaults come with this month to date, the ribbon's None
        // (custom range) item.
        LastPeriod = None,
        Thismonth = None,
        NotSet = None,
    }

    public enum FindTransactionsType
    {
        Account,
        Transactions,
        ByDateRange,
        StateLedger,
        ReportDrilldown,
        Advance,
        AccountTransactions,
        SearchResult,
        BalanceDetail,
        ProfitAndLoss,
        Journal,
        BalanceSheetAccount,
        TransactionLines,
        CategoriesTransactionReport,
        TransactionList,
        JournalTransaction,
        Job,
        BasedOnPayrollCategory,
        Purchase,
        TransactionHistory,
        AllTransactionReport,
        SupplierTransactions,
        Purchases,
        Discounts,
        ByBill,
        TaxEvents,
        ShowInvoicesOnly,
        InvoiceTransactions,
        EnterSale,
        DiscountAllocation,
        Invoices,
        Receivables,
        Sales,
        Sale,
        ViewHistoricalTransaction,
        AmountReceivedByCustomer,
        ShowInvoice,
    }

    public enum InventoryItemDetailType
    {
        GeneralDetails,
        AdditionalDetails,
        Selling,
        Buying,
        AsInventoryCard,
        AsNameDescriptionCustomLists,
        AsDetails,
        Standard,
        Custom,
        BuildAssets,
        SellingPrice,
        BuyingPrice,
        Item,
        Purchasing,
        Sales,
        Item_PurchasingTab,
        Item_SellingTab,
        Item_StandardTab,
        Item_CustomTab,
        Details,
        MasterDetails,
        Pricing,
        Misc,
        InventoryItemEdit,
        ReadOnly,
        ItemSummary,
        StandardCost,
        All,
        Vendors,
        Costing,
        General,
        Normal,
        Detail,
        Description,
    }

    public enum AccountDetailType
    {
        DetailView1,
        DetailView2,
        DetailView3,
        Details,
        YTDChart,
        ReadOnly,
        GeneralLedger,
        CreditDebitHistory,
        Summary,
        ProfitAndLoss,
        Transactions,
        Standard,
        BusinessEvents,
        Modal,
        Ledger,
        Normal,
        Detail,
        Description,
    }

    public enum EnterSalesFormType
    {
        Invoice,
        Order,
        Quote,
        Commitment,
        SaleOrders,
        EnterSalesInvoice,
        EnterSalesOrder,
        EnterSalesQuote,
        ESAF_INVOICE_DETAIL,
        ESAF_ORDER_DETAIL,
        ESAF_QUOTE_DETAIL,
    }

    public enum EnterPurchasesFormType
    {
        Bill,
        Order,
        Quote,
        Commitment,
        PurchaseOrder,
        PurchaseOrders,
        Invoice,
        PurchaseTransaction,
        BuyingDetails,
        Ordering,
        Quoting,
    }

    public enum PurchaseRegisterTypes
    {
        AllPurchases,
        CashPurchases,
        CreditPurchases,
        OpenPurchases,
        ClosedPurchases,
        OrderPurchases,
    }

    public enum CardDetailPayrollSubType
    {
        UnpaidClockSummary,
        Superannuation,
        Payroll,
        PayrollDetails,
        Earnings,
    }

    public enum AccountFormLoadType
    {
        LastYearAccount,
        SystemAccount,
        AccountRegister,
        LastYear,
        OtherScreen,
    }

    public enum PurchaseReportType
    {
        Service,
        POSTransaction,
        StandardTimeBilling,
        Prepayment,
    }

    public enum SaleReportType
    {
        Product,
        Activity,
        Account,
        FreightAccount,
        Item,
        Timebilling,
        TBItem,
        TBAdhoc,
    }

    public enum TemplateType
    {
        CashPayment,
        CashReceipt,
        GeneralAccounting,
        TransferMoney,
        Bill,
        PurchaseOrder,
        PurchaseQuote,
        SaleInvoice,
        SaleOrder,
        Quote,
        SaleQuote,
        SpendMoney,
        ReceiveMoney,
        RecordJournal,
    }

    public enum SystemAccountType
    {
        OverallBalance,
        GeneralLedger,
        ProfitAndLoss,
        IncomeAccount,
    }

    public enum CustomisableListPosition
    {
        First,
        Second,
        Third,
    }

    public enum CustomisableListFricEntityType
    {
        Supplier,
    }

    public enum CustomFieldListNumber
    {
        One,
        Two,
        Three,
    }

    public enum CustomListTableIdType
    {
        Detail,
    }

    public enum CustomerSaleModuleCode
    {
        Item,
        Card,
    }

    public enum CustomerSaleCustomField
    {
        CustomList1,
        CustomList2,
        CustomList3,
    }

    public enum SalesPurchaseInfoType
    {
        ReferralSource,
        UnspecifiedReferral,
    }

    public enum CardCustomListNumber
    {
        CustomList1,
        CustomList2,
        CustomList3,
    }

    public enum CustomListIndex
    {
        CustomList1,
        CustomList2,
        CustomList3,
    }

    public enum CustomListTarget
    {
        ItemCustomList,
    }

    public enum CustomFieldTarget
    {
        ItemCustomField,
    }

    public enum CustomFieldIndex
    {
        CustomField1,
        CustomField2,
        CustomField3,
    }

    public enum FileType
    {
        Cards,
    }

    public enum ToDoListType
    {
        LowQuantity,
    }

    public enum CustomLabelType
    {
        ItemCustomLists,
    }

    public enum CustomLabelsUsage
    {
        PayablesCards,
    }

    public enum PreferencesTabOptions
    {
        WEB,
    }

    public enum BudgetFinancialYear
    {
        ThisYear,
        NextYear,
        ThisFinancialYear,
        NextFinancialYear,
    }

    public enum SpendMoneyActionParameter
    {
        ViewRecurringTransaction,
        Recurring,
    }

    public enum ReceiveMoneyActionParameter
    {
        ViewRecurringTransaction,
        Recurring,
    }

    public enum RecordJournalActionParameter
    {
        ViewRecurringTransaction,
        Recurring,
    }

    public enum TransferMoneyActionParameter
    {
        ViewRecurringTransaction,
        Recurring,
    }

    public enum PurchaseBillActionParameter
    {
        Recurring,
        ViewRecurringTransaction,
    }

    public enum PurchaseOrderActionParameter
    {
        Recurring,
        ViewRecurringTransaction,
    }

    public enum PurchaseQuoteActionParameter
    {
        Recurring,
        ViewRecurringTransaction,
    }

    public enum SaleInvoiceActionParameter
    {
        Recurring,
        ViewRecurringTransaction,
    }

    public enum SaleOrderActionParameter
    {
        Recurring,
        ViewRecurringTransaction,
    }

    public enum SaleQuoteActionParameter
    {
        Recurring,
        ViewRecurringTransaction,
    }
}
