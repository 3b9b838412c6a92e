// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax).
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.GstSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax
{
    public class RFGstAdjustmentDataModel : RFDataModel
    {
        public DateTime Date { get; set; }
        public decimal GSTCollectedCalculated { get; set; }
        public decimal? GSTCollectedDifference { get; set; }
        public RFGstAdjustmentDetail GSTDetail { get; set; }
        public decimal? GSTPaidDifference { get; set; }
        public string IDNumber { get; set; }
        public decimal PurchaseValue { get; set; }
        public decimal PurchaseValueExcludeTax { get; set; }
        public decimal? SaleValue { get; set; }
        public decimal? SaleValueExcludeTax { get; set; }
        public string TaxCode { get; set; }
        public decimal TaxCollectedCalculated { get; set; }
        public string TaxDescription { get; set; }
        public int TaxId { get; set; }
        public decimal TaxPaidCalculated { get; set; }
    }

    public class RFGstAdjustmentDetail : IRptGSTSummary
    {
        public int? CardId { get; set; }
        public IRptCurrency Currency { get; set; }
        public DateTime? Date { get; set; }
        public string IDNumber { get; set; }
        public string Name { get; set; }
        public decimal? PurchaseValue { get; set; }
        public decimal? Rate { get; set; }
        public decimal? SaleValue { get; set; }
        public decimal? TaxCollected { get; set; }
        public decimal? TaxPaid { get; set; }
    }

    public class RFGstSummaryDataModel : RFDataModel
    {
        public int? CardId { get; set; }
        public IRptCurrency Currency { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string GroupingLevel { get; set; }
        public decimal? PurchaseValue { get; set; }
        public decimal? PurchaseValueExcludeTax { get; set; }
        public string PurchaseValueExcludeTaxString { get; set; }
        public string PurchaseValueString { get; set; }
        public decimal? SaleValue { get; set; }
        public decimal? SaleValueExcludeTax { get; set; }
        public string SaleValueExcludeTaxString { get; set; }
        public string SaleValueString { get; set; }
        public decimal? TaxCollected { get; set; }
        public int TaxId { get; set; }
        public IRptTaxInfo TaxInfo { get; set; }
        public decimal? TaxPaid { get; set; }
    }

    public class RFTaxAmountVarianceDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string Code { get; set; }
        public DateTime? DateOccurred { get; set; }
        public TaxAmountVarianceType EventType { get; set; }
        public string FormattedAccountNumber { get; set; }
        public bool IsCollected { get; set; }
        public int TaxCodeId { get; set; }
        public string ViewCalculatedTax { get; set; }
        public string ViewVariance { get; set; }
    }

    public class RFTaxCodeDataModel : RFDataModel
    {
        public string CardRecordID { get; set; }
        public string Code { get; set; }
        public TaxCodeType CodeType { get; set; }
        public string CodeTypeText { get; set; }
        public string CollectedAccountId { get; set; }
        public string CollectedAccountName { get; set; }
        public string Description { get; set; }
        public bool IncludeInGstReturn { get; set; }
        public string PaidAccountID { get; set; }
        public string PaidAccountName { get; set; }
        public double RatePercent { get; set; }

        /// <summary>Every tax code type with its display text; the stand-in uses the value's name.</summary>
        public static IDictionary<TaxCodeType, string> GetLocalisedTaxCodeTypes()
        {
            return Enum.GetValues(typeof(TaxCodeType)).Cast<TaxCodeType>().ToDictionary(t => t, t => t.ToString());
        }
    }

    public class RFTaxCodeExceptionsDataModel : RFDataModel
    {
        public decimal Amount { get; set; }
        public DateTime? Date { get; set; }
        public string EnteredCode { get; set; }
        public int EventId { get; set; }
        public string IdNumber { get; set; }
        public bool IsP13 { get; set; }
        public int JournalType { get; set; }
        public string LineNumber { get; set; }
    }

    public class RFTaxCodeExceptionsInvoiceDataModel : RFDataModel
    {
        public string ABN { get; set; }
        public string ABN_Branch { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public decimal? Amount { get; set; }
        public string AmountString { get; set; }
        public int CategoryId { get; set; }
        public DateTime? Date { get; set; }
        public string DefaultCode { get; set; }
        public string EnteredCode { get; set; }
        public int EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string GST_ID { get; set; }
        public string IdNumber { get; set; }
        public int JournalType { get; set; }
        public string LineNumber { get; set; }
        public string Memo { get; set; }
        public string Name { get; set; }
        public DateTime PromisedDate { get; set; }
        public string ReferenceForCard { get; set; }
        public int ReferralSourceId { get; set; }
        public int SalesPersonId { get; set; }
        public int ShippingMethodId { get; set; }
        public string Source { get; set; }
        public SalePurchaseReportStatus Status { get; set; }
        public string StatusText { get; set; }
    }

    public class RFTaxCodeSummaryDataModel : RFDataModel
    {
        public string Code { get; set; }
        public TaxCodeType CodeType { get; set; }
        public string Description { get; set; }
        public string RateSummary { get; set; }
    }

    public class RFTaxInformationReconciliationAccountGroupingDataModel : RFDataModel
    {
        public string AccountIdentifier { get; set; }
        public AccountType AccountType { get; set; }
        public int GroupID { get; set; }
    }

    public class RFTaxInformationReconciliationSummaryDataModel : RFDataModel
    {
        public string AccountIdentifier { get; set; }
        public string AccountNumber { get; set; }
        public int? AccountRecordID { get; set; }
        public AccountType AccountType { get; set; }
        public decimal ActualAccountBalance { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal? PercentRate { get; set; }
        public int TaxCodeId { get; set; }
        public decimal TaxCollected { get; set; }
        public RFTaxInformationReconciliationAccountGroupingDataModel TaxInformationReconciliationAccountGroupingDataModel { get; set; }
        public decimal TaxPaid { get; set; }
    }

    public class RFTaxLinkedAccountDataModel : RFDataModel
    {
        public string AccountIdentifier { get; set; }
        public string AccountName { get; set; }
        public int? AccountRecordID { get; set; }
        public AccountType AccountType { get; set; }
        public string AccountTypeText { get; set; }
    }

    public class RFTransactionTaxCodesDataModel : RFDataModel
    {
        public string AccountTax { get; set; }
        public decimal Amount { get; set; }
        public int CategoryId { get; set; }
        public decimal Credit { get; set; }
        public DateTime? DateOccurred { get; set; }
        public decimal Debit { get; set; }
        public string DefaultTax { get; set; }
        public string EnteredTax { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string Memo { get; set; }
        public string Origin { get; set; }
        public DateTime SessionDate { get; set; }
        public string Source { get; set; }
        public int? TaxCodeId { get; set; }
        public RFTransactionTaxCodesGroupDataModel TransactionTaxCodesGroup { get; set; }
        public string UserId { get; set; }
    }

    public class RFTransactionTaxCodesGroupDataModel : RFDataModel
    {
        public string FormattedAccountNumber { get; set; }
    }

    public class RFGstDetailDataModel : RFGstSummaryDataModel
    {
        public string ABN { get; set; }
        public string ABNBranch { get; set; }
        public string Category { get; set; }
        public DateTime? Date { get; set; }
        public int EventId { get; set; }
        public string IDNumber { get; set; }
        public string InvPONo { get; set; }
        public string Memo { get; set; }
        public string Name { get; set; }
        public decimal? Rate { get; set; }
        public string SrcJournalType { get; set; }
        public string TaxCode { get; set; }
        public string TaxCollectedString { get; set; }
        public string TaxDescription { get; set; }
        public string TaxPaidString { get; set; }
    }

    public class RFGstDetailDebitNotesAndCreditNotesDataModel : RFGstSummaryDataModel
    {
        public int BusinessEventID { get; set; }
        public string CardTaxID { get; set; }
        public string Category { get; set; }
        public DateTime Date { get; set; }
        public string IDNumber { get; set; }
        public decimal? InputValue { get; set; }
        public string Memo { get; set; }
        public string Name { get; set; }
        public decimal? OutputValue { get; set; }
        public decimal? Rate { get; set; }
        public string TaxCode { get; set; }
        public string TaxDescription { get; set; }
    }

    public class RFTaxInformationReconciliationDetailDataModel : RFTaxInformationReconciliationSummaryDataModel
    {
        public string CardName { get; set; }
        public DateTime? DateOccurred { get; set; }
        public int EventType { get; set; }
        public string Memo { get; set; }
        public string ReferenceForCard { get; set; }
        public string TransactionReferenceCode { get; set; }
        public string ViewTaxCollected { get; set; }
        public string ViewTaxPaid { get; set; }
    }
}
