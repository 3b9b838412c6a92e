// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts.Exceptions).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts.Exceptions
{
    public class RFExceptionsInventoryValueReconciliationDataModel : RFDataModel
    {
        public string AccountHeader { get; set; }
        public int AccountRecordID { get; set; }
        public decimal? Credit { get; set; }
        public System.DateTime? Date { get; set; }
        public string DateOccurredInYear { get; set; }
        public decimal? Debit { get; set; }
        public int EventId { get; set; }
        public string IdNumber { get; set; }
        public bool Is13Period { get; set; }
        public string JobNumber { get; set; }
        public string Memo { get; set; }
        public string SourceType { get; set; }
    }
}
