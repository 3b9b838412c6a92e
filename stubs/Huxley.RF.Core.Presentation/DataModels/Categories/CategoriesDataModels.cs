// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories).
using System;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories
{
    public class RFCategoryLookupDataModel : RFDataModel
    {
        public string CategoryName { get; set; }
        public string CategoryNumber { get; set; }
        public string Description { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
    }

    public class RFCategoriesActivityDetailDataModel : RFDataModel
    {
        public int AccountId { get; set; }
        public string AccountName { get; set; }
        public string AllocationMemo { get; set; }
        public int? BusinessEventTypeID { get; set; }
        public string CardName { get; set; }
        public string CategoryDescription { get; set; }
        public int? CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryNumber { get; set; }
        public string Comments { get; set; }
        public decimal Credit { get; set; }
        public string Currency { get; set; }
        public DateTime? Date { get; set; }
        public decimal Debit { get; set; }
        public string Description { get; set; }
        public string DisplayAccountNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? FinishDate { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string Identifier { get; set; }
        public string InvoicesOrPO { get; set; }
        public bool Is13Period { get; set; }
        public string IsTrackingReimbursements { get; set; }
        public string JobContact { get; set; }
        public string JobDescription { get; set; }
        public int? JobId { get; set; }
        public string JobIdentifier { get; set; }
        public string JobManager { get; set; }
        public string JobName { get; set; }
        public string JobStatus { get; set; }
        public int JournalType { get; set; }
        public string LinkedCustomer { get; set; }
        public string Memo { get; set; }
        public string PercentageComplete { get; set; }
        public DateTime? PromisedDate { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public string Salesman { get; set; }
        public DateTime? SessionDate { get; set; }
        public string Source { get; set; }
        public DateTime? StartDate { get; set; }
        public string SubJobIdentifier { get; set; }
        public decimal TaxAmount { get; set; }
        public string TaxCode { get; set; }
        public string Terms { get; set; }
        public int UserId { get; set; }
    }

    public class RFCategoriesActivitySummaryDataModel : RFDataModel
    {
        public string AccountNumber { get; set; }
        public AccountType AccountType { get; set; }
        public string CategoryNumber { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public decimal NetActivity { get; set; }
    }

    public class RFCategoriesGeneralLedgerDetailDataModel : RFDataModel
    {
        public int AccountId { get; set; }
        public string AccountIdentifier { get; set; }
        public AccountType AccountType { get; set; }
        public string AllocationMemo { get; set; }
        public decimal BeginningBalance { get; set; }
        public int? BusinessEventTypeID { get; set; }
        public Sales.Details.RFCategoriesGeneralLedgerDetailCategoriesGroupingDataModel CategoriesGeneralLedgerDetailCategoriesGroupingDataModel { get; set; }
        public string CategoryDescription { get; set; }
        public int? CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryNumber { get; set; }
        public string Comments { get; set; }
        public decimal Credit { get; set; }
        public string CreditString { get; set; }
        public DateTime? Date { get; set; }
        public decimal Debit { get; set; }
        public string DebitString { get; set; }
        public DateTime? DueDate { get; set; }
        public decimal EndingBalance { get; set; }
        public string EndingBalanceString { get; set; }
        public DateTime? FinishDate { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string Identifier { get; set; }
        public string InvoicesOrPO { get; set; }
        public bool Is13Period { get; set; }
        public string IsTrackingReimbursements { get; set; }
        public string JobContact { get; set; }
        public string JobDescription { get; set; }
        public int? JobId { get; set; }
        public string JobIdentifier { get; set; }
        public string JobManager { get; set; }
        public string JobName { get; set; }
        public string JobStatus { get; set; }
        public int JournalType { get; set; }
        public string LinkedCustomer { get; set; }
        public string Memo { get; set; }
        public decimal NetActivity { get; set; }
        public string PercentageComplete { get; set; }
        public DateTime? PromisedDate { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public string Reimbursable { get; set; }
        public string Salesman { get; set; }
        public DateTime? SessionDate { get; set; }
        public string Source { get; set; }
        public DateTime? StartDate { get; set; }
        public string SubJobIdentifier { get; set; }
        public string Terms { get; set; }
        public int UserId { get; set; }
    }

    public class RFCategoriesGeneralLedgerSummaryDataModel : RFDataModel
    {
        public int AccountId { get; set; }
        public string AccountName { get; set; }
        public Sales.Details.Summary.RFCategoriesGeneralLedgerSummaryCategoriesGroupingDataModel CategoriesGeneralLedgerSummaryCategoriesGroupingDataModel { get; set; }
        public int? CategoryId { get; set; }
        public string CategoryNumber { get; set; }
        public string DisplayAccountNumber { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public decimal beginningBalance { get; set; }
        public decimal credit { get; set; }
        public decimal debit { get; set; }
        public decimal endingBalance { get; set; }
        public decimal netActivity { get; set; }
    }

    public class RFCategoriesProfitAndLossDataModel : RFDataModel
    {
        public RFAccountBaseDataModel Account { get; set; }
        public RFCategoryLookupDataModel Category { get; set; }
        public decimal SelectedPeriod { get; set; }
        public string SelectedPeriodDisplay { get; set; }
        public decimal YearToDate { get; set; }
        public string YearToDateDisplay { get; set; }
    }

    public class RFCategoriesBalanceSheetDataModel : RFDataModel
    {
        public AccountType AccountType { get; set; }
        public int AccountTypeID { get; set; }
        public RFBalanceSheetAccountGroupingDataModel BalanceSheetAccountGroupingDataModel { get; set; }
        public RFCategoriesBalanceSheetCategoriesGroupingDataModel CategoriesBalanceSheetCategoriesGroupingDataModel { get; set; }
        public int CategoryID { get; set; }
        public string DisplayAccountNumber { get; set; }
        public decimal SelectedPeriod { get; set; }
        public string SelectedPeriodDisplay { get; set; }
    }

    public class RFCategoriesBalanceSheetCategoriesGroupingDataModel : RFDataModel
    {
        public string CategoriesIdentifier { get; set; }
    }

    public class RFBalanceSheetAccountGroupingDataModel : RFDataModel
    {
        public AccountType AccountType { get; set; }
        public int CategoryId { get; set; }
    }
}
