// Stand-in for the host's enumerations in VALNEVIK.Huxley.API.Entities.

namespace VALNEVIK.Huxley.API.Entities
{
    public enum AccountType
    {
        Asset,
        Liability,
        Equity,
        Income,
        CostOfSales,
        Expense,
        OtherIncome,
        OtherExpense,
        Bank,
        Other,
        RFIncome,
        RFCostOfSales,
        RFExpense,
        RFOtherIncome,
        RFOtherExpense,
        NetIncome,
        Sales,
        AccountsReceivable,
        TaxObligation,
        GST,
        Purchases,
        OtherExpenses,
        AccountsPayable,
        Balance,
        Other_Income,
        Revenue,
    }

    public enum CardType
    {
        None,
        Customer,
        Supplier,
        Employee,
        Agent,
        Options,
        Contact,
        Job,
        IndividualSupplier,
        UKSupplier,
        Company,
        Individual,
        Prospect,
        Referral,
        PersonalCreditCard,
        Payroll,
        SalesPerson,
        // The card ribbons' "All" item stores None, Card Addresses resets to otAll and its ribbon's
        // "All" stores All, and the summary and address views take All and Undefined as all card
        // types; all stand for no card type.
        All = None,
        otAll = None,
        Undefined = None,
    }

    public enum CustomListType
    {
        Company,
        Individual,
        Prospect,
        Referral,
        ItemList,
        Item,
        Supplier,
        Purchase,
        Job,
        Salesperson,
        Customer,
        SalesTxPerson,
        ItemCustomList,
        Entitlement,
        Contact,
        Card_all_cards,
        SalesInvoice,
        ItemAnalyseSales,
        Inventory,
    }

    public enum CustomFieldType
    {
        Company,
        Individual,
        Prospect,
        Referral,
        ItemCustomField,
        Item,
        EntitlementSummary,
        Supplier,
        Contact,
        Card_all_cards,
        Customer,
        SalesInvoice,
        CustomField1,
        CustomField2,
        CustomField3,
        InventoryItem,
        Inventory,
    }

    public enum SubAccountType
    {
        None,
        Income,
        CostOfSales,
        Expense,
        EquityAccount,
        ACCRUALPROFITLOSSACCOUNT,
        CURRENTPERIODPROFITLOSSACCRUAL,
        Bank,
        CreditCard,
        Card,
        BankAccount,
    }

    public enum TaxCodeType
    {
        Unknown,
        Group,
        TaxCode,
        TaxNotApplicable,
        GstDelegated,
        ExcludeTax,
        InputTaxed,
    }

    public enum CashFlowClassification
    {
        OperatingActivities,
        InvestingActivities,
        FinancingActivities,
        // Statement of Cash Flow adds its section rows as OperatingActivities, InvestingActivities
        // and FinancingActivities; its section titles look them up by these names.
        Operational = OperatingActivities,
        Investing = InvestingActivities,
        Financing = FinancingActivities,
    }

    public enum CustomLabel
    {
        ListCards,
    }

    public enum ItemField
    {
        CustomList1,
        CustomList2,
        CustomList3,
        CustomField1,
        CustomField2,
        CustomField3,
    }

    public enum CustomListCode
    {
        CustomList1,
        CustomList2,
        CustomList3,
    }
}
