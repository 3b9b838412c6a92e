// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales).
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Location;
using BusinessEventOfType = VALNEVIK.Huxley.API.Enums.BusinessEventOfType;
using IRptCurrency = VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.IRptCurrency;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales
{
    public class RFReceivablesAgeingDetailDataModel : RFReceivablesBaseDataModel
    {
        public decimal BalanceDue { get; set; }
        public string BalanceDueDetailString { get; set; }
        public string CardName { get; set; }
        public string Category { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? Date { get; set; }
        public string FormattedDueDate { get; set; }
        public string Invoice { get; set; }
        public string InvoiceTerms { get; set; }
        public string OpenStatus { get; set; }
        public decimal OriginalAmount { get; set; }
        public string OriginalAmountString { get; set; }
        public decimal PaidToDate { get; set; }
        public string PaidToDateString { get; set; }
        public decimal Period1Detail { get; set; }
        public string Period1DetailString { get; set; }
        public string Period1Title { get; set; }
        public decimal Period2Detail { get; set; }
        public string Period2DetailString { get; set; }
        public string Period2Title { get; set; }
        public decimal Period3Detail { get; set; }
        public string Period3DetailString { get; set; }
        public string Period3Title { get; set; }
        public decimal Period4Detail { get; set; }
        public string Period4DetailString { get; set; }
        public string Period4Title { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string ReferenceForCard { get; set; }
        public string Salesperson { get; set; }
        public RFReceivablesAgeingSummaryDataModel Summary { get; set; }
    }

    public class RFReceivablesAgeingSummaryDataModel : RFReceivablesBaseDataModel
    {
        public string Address1Address { get; set; }
        public string Address1Contact { get; set; }
        public string Address1Email { get; set; }
        public string Address1Phone1 { get; set; }
        public string Address2Address { get; set; }
        public string Address2Contact { get; set; }
        public string Address2Email { get; set; }
        public string Address2Phone1 { get; set; }
        public decimal AvgDaysToPay { get; set; }
        public string CardIdentifier { get; set; }
        public string CardName { get; set; }
        public IRptCurrency Currency { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public DateTime? CustomerSince { get; set; }
        public string HighestInvoiceAmountString { get; set; }
        public string HighestReceivablesBalanceString { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public int? LastPaymentEventId { get; set; }
        public string LastPaymentIdentifier { get; set; }
        public DateTime? LastSaleDate { get; set; }
        public int? LastSaleEventId { get; set; }
        public string LastSaleIdentifier { get; set; }
        public decimal Period1 { get; set; }
        public string Period1String { get; set; }
        public string Period1Title { get; set; }
        public decimal Period2 { get; set; }
        public string Period2String { get; set; }
        public string Period2Title { get; set; }
        public decimal Period3 { get; set; }
        public string Period3String { get; set; }
        public string Period3Title { get; set; }
        public decimal Period4 { get; set; }
        public string Period4String { get; set; }
        public string Period4Title { get; set; }
        public string TaxIdNumber { get; set; }
        public string TotalAmountDueString { get; set; }
        public decimal VolumeDiscount { get; set; }
    }

    public class RFReceivablesSummaryWithTaxDataModel : RFReceivablesBaseDataModel
    {
        public decimal AccountBalance { get; set; }
        public string CardName { get; set; }
        public decimal TaxAmount { get; set; }
    }

    public class RFReceivablesReconciliationDetailDataModel : RFReceivablesReconciliationBaseDataModel
    {
        public decimal AccountBalance { get; set; }
        public decimal BalanceDue { get; set; }
        public decimal BalanceDueOriginating { get; set; }
        public string BalanceDueString { get; set; }
        public string CardName { get; set; }
        public string Category { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? Date { get; set; }
        public string FormattedDueDate { get; set; }
        public decimal HighestInvoiceAmount { get; set; }
        public decimal HighestInvoiceAmountOriginating { get; set; }
        public string HighestInvoiceAmountString { get; set; }
        public decimal HighestReceivablesBalance { get; set; }
        public decimal HighestReceivablesBalanceOriginating { get; set; }
        public string HighestReceivablesBalanceString { get; set; }
        public string Invoice { get; set; }
        public string InvoiceTerms { get; set; }
        public string OpenStatus { get; set; }
        public string OriginalAmountString { get; set; }
        public string PaidToDateString { get; set; }
        public decimal Period1Detail { get; set; }
        public decimal Period1DetailOriginating { get; set; }
        public string Period1DetailString { get; set; }
        public string Period1Title { get; set; }
        public decimal Period2Detail { get; set; }
        public decimal Period2DetailOriginating { get; set; }
        public string Period2DetailString { get; set; }
        public string Period2Title { get; set; }
        public decimal Period3Detail { get; set; }
        public decimal Period3DetailOriginating { get; set; }
        public string Period3DetailString { get; set; }
        public string Period3Title { get; set; }
        public decimal Period4Detail { get; set; }
        public decimal Period4DetailOriginating { get; set; }
        public string Period4DetailString { get; set; }
        public string Period4Title { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string ReferenceForCard { get; set; }
        public RFReceivablesReconciliationSummaryDataModel Summary { get; set; }
    }

    public class RFReceivablesReconciliationSummaryDataModel : RFReceivablesReconciliationBaseDataModel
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
        public DateTime? CustomerSince { get; set; }
        public string CustomerTerms { get; set; }
        public string HighestInvoiceAmountString { get; set; }
        public string HighestReceivablesBalanceString { get; set; }
        public DateTime? LastPaymentDate { get; set; }
        public int? LastPaymentEventId { get; set; }
        public string LastPaymentIdentifier { get; set; }
        public DateTime? LastSaleDate { get; set; }
        public int? LastSaleEventId { get; set; }
        public string LastSaleIdentifier { get; set; }
        public decimal Period1 { get; set; }
        public decimal Period1Originating { get; set; }
        public string Period1String { get; set; }
        public string Period1Title { get; set; }
        public decimal Period2 { get; set; }
        public decimal Period2Originating { get; set; }
        public string Period2String { get; set; }
        public string Period2Title { get; set; }
        public decimal Period3 { get; set; }
        public decimal Period3Originating { get; set; }
        public string Period3String { get; set; }
        public string Period3Title { get; set; }
        public decimal Period4 { get; set; }
        public decimal Period4Originating { get; set; }
        public string Period4String { get; set; }
        public string Period4Title { get; set; }
        public string TaxIdNumber { get; set; }
        public decimal TotalAmountDue { get; set; }
        public decimal TotalAmountDueOriginating { get; set; }
        public string TotalAmountDueString { get; set; }
        public decimal VolumeDiscount { get; set; }

        public static class Properties
        {
            public const string CARD_NAME = "CardName";
        }
    }

    public class RFCustomerLedgerDataModel : RFDataModel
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
        public string Source { get; set; }
        public decimal TransactionAmount { get; set; }
        public string ViewBalance { get; set; }
        public string ViewCreditAmount { get; set; }
        public string ViewDebitAmount { get; set; }
        public string ViewTransactionAmount { get; set; }
    }

    public class RFCustomerPaymentClosedInvoicesDataModel : RFDataModel
    {
        public RFCardDataModel Card { get; set; }
        public IRptCurrency Currency { get; set; }
        public string CurrencyCode { get; set; }
        public DateTime? DateOccurred { get; set; }
        public int DaysUntilPaid { get; set; }
        public int ForeignCurrencyId { get; set; }
        public string InvoiceNo { get; set; }
        public string Memo { get; set; }
        public string ReferenceForCard { get; set; }
        public decimal SaleAmount { get; set; }
        public RFCardDataModel SalePerson { get; set; }
        public decimal Tax { get; set; }
        public string TaxID { get; set; }
        public string ViewSaleAmount { get; set; }
        public string ViewTax { get; set; }
    }

    public class RFSalesCustomerPaymentDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNo { get; set; }
        public decimal AmountPaid { get; set; }
        public string AuthCode { get; set; }
        public string BSB { get; set; }
        public RFAddressDataModel BillingAddress { get; set; }
        public RFCardDataModel Card { get; set; }
        public string ChequeNo { get; set; }
        public string Comments { get; set; }
        public string CreditCardName { get; set; }
        public string CreditCardNo { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? DateOccurred { get; set; }
        public DateTime? DueDate { get; set; }
        public int ForeignCurrencyId { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceStatus { get; set; }
        public string Memo { get; set; }
        public string Notes { get; set; }
        public string PaymentMethod { get; set; }
        public string PaymentNotes { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string ReceiptNo { get; set; }
        public int RecordID { get; set; }
        public string ReferenceForCard { get; set; }
        public decimal SaleAmount { get; set; }
        public RFCardDataModel SalePerson { get; set; }
        public string SalesLayout { get; set; }
        public string ShipVia { get; set; }
        public decimal Tax { get; set; }
        public string TaxID { get; set; }
        public string Terms { get; set; }
        public string ViewAmountPaid { get; set; }
        public string ViewCreditLimit { get; set; }
        public string ViewCustomerBalance { get; set; }
        public string ViewDiscountAmount { get; set; }
        public string ViewFrieght { get; set; }
        public string ViewSaleAmount { get; set; }
        public string ViewTax { get; set; }
        public decimal VolumeDiscount { get; set; }
    }

    public class RFToDoListOrdersDataModel : RFDataModel
    {
        public string Address { get; set; }
        public decimal AmountPaid { get; set; }
        public decimal BalanceDue { get; set; }
        public string CardIdentifier { get; set; }
        public string Contact { get; set; }
        public DateTime? DueDate { get; set; }
        public BusinessEventOfType EventType { get; set; }
        public string IdNumber { get; set; }
        public string Name { get; set; }
        public int OrderId { get; set; }
        public decimal OriginalAmount { get; set; }
        public string Phone { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string ReferenceForCard { get; set; }
        public string Salesperson { get; set; }
        public string ShipVia { get; set; }
        public string ShippingAddress { get; set; }
        public string Terms { get; set; }
    }

    public class RFToDoListReceivablesDataModel : RFDataModel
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

    public class RFSaleLineDataModel
    {
        public decimal Amount { get; set; }
        public DateTime? Date { get; set; }
        public string Description { get; set; }
        public decimal Discount { get; set; }
        public decimal IncTaxPrice { get; set; }
        public RFItemSummaryDataModel Item { get; set; }
        public decimal? ItemBuyUnit { get; set; }
        public decimal? ItemSellUnit { get; set; }
        public RFJobDataModel Job { get; set; }
        public RFLocationDataModel Location { get; set; }
        public int? LocationId { get; set; }
        public decimal Price { get; set; }
        public decimal TaxAmount { get; set; }
        public string TaxCode { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal? UnitCount { get; set; }
    }

    public class RFSaleAccountDataModel
    {
        public string AccountName { get; set; }
        public string FormattedAccountNumber { get; set; }
        public int Id { get; set; }
    }
}
