// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Job).
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Job
{
    public class RFJobDataModel : RFDataModel
    {
        public string Contact { get; set; }
        public decimal CurrentCosts { get; set; }
        public decimal CurrentExpenses { get; set; }
        public decimal CurrentIncome { get; set; }
        public string Description { get; set; }
        public DateTime? EndDate { get; set; }
        public string EndDateString { get; set; }
        public string Identifier { get; set; }
        public string IsHeaderText { get; set; }
        public int LinkedCustomerCardId { get; set; }
        public string LinkedCustomerName { get; set; }
        public string Manager { get; set; }
        public string Name { get; set; }
        public decimal NetProfitLoss { get; set; }
        public string PaddedJobNumber { get; set; }
        public decimal PercentCompleted { get; set; }
        public string PercentCompletedString { get; set; }
        public string Reimbursable { get; set; }
        public DateTime? StartDate { get; set; }
        public string StartDateString { get; set; }
        public string StatusText { get; set; }
        public string SubJobOf { get; set; }
    }

    public class RFJobFilterDataModel : RFDataModel
    {
        public string Identifier { get; set; }
        public bool IsHeader { get; set; }
        public string Name { get; set; }
    }

    public class RFJobGroupDataModel : RFDataModel
    {
        public string Identifier { get; set; }
        public bool IsConsolidated { get; set; }
        public decimal NetActivity { get; set; }
        public int RecordId { get; set; }
    }

    public class RFJobProfitAndLossDataModel : RFDataModel
    {
        public RFAccountBaseDataModel Account { get; set; }
        public decimal BeginningBalance { get; set; }
        public string BeginningBalanceDisplay { get; set; }
        public RFJobDataModel Job { get; set; }
        public decimal SelectedPeriod { get; set; }
        public string SelectedPeriodDisplay { get; set; }
        public decimal YearToDate { get; set; }
        public string YearToDateDisplay { get; set; }
    }

    public class RFJobActivitySummaryDataModel : RFDataModel
    {
        public RFAccountSummaryDataModel Account { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
        public bool Has13PeriodRecord { get; set; }
        public RFJobDataModel Job { get; set; }
        public decimal NetActivity { get; set; }
    }

    public class RFJobActivityDetailDataModel : RFDataModel
    {
        public RFAccountSummaryDataModel Account { get; set; }
        public string Address { get; set; }
        public string AllocationMemo { get; set; }
        public int? BusinessEventId { get; set; }
        public string CardName { get; set; }
        public decimal? Credit { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Debit { get; set; }
        public string Fax { get; set; }
        public string Identifier { get; set; }
        public string InvoicesOrPO { get; set; }
        public bool Is13Period { get; set; }
        public RFJobDataModel Job { get; set; }
        public SourceJournalTypes JournalType { get; set; }
        public string Memo { get; set; }
        public string Notes { get; set; }
        public string Phone { get; set; }
        public string ShippingAddress { get; set; }
    }

    public class RFJobBudgetAnalysisDataModel : RFDataModel
    {
        public RFAccountBaseDataModel Account { get; set; }
        public decimal Actual { get; set; }
        public decimal AdjustedBudget { get; set; }
        public decimal Budget { get; set; }
        public decimal Difference { get; set; }
        public RFJobDataModel Job { get; set; }
        public string PercentageDifference { get; set; }
    }

    public class RFJobTransactionsDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public decimal Amount { get; set; }
        public RFAddressDataModel BillingAddress { get; set; }
        public int BusEventId { get; set; }
        public int? CardId { get; set; }
        public int? CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryNumber { get; set; }
        public string Comments { get; set; }
        public decimal Credit { get; set; }
        public string CreditString { get; set; }
        public string CurrencyCode { get; set; }
        public string CustomerName { get; set; }
        public DateTime? DateOccurred { get; set; }
        public decimal Debit { get; set; }
        public string DebitString { get; set; }
        public DateTime? DueDate { get; set; }
        public string EventId { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string FormattedAccountNumber { get; set; }
        public RFJobGroupDataModel JobGroup { get; set; }
        public SourceJournalTypes JournalType { get; set; }
        public string Memo { get; set; }
        public string Notes { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string Salesperson { get; set; }
        public DateTime SessionDate { get; set; }
        public string ShipVia { get; set; }
        public string ShippingAddress { get; set; }
        public string Terms { get; set; }
        public string TheirInvPoNo { get; set; }
    }

    public class RFJobReimbursableExpensesDataModel : RFDataModel
    {
        public int? CardID { get; set; }
        public string CardName { get; set; }
        public decimal Cost { get; set; }
        public DateTime? DateInvoices { get; set; }
        public string Description { get; set; }
        public bool IsReimburse { get; set; }
        public string JobCardName { get; set; }
        public int? JobID { get; set; }
        public string JobIdentifier { get; set; }
        public string JobName { get; set; }
        public RFJobReimbursableExpensesCardGroupingDataModel JobReimbursableExpensesCardGroupingDataModel { get; set; }
        public RFJobReimbursableExpensesJobGroupingDataModel JobReimbursableExpensesJobGroupingDataModel { get; set; }
    }

    public class RFJobReimbursableExpensesJobGroupingDataModel : RFDataModel
    {
        public int JobId { get; set; }
        public string JobIdentifier { get; set; }
        public string JobName { get; set; }
    }

    public class RFJobReimbursableExpensesCardGroupingDataModel : RFDataModel
    {
        public int CardId { get; set; }
        public string CardName { get; set; }
    }

    public class RFJobExceptionsInvoiceDataModel : RFDataModel
    {
        public int CardId { get; set; }
        public string Comments { get; set; }
        public DateTime? Date { get; set; }
        public int EventId { get; set; }
        public string IdNumber { get; set; }
        public bool IsBalanceSheet { get; set; }
        public SourceJournalTypes JournalType { get; set; }
        public string LineNumber { get; set; }
        public string Memo { get; set; }
        public DateTime? PromisedDate { get; set; }
        public string ReferenceForCard { get; set; }
        public string SalesPerson { get; set; }
        public string ShippingMethod { get; set; }
        public SalePurchaseReportStatus Status { get; set; }
    }

    public class RFJobExceptionsCashDataModel : RFDataModel
    {
        public RFAccountBaseDataModel Account { get; set; }
        public int? CardId { get; set; }
        public DateTime? Date { get; set; }
        public int EventId { get; set; }
        public string IdNumber { get; set; }
        public bool IsBalanceSheet { get; set; }
        public bool IsP13 { get; set; }
        public SourceJournalTypes JournalType { get; set; }
        public string LineNumber { get; set; }
        public string Memo { get; set; }
        public string Name { get; set; }
    }
}
