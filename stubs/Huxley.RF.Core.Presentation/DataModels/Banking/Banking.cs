// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking).
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking
{
    public class RFBankDepositSlipAccountGroupingDataModel : RFDataModel
    {
        public string FirstLine { get; set; }
    }

    public class RFBankDepositSlipDataModel : RFDataModel
    {
        public int AccountID { get; set; }
        public RFBankDepositSlipAccountGroupingDataModel BankDepositSlipAccountGroupingDataModel { get; set; }
        public decimal? BEvent_CachedAmount { get; set; }
        public DateTime? BEvent_DateOccured { get; set; }
        public string BEvent_Description { get; set; }
        public string BEvent_Memo { get; set; }
        public int CardID { get; set; }
        public string CardName { get; set; }
        public int CategoryID { get; set; }
        public RFBankDepositSlipEventGroupingDataModel DepositEventGroupingDataModel { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public bool Is13period { get; set; }
        public IEnumerable<int> JobIds { get; set; }
        public int JournalType { get; set; }
        public string PDatail_CardName { get; set; }
        public string PDetail_AccountNumber { get; set; }
        public string PDetail_AuthCode { get; set; }
        public string PDetail_BankNumber { get; set; }
        public string PDetail_CardNumber { get; set; }
        public string PDetail_ChequeNo { get; set; }
        public string PDetail_Name { get; set; }
        public string PDetail_Notes { get; set; }
        public int PDetail_PaymentMethodId { get; set; }
        public string PMethod_Description { get; set; }
        public DateTime? SessionDate { get; set; }
    }

    public class RFBankDepositSlipEventGroupingDataModel : RFDataModel
    {
        public DateTime? DateOccured { get; set; }
        public string Description { get; set; }
    }

    public class RFBankRegisterDataModel : RFDataModel
    {
        public IRptAccountCustom Account { get; set; }
        public string AllocationMemo { get; set; }
        public string AuthorisationCode { get; set; }
        public decimal? Balance { get; set; }
        public int BusinessEventId { get; set; }
        public string CardName { get; set; }
        public string CreditCardNumber { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Deposit { get; set; }
        public string IDNumber { get; set; }
        public bool IsP13 { get; set; }
        public int JournalType { get; set; }
        public string Memo { get; set; }
        public string MemoPayee { get; set; }
        public string Name { get; set; }
        public string NameOnCreditCard { get; set; }
        public string Notes { get; set; }
        public string Payee { get; set; }
        public string PaymentMethod { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public string Source { get; set; }
        public decimal? Withdrawal { get; set; }
    }

    public class RFElectronicPaymentsDataModel : RFDataModel
    {
        public int AccountID { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public decimal? Amount { get; set; }
        public string AmountString { get; set; }
        public string BankNumber { get; set; }
        public int? CardId { get; set; }
        public CardType CardType { get; set; }
        public int? CategoryID { get; set; }
        public bool DateOccurredIs13Period { get; set; }
        public DateTime? DetailsDateOccured { get; set; }
        public string DetailsDescription { get; set; }
        public RFEletronicAccountHeaderGroupingDataModel EletronicAccountHeaderGroupingDataModel { get; set; }
        public RFEletronicPaymentHeaderGroupingDataModel EletronicPaymentHeaderGroupingDataModel { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public DateTime? HeaderDateOccured { get; set; }
        public string HeaderDescription { get; set; }
        public int? JobsID { get; set; }
        public string Memo { get; set; }
        public int ParentRecordID { get; set; }
        public string PayeeName { get; set; }
        public int PaymentAllocationIndex { get; set; }
        public int? RecordID { get; set; }
        public DateTime? SessionDate { get; set; }
        public string Text { get; set; }
    }

    public class RFEletronicAccountHeaderGroupingDataModel : RFDataModel
    {
        public string DisplayAccHeaderAccountNumber { get; set; }
    }

    public class RFEletronicPaymentHeaderGroupingDataModel : RFDataModel
    {
        public DateTime? HeaderDateOccured { get; set; }
        public string HeaderDescription { get; set; }
        public DateTime? TransactionDate { get; set; }
    }

    public class RFMPowerAccountBalancesDataModel : RFDataModel
    {
    }

    public class RFMPowerBankAccountDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string Description { get; set; }
        public string DisplayBankAccountName { get; set; }
    }

    public class RFMPowerBankStatementsDataModel : RFDataModel
    {
    }

    public class RFMPowerTransactionEnquiryDataModel : RFDataModel
    {
    }

    public class RFPaymentMethodDataModel : RFDataModel
    {
        public string Description { get; set; }
        public string DisplayPaymentMethod { get; set; }
    }

    public class RFReconciliationAccountGroupingDataModel : RFDataModel
    {
        public short AccountType { get; set; }
        public string DisplayAccHeaderAccountNumber { get; set; }
        public bool IsForeign { get; set; }
    }

    public class RFReconciliationDataModel : RFDataModel
    {
        public int AccountID { get; set; }
        public string AllocationMemo { get; set; }
        public DateTime? DateOccurred { get; set; }
        public bool DateOccurredIs13Period { get; set; }
        public decimal? Deposit { get; set; }
        public decimal? GroupAmount { get; set; }
        public string Identifier { get; set; }
        public string Memo { get; set; }
        public string MemoOrPayee { get; set; }
        public string Name { get; set; }
        public string Payee { get; set; }
        public RFReconciliationAccountGroupingDataModel ReconciliationAccountGroupingDataModel { get; set; }
        public int ReconcileType { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public RFReconciliationTypeGroupingDataModel ReconciliationTypeGroupingDataModel { get; set; }
        public int? RecordID { get; set; }
        public decimal? Withdraw { get; set; }
    }

    public class RFReconciliationTypeGroupingDataModel : RFDataModel
    {
        public bool IsForeign { get; set; }
    }

    public class RFStatementOfCashFlowDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public AccountType AccountType { get; set; }
        public decimal? Balance { get; set; }
        public CashFlowClassification ClassificationForStatementOfCashFlow { get; set; }
        public string FormattedAccountNumber { get; set; }
        public RFStatementOfCashFlowDataModel NetIncome { get; set; }

        public RFStatementOfCashFlowDataModel()
        {
        }

        public RFStatementOfCashFlowDataModel(int id, CashFlowClassification classification)
        {
            Id = id;
            ClassificationForStatementOfCashFlow = classification;
        }
    }

    public class RFUndepositedFundsDataModel : RFDataModel
    {
        public string AllocationMemo { get; set; }
        public decimal? Amount { get; set; }
        public string AuthorisationCode { get; set; }
        public int BusinessEventId { get; set; }
        public int? CardId { get; set; }
        public int? CategoryId { get; set; }
        public string ChequeNumber { get; set; }
        public string CreditCardName { get; set; }
        public string CreditCardNumber { get; set; }
        public DateTime? Date { get; set; }
        public bool DateOccurredIs13Period { get; set; }
        public string Deposited { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string Identifer { get; set; }
        public IEnumerable<int> JobIds { get; set; }
        public JournalTransactionType JournalType { get; set; }
        public string Memo { get; set; }
        public string PayeeName { get; set; }
        public string PaymentMethod { get; set; }
        public int PaymentMethodId { get; set; }
        public string PaymentNotes { get; set; }
        public DateTime? SessionDate { get; set; }
        public string ViewDateOccured { get; set; }
    }

    public class RFUnprocessedElectronicPaymentsDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public string AmountString { get; set; }
        public string BusinessEventType { get; set; }
        public int? BusinessEventTypeID { get; set; }
        public int? CardId { get; set; }
        public string CardName { get; set; }
        public int? CategoryID { get; set; }
        public string Checked { get; set; }
        public string ChequeNo { get; set; }
        public DateTime? DateOccurred { get; set; }
        public bool DateOccurredIs13Period { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public int? JobsID { get; set; }
        public int JournalType { get; set; }
        public string Memo { get; set; }
        public DateTime? SessionDate { get; set; }
        public string Text { get; set; }
    }
}
