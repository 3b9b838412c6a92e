// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Categories).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Categories
{
    public class RFCategoriesHistoryDataModel : RFDataModel
    {
        public string AccountNumber { get; set; }
        public VALNEVIK.Huxley.API.Entities.AccountType AccountType { get; set; }
        public int CategoryId { get; set; }
        public string CategoryNumber { get; set; }
        public decimal[] Periods { get; set; }
    }
}
