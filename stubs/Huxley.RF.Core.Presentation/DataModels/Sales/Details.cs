// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details
{
    public class RFCategoriesGeneralLedgerDetailCategoriesGroupingDataModel : RFDataModel
    {
        public string CategoryName { get; set; }
    }
}
