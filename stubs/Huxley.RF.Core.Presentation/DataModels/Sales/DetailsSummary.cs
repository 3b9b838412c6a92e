// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details.Summary).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details.Summary
{
    public class RFCategoriesGeneralLedgerSummaryCategoriesGroupingDataModel : RFDataModel
    {
        public string CategoryName { get; set; }
    }
}
