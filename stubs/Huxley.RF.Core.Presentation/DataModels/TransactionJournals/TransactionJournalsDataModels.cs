// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals).
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals
{
    public class RFTransactionJournalDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string AllocationMemo { get; set; }
        public decimal Amount { get; set; }
        public int BusinessEventId { get; set; }
        public int? CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string CategoryNumber { get; set; }
        public decimal? Credit { get; set; }
        public string CreditString { get; set; }
        public decimal? Debit { get; set; }
        public string DebitString { get; set; }
        public string EventId { get; set; }
        public DateTime? FinishDate { get; set; }
        public int? ForeignCurrencyId { get; set; }
        public string GrandFooter { get { return string.Empty; } } // grand-total group key, the same for every row
        public bool Is13Period { get; set; }
        public RFJournalDataModel JournalData { get; set; }
        public string JobContact { get; set; }
        public string JobDescription { get; set; }
        public string JobManager { get; set; }
        public string JobName { get; set; }
        public string JobNo { get; set; }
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
        public int? UserId { get; set; }
    }

    public class RFTransactionJournalSecurityAuditDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public int BusinessEventId { get; set; }
        public string CreditString { get; set; }
        public string DebitString { get; set; }
        public string EventId { get; set; }
        public string JobName { get; set; }
        public string JobNo { get; set; }
        public string Memo { get; set; }
        public string Name { get; set; }
        public string Payee { get; set; }
        public DateTime? SessionDate { get; set; }
        public int? UserId { get; set; }
    }
}
