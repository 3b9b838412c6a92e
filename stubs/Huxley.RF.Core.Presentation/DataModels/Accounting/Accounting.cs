// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounting).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounting
{
    public class RFWarrantyDataModel : RFDataModel
    {
        public string ItemName { get; set; }
        public string ItemNumber { get; set; }
    }
}
