// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling).
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling
{
    public interface IRFTimeBillingBaseDataModel : IRFDataModel
    {
    }

    public class RFActivityFilterDataModel : RFDataModel
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
    }
}
