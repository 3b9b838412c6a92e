// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases).
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases
{
    public class RFPayablesAgeingSummaryDataModel : RFPayablesBaseDataModel
    {
        public decimal AccountBalance { get; set; }
        public string Address1Address { get; set; }
        public string Address1Contact { get; set; }
        public string Address1Email { get; set; }
        public string Address1Phone1 { get; set; }
        public string Address2Address { get; set; }
        public string Address2Contact { get; set; }
        public string Address2Email { get; set; }
        public string Address2Phone1 { get; set; }
        public decimal AvgDaysToPay { get; set; }
        public string BlankCardName { get; set; }
        public string CardIdentifier { get; set; }
        public string CardName { get; set; }
        public IRptCurrency Currency { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public decimal HighestBillAmount { get; set; }
        public decimal HighestPayablesBalance { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public int LastPaymentId { get; set; }
        public string LastPaymentIdentifier { get; set; }
        public DateTime? LastPurchaseDate { get; set; }
        public int LastPurchaseId { get; set; }
        public string LastPurchaseIdentifier { get; set; }
        public decimal Period1 { get; set; }
        public decimal Period1Originating { get; set; }
        public string Period1Title { get; set; }
        public decimal Period2 { get; set; }
        public decimal Period2Originating { get; set; }
        public string Period2Title { get; set; }
        public decimal Period3 { get; set; }
        public decimal Period3Originating { get; set; }
        public string Period3Title { get; set; }
        public decimal Period4 { get; set; }
        public decimal Period4Originating { get; set; }
        public string Period4Title { get; set; }
        public DateTime? SupplierSince { get; set; }
        public string SupplierTerms { get; set; }
        public string TaxIdNumber { get; set; }
        public decimal TotalAmountDueOriginating { get; set; }
        public decimal VolumeDiscount { get; set; }
    }

    public class RFPayablesAgeingDetailDataModel : RFPayablesBaseDataModel
    {
        public decimal BalanceDue { get; set; }
        public string Bill { get; set; }
        public string BillTerms { get; set; }
        public string CardName { get; set; }
        public string Category { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? Date { get; set; }
        public string FormattedDueDate { get; set; }
        public decimal HighestBillAmount { get; set; }
        public decimal HighestPayablesBalance { get; set; }
        public string OpenStatus { get; set; }
        public decimal OriginalAmount { get; set; }
        public decimal PaidToDate { get; set; }
        public decimal Period1Detail { get; set; }
        public string Period1Title { get; set; }
        public decimal Period2Detail { get; set; }
        public string Period2Title { get; set; }
        public decimal Period3Detail { get; set; }
        public string Period3Title { get; set; }
        public decimal Period4Detail { get; set; }
        public string Period4Title { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string ReferenceForCard { get; set; }
        public RFPayablesAgeingSummaryDataModel Summary { get; set; }
    }

    public class RFPayablesSummaryWithTaxDataModel : RFPayablesBaseDataModel
    {
        public decimal AccountBalance { get; set; }
        public string CardName { get; set; }
        public decimal TaxAmount { get; set; }
    }

    public class RFPayablesReconciliationDetailDataModel : RFPayablesReconciliationBaseDataModel
    {
        public decimal AccountBalance { get; set; }
        public decimal BalanceDue { get; set; }
        public string Bill { get; set; }
        public string BillTerms { get; set; }
        public string CardName { get; set; }
        public string Category { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? Date { get; set; }
        public string FormattedDueDate { get; set; }
        public decimal? HighestBillAmount { get; set; }
        public string HighestBillAmountString { get; set; }
        public decimal? HighestPayablesBalance { get; set; }
        public string HighestPayablesBalanceString { get; set; }
        public string OpenStatus { get; set; }
        public string OriginalAmountString { get; set; }
        public string PaidToDateString { get; set; }
        public decimal Period1Detail { get; set; }
        public string Period1Title { get; set; }
        public decimal Period2Detail { get; set; }
        public string Period2Title { get; set; }
        public decimal Period3Detail { get; set; }
        public string Period3Title { get; set; }
        public decimal Period4Detail { get; set; }
        public string Period4Title { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string ReferenceForCard { get; set; }
        public RFPayablesAgeingSummaryDataModel Summary { get; set; }
    }

    public class RFSupplierLedgerDataModel : RFDataModel
    {
        public decimal Balance { get; set; }
        public RFCardDataModel Card { get; set; }
        public decimal CardOpeningBalance { get; set; }
        public decimal CreditAmount { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? DateOccurred { get; set; }
        public decimal DebitAmount { get; set; }
        public string InvoiceNo { get; set; }
        public string Memo { get; set; }
        public string PurchaseNo { get; set; }
        public string Source { get; set; }
        public string SupplierInvNo { get; set; }
        public decimal TransactionAmount { get; set; }
        public string ViewBalance { get; set; }
        public string ViewCreditAmount { get; set; }
        public string ViewDebitAmount { get; set; }
        public string ViewTransactionAmount { get; set; }
    }

    public class RFSupplierPaymentHistoryDataModel : RFDataModel
    {
        public decimal AmountApplied { get; set; }
        public DateTime? ChequeDate { get; set; }
        public string ChequeNo { get; set; }
        public IRptCurrency Currency { get; set; }
        public int PaymentEventId { get; set; }
        public string PONo { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public DateTime? ReconciledDate { get; set; }
        public RFCardDataModel Supplier { get; set; }
        public string SupplierInvoiceNo { get; set; }
        public string ViewAmountApplied { get; set; }
        public string ViewBalanceDue { get; set; }
        public string ViewPurchaseTotalAmount { get; set; }
        public string ViewYTDDebits { get; set; }
        public string ViewYTDDisounts { get; set; }
    }

    public class RFSupplierPaymentsDataModel : RFDataModel
    {
        public RFAddressDataModel Address1 { get; set; }
        public RFCardDataModel Supplier { get; set; }
        public string TaxIdNumber { get; set; }
        public string Terms { get; set; }
        public string ViewAddress1 { get; set; }
        public string ViewAmountPaid { get; set; }
        public string ViewBalance { get; set; }
        public string ViewCreditLimit { get; set; }
    }

    public class RFReportablePaymentsDataModel : RFDataModel
    {
        public decimal AmountPaid { get; set; }
        public int CardId { get; set; }
        public DateTime? DateOccurred { get; set; }
        public RFCardDataModel Supplier { get; set; }
        public decimal TaxPaid { get; set; }
        public decimal TaxWithheld { get; set; }
    }

    public class RFToDoListPayablesDataModel : RFDataModel
    {
        public string Address { get; set; }
        public decimal AmountPaid { get; set; }
        public decimal BalanceDue { get; set; }
        public string CardIdentifier { get; set; }
        public string Contact { get; set; }
        public DateTime? DueDate { get; set; }
        public string FormattedDueDate { get; set; }
        public string IdNumber { get; set; }
        public string Name { get; set; }
        public decimal OriginalAmount { get; set; }
        public bool Overdue { get; set; }
        public string Phone { get; set; }
        public string ReferenceForCard { get; set; }
    }

    public class RFToDoListExpiringDiscountsDataModel : RFDataModel
    {
        public string Address { get; set; }
        public decimal AmountPaid { get; set; }
        public decimal BalanceDue { get; set; }
        public string CardIdentifier { get; set; }
        public string Contact { get; set; }
        public DateTime? DueDate { get; set; }
        public string IdNumber { get; set; }
        public string Name { get; set; }
        public decimal OriginalAmount { get; set; }
        public string Phone { get; set; }
        public string ReferenceForCard { get; set; }
    }
}
