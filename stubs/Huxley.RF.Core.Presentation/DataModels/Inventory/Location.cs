// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Location).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Location
{
    public class RFLocationDataModel : RFDataModel
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
    }
}
