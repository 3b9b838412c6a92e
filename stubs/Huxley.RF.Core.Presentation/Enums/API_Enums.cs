// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.Enums.

namespace VALNEVIK.Huxley.API.Enums
{
    public enum Period13Options
    {
        None,
        NotApplicable,
        IncludeP13,
        OmitP13,
        OnlyP13,
        StandardPeriods,
        Real,
        SinceInception,
        ShowBothEditResults,
        WithoutPeriod13,
        Both,
        NormalMonths,
        ClosingMonthOnly,
        Include,
        AllPeriods,
        PeriodRange,
        OnlyShowAdjustmentInPeriod13,
        CombinedPeriod13,
        ExcludePeriod13,
        Period13Only,
        Exclude,
        IncludeIfTransactionExists,
        Include13,
        DisplayAsIs,
        InPeriod13,
        YTD,
        P13,
        NoPeriod13,
        With13Periods,
        FullYear,
        CurrentPeriod,
        Today,
        P13Null,
        DateRange,
        Period13Off,
        Option1,
        Exclude13,
        SelectedPeriodOnly,
        Hide,
        ShowIn13thPeriodOnly,
        Years,
        ThisYear,
        All,
        OnlyShow13,
        OnlyShowReportingPeriods,
        ShowAll,
        Disable,
        No,
        RestatementPeriod,
        WholeYear,
        EndOfYear,
        NoSelect,
        Combine,
        ExcludeAndSubtract,
        AddTo13,
        Combined,
        TotalOnly,
        IncrementedInFirstPeriod,
        ProfitAndLoss13,
        ProfitAndLossWith13,
        ProfitAndLossPtd13,
        PrintNextFinancialYear,
        NotDisplayPL13,
        Only,
        Excluded,
        IgnorePeriod13,
        Extended,
        Include_combine_with_Period12,
        FileDefault,
        ExportOnly,
        P13AsNormalPeriod,
    }

    public enum SourceJournalTypes
    {
        General = 0,
        Sales = 1,
        Purchases = 2,
        Disbursements = 3,
        Receipts = 4,
        Inventory = 5,
        All = 6,
        Cash,
        SourceJournalsPage,
        Sale,
        Purchase,
        Adjustment,
        SpendMoney,
        ReceiveMoney,
        GeneralJournal,
        SaleInvoice,
        PurchaseInvoice,
        Any,
        NotAvailable,
        // Category Transactions' ribbon opens its journal combo on AllSourceJournals, and Job
        // Transactions' filters take Unknown as no journal filter; both stand for the combo's All.
        AllSourceJournals = All,
        Unknown = All,
        // Job Exceptions' and Job Activity Detail's filters reset to AllJournals and CashSales as
        // no journal filter; their combos show them as, and write back, All.
        AllJournals = All,
        CashSales = All,
    }

    public enum SetType
    {
        Activity,
        Card,
        CategoryLookup,
        Item,
        Job,
        SuperannuationType,
        Supplier,
        CustomerNameLookup,
        SalesTaxCodes,
        Account,
    }

    public enum ReportFilterTypes
    {
        Activities,
        Cards,
        Categories,
        Item,
        Job,
        Superannuation,
        PayrollCategory,
        TaxCodes,
        Account,
    }

    public enum SecurityAuditJournalTransactionOperationType
    {
        All,
        Add,
        Edit,
        Delete,
        Reversal,
        System,
        NoOperationType,
    }

    public enum BusinessEventOfType
    {
        Order,
        PurchaseOrder,
        AllEvents,
        Invoice,
    }

    public enum BalanceType
    {
        All,
    }

    public enum ReportingPeriod
    {
        None,
        Yesterday,
        ThisWeek,
        LastWeek,
        LastPayrollWeek,
        LastPayrollMonth,
        Invalid,
        Weekly,
        Fortnightly,
        Monthly,
        Quarterly,
        Yearly,
    }

    public enum PressmarkEntityTypes
    {
        AllTransactions,
    }

    public enum ReportTypes
    {
    }

    public enum ReportGroups
    {
    }

    public enum SourceJournalID
    {
        // Bank Deposit Slip's filters reset to Banking as no journal filter and narrow only below
        // it: the source journal combo's All (6).
        Banking = 6,
    }

    public enum STPCategory
    {
    }
}
