// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account).
using System;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account
{
    public class RFAccountBaseDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public AccountType AccountType { get; set; }
        public string FormattedAccountNumber { get; set; }
        public bool IsHeader { get; set; }
        public int Level { get; set; }
    }

    public class RFAccountFilterDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public AccountType AccountType { get; set; }
        public string AccountTypeText { get; set; }
        public string FormattedAccountNumber { get; set; }
        public string Identifier { get; set; }
        public bool IsCurrentYearEarning { get; set; }
        public bool IsHeader { get; set; }
        public bool IsTopLevelHeaderAccount { get; set; }
        public SubAccountType SubType { get; set; }
    }

    public class RFAccountHistoryDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public AccountType AccountType { get; set; }
        public BalanceType Balance { get; set; }
        public bool HasBalance { get; set; }
        public int Level { get; set; }
        public decimal[] Periods { get; set; }
    }

    public class RFAccountSummaryDataModel : RFDataModel
    {
        public string AccountDescription { get; set; }
        public string AccountName { get; set; }
        public AccountType AccountType { get; set; }
        public string AccountTypeText2 { get; set; }
        public string AccountantLinkCode { get; set; }
        public string BankAccountName { get; set; }
        public string BankAccountNumber { get; set; }
        public string BankCode { get; set; }
        public string BankNumber { get; set; }
        public string ClassificationForStatementOfCashFlowText { get; set; }
        public string CompanyTradingName { get; set; }
        public decimal CurrentBalance { get; set; }
        public string DirectEntryUserId { get; set; }
        public string FormattedAccountNumber { get; set; }
        public string IsCreditText { get; set; }
        public bool IsCurrentYearEarning { get; set; }
        public bool IsHeader { get; set; }
        public string IsHeaderText { get; set; }
        public bool IsVisible { get; set; }
        public int Level { get; set; }
        public string PaddedAccountName { get; set; }
        public string PaddedAccountNumber { get; set; }
        public string StatusText { get; set; }
        public string TaxCode { get; set; }
        public int? TaxCodeId { get; set; }
        public string TaxDescription { get; set; }
    }

    public class RFAccountTransactionsAccrualDataModel : RFDataModel
    {
        public IRptAccountCustom Account { get; set; }
        public int AccountId { get; set; }
        public string AllocationMemo { get; set; }
        public int BusinessEventId { get; set; }
        public string CardName { get; set; }
        public string Comments { get; set; }
        public decimal? Credit { get; set; }
        public string CreditString { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Debit { get; set; }
        public string DebitString { get; set; }
        public DateTime? DueDate { get; set; }
        public string IdNumber { get; set; }
        public string InvNumber { get; set; }
        public bool IsCredit { get; set; }
        public bool IsP13 { get; set; }
        public bool IsRetainedEarningEvent { get; set; }
        public RFJobDataModel Job { get; set; }
        public string JournalTransaction_ForeignCurrencyCode { get; set; }
        public int JournalType { get; set; }
        public string Memo { get; set; }
        public string MemoOrPayee { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public string Salesperson { get; set; }
        public string Source { get; set; }
        public string Terms { get; set; }
        public string TransactionPayee { get; set; }
    }

    public class RFAccountTransactionsCash : RFDataModel
    {
        public IRptAccountCustom Account { get; set; }
        public int AccountId { get; set; }
        public decimal? Credit { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Debit { get; set; }
        public int EventId { get; set; }
        public string IDNumber { get; set; }
        public bool IsP13 { get; set; }
        public bool IsRawMaterialAccount { get; set; }
        public int JournalType { get; set; }
        public string MemoPayee { get; set; }
        public string Source { get; set; }
    }

    public class RFCategoryListDataModel : RFDataModel
    {
        public string CategoryDescription { get; set; }
        public string CategoryName { get; set; }
        public string CategoryNumber { get; set; }
        public string CategoryStatus { get; set; }
    }

    public class RFCategoryTransactionsDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AllocationMemo { get; set; }
        public decimal Amount { get; set; }
        public int BusEventId { get; set; }
        public int CategoryId { get; set; }
        public RFCategoryLookupDataModel CategoryTransactionsGroup { get; set; }
        public string Comments { get; set; }
        public decimal? Credit { get; set; }
        public string Currency { get; set; }
        public DateTime? DateOccurred { get; set; }
        public decimal? Debit { get; set; }
        public string Description { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string FormattedAccountNumber { get; set; }
        public string Identifier { get; set; }
        public string InvPONo { get; set; }
        public string JobContact { get; set; }
        public string JobDescription { get; set; }
        public int JobId { get; set; }
        public string JobManager { get; set; }
        public string JobName { get; set; }
        public string JobNo { get; set; }
        public string JobStatus { get; set; }
        public int JournalType { get; set; }
        public string LinkedCustomer { get; set; }
        public string Memo { get; set; }
        public string Name { get; set; }
        public string PercentCompleted { get; set; }
        public DateTime? PromisedDate { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public string Reimbursable { get; set; }
        public string Salesperson { get; set; }
        public DateTime SessionDate { get; set; }
        public string Source { get; set; }
        public DateTime? StartDate { get; set; }
        public string SubJobOf { get; set; }
        public decimal? TaxAmount { get; set; }
        public string TaxCode { get; set; }
        public string Terms { get; set; }
        public int UserId { get; set; }
    }

    public class RFDefaultAccountsListDataModel : RFDataModel
    {
        public RFAccountSummaryDataModel LinkedAccount { get; set; }
        public int LinkedAccountId { get; set; }
        public DefaultAccountSetttingTypeGroup SetttingTypeGroup { get; set; }
    }

    public class RFExceptionsPayablesReconciliationDataModel : RFDataModel
    {
        public decimal? Credit { get; set; }
        public DateTime? DateOccurred { get; set; }
        public string DateOccurredInYear { get; set; }
        public decimal? Debit { get; set; }
        public int EventId { get; set; }
        public string IdNumber { get; set; }
        public bool Is13Period { get; set; }
        public bool IsDisplayDifferenceDummy { get; set; }
        public bool IsDisplayTotalDummy { get; set; }
        public string JobNumber { get; set; }
        public string Memo { get; set; }
        public string SourceType { get; set; }
    }

    public class RFGeneralLedgerDetailDataModel : RFDataModel
    {
        public IRptAccountCustom Account { get; set; }
        public string AllocationMemo { get; set; }
        public int BusinessEventId { get; set; }
        public string CardName { get; set; }
        public RFCategoryLookupDataModel Category { get; set; }
        public decimal? Credit { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Debit { get; set; }
        public decimal EndingBalance { get; set; }
        public string IdNumber { get; set; }
        public bool IsP13 { get; set; }
        public RFJobDataModel Job { get; set; }
        public string JournalTransaction_ForeignCurrencyCode { get; set; }
        public int JournalType { get; set; }
        public string Payee { get; set; }
        public string Source { get; set; }
    }

    public class RFGeneralLedgerSummaryDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public AccountType AccountType { get; set; }
        public decimal BeginningBalance { get; set; }
        public string CurrencyCode { get; set; }
        public decimal EndingBalance { get; set; }
        public string FormattedAccountNumber { get; set; }
        public bool HasActivity { get; set; }
        public int Level { get; set; }
        public decimal NetActivity { get; set; }
        public string StatusText { get; set; }
        public string TaxCode { get; set; }
        public decimal TotalCredit { get; set; }
        public decimal TotalDebit { get; set; }
    }

    public class RFNewCompanyAccountListDataModel : RFDataModel
    {
        public AccountType AccountType { get; set; }
        public string Identifier { get; set; }
    }

    public class RFSessionDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string AllocationMemo { get; set; }
        public int BusinessEventId { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public string EventId { get; set; }
        public DateTime? FinishDate { get; set; }
        public RFJournalDataModel JournalData { get; set; }
        public string JobContact { get; set; }
        public string JobDescription { get; set; }
        public string JobIdentifier { get; set; }
        public string JobManager { get; set; }
        public string JobName { get; set; }
        public string JobStatus { get; set; }
        public string LinkedCustomer { get; set; }
        public string Memo { get; set; }
        public string Name { get; set; }
        public string Payee { get; set; }
        public string PercentCompleted { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public string Reimbursable { get; set; }
        public DateTime? SessionDate { get; set; }
        public DateTime? StartDate { get; set; }
        public string SubJobOf { get; set; }
        public int? UserID { get; set; }

        /// <summary>UserID under the name the Session view's User column and drill-down use.</summary>
        public int? UserId
        {
            get { return UserID; }
            set { UserID = value; }
        }
    }

    public class RFTrialBalanceDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public decimal? Credit { get; set; }
        public decimal? Debit { get; set; }
        public string DisplayAccountNumber { get; set; }
        public string DisplayCredit { get; set; }
        public string DisplayDebit { get; set; }
        public string DisplayYTDCredit { get; set; }
        public string DisplayYTDDebit { get; set; }
        public decimal? YTDCredit { get; set; }
        public decimal? YTDDebit { get; set; }
    }

    public class RFUserAuditSummaryDataModel : RFDataModel
    {
        public DateTime DateOccurred { get; set; }
        public int? UserId { get; set; }
    }

    public class RFTrialBalanceEmptyDataModel : RFTrialBalanceDataModel
    {
    }
}
