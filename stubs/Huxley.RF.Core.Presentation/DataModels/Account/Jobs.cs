// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Jobs).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Jobs
{
    public class RFJobsBudgetHistoryDataModel : RFDataModel
    {
        public string AccountNumber { get; set; }
        public int JobId { get; set; }
        public string JobNumber { get; set; }
    }

    public class RFJobsHistoryDataModel : RFDataModel
    {
        public int JobId { get; set; }
    }
}
