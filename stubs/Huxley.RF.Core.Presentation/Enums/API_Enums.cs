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
        Include,
        AllPeriods,
        PeriodRange,
        OnlyShowAdjustmentInPeriod13,
        Exclude,
        IncludeIfTransactionExists,
        Include13,
        NoPeriod13,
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
        // The period 13 combo gives IncludeP13, OmitP13 and OnlyP13 for All, Exclude and Only. The
        // multi-period P&L and balance sheet test them under their own names; Categories Balance
        // Sheet and Activity Detail reset to YTD and DisplayAsIs, which the combo shows as All, and
        // Job Exceptions (Cash) to ExcludePeriod13 ("period 13 excluded"); the categories activity
        // and ledger details keep only period 13 rows, and note period 13, under InPeriod13,
        // With13Periods and P13 or YTD.
        CombinedPeriod13 = IncludeP13,
        Both = IncludeP13,
        ShowAll = IncludeP13,
        YTD = IncludeP13,
        DisplayAsIs = IncludeP13,
        ExcludePeriod13 = OmitP13,
        NormalMonths = OmitP13,
        OnlyShowReportingPeriods = OmitP13,
        Period13Only = OnlyP13,
        ClosingMonthOnly = OnlyP13,
        OnlyShow13 = OnlyP13,
        InPeriod13 = OnlyP13,
        With13Periods = OnlyP13,
        P13 = OnlyP13,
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
        // Account Transactions (Cash) takes Cash as no journal filter; its combo shows it as, and
        // writes back, All.
        Cash = All,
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
        // The security audit ribbon opens and resets its change combo on NoOperationType, and
        // reports no selection as it; its filter resets to All, the combo's default item.
        NoOperationType = All,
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
