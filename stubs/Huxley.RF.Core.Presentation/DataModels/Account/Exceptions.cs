// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions
{
    public class RFExceptionsDepositTransactionsDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public string CardName { get; set; }
        public System.DateTime? DateOccured { get; set; }
        public decimal Deposit { get; set; }
        public string InvPONo { get; set; }
        public string Memo { get; set; }
        public string OrderNo { get; set; }
        public string Source { get; set; }
    }

    public class RFExceptionsFutureDatedTransactionsDataModel : RFDataModel
    {
        public string AmountString { get; set; }
        public int? BusinessEventId { get; set; }
        public string CardName { get; set; }
        public string Currency { get; set; }
        public System.DateTime? DateOccured { get; set; }
        public string IdNo { get; set; }
        public int JournalType { get; set; }
        public string Memo { get; set; }
        public string Source { get; set; }
    }

    public class ExceptionsPayrollLiabilitiesReconciliationAccountDetailsDataModel : RFDataModel
    {
        public string AccountName { get; set; }
    }

    public class RFExceptionsPayrollLiabilitiesReconciliationDataModel : RFDataModel
    {
        public int? EventId { get; set; }
        public string EventMemo { get; set; }
        public ExceptionsPayrollLiabilitiesReconciliationAccountDetailsDataModel ExceptionsPayrollLiabilitiesReconciliationAccountDetailsDataModel { get; set; }
        public bool IsAdjustment { get; set; }
        public string JobNumber { get; set; }
        public System.DateTime? JournalDate { get; set; }
        public string JournalDesc { get; set; }
        public string JournalTypeString { get; set; }
        public decimal? TransAmtCredit { get; set; }
        public decimal? TransAmtDebit { get; set; }
    }

    public class RFExceptionsPrepaidTransactionsDataModel : RFDataModel
    {
        public string AmountString { get; set; }
        public string CardName { get; set; }
        public System.DateTime? DateOccured { get; set; }
        public string InvPONo { get; set; }
        public string Memo { get; set; }
        public decimal Paid { get; set; }
        public string Source { get; set; }
        public string TheirInvPONo { get; set; }
    }

    public class RFExceptionsReceivablesReconciliationDataModel : RFDataModel
    {
        public decimal? Credit { get; set; }
        public System.DateTime? DateOccurred { get; set; }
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

    public class RFExceptionsTaxCodeReconciliationDataModel : RFDataModel
    {
        public string AccountHeader { get; set; }
        public int? AccountRecordID { get; set; }
        public VALNEVIK.Huxley.API.Entities.AccountType AccountType { get; set; }
        public decimal ActualAccountBalance { get; set; }
        public decimal? Credit { get; set; }
        public System.DateTime? Date { get; set; }
        public decimal? Debit { get; set; }
        public RFExceptionsTaxCodeReconciliationParentDataModel ExceptionsTaxCodeReconciliationParentDataModel { get; set; }
        public string Identifier { get; set; }
        public string IdNumber { get; set; }
        public bool Is13Period { get; set; }
        public string JobNumber { get; set; }
        public string Memo { get; set; }
        public string SourceType { get; set; }
        public decimal? TaxCollected { get; set; }
        public decimal? TaxPaid { get; set; }
    }

    public class RFExceptionsTaxCodeReconciliationParentDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public decimal OutOfBalanceAmount { get; set; }
    }
}
