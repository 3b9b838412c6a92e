// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Categories).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Categories
{
    public class RFCategoriesHistoryDataModel : RFDataModel
    {
        public int CategoryId { get; set; }
    }
}
