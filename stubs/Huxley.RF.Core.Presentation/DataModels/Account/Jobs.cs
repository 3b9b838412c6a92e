// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Jobs).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Jobs
{
    public class RFJobsBudgetHistoryDataModel : RFDataModel
    {
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public VALNEVIK.Huxley.API.Entities.AccountType AccountType { get; set; }
        public int JobId { get; set; }
        public string JobName { get; set; }
        public string JobNumber { get; set; }
        public decimal[] Periods { get; set; }
        public string SubJobOf { get; set; }
    }

    public class RFJobsHistoryDataModel : RFDataModel
    {
        public string JobDescription { get; set; }
        public int JobId { get; set; }
        public string JobName { get; set; }
        public string JobNumber { get; set; }
        public string LinkedCustomerName { get; set; }
        public decimal[] Periods { get; set; }
        public string SubJobOf { get; set; }
    }
}
