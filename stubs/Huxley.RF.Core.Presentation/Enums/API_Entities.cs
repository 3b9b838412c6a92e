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
        Undefined,
        Customer,
        Supplier,
        Employee,
        Agent,
        Options,
        otAll,
        Contact,
        All,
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
        Operational,
        Investing,
        Financing,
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
