// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.CompanyDataAuditor).
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.CompanyDataAuditor
{
    public class RFCompanyDataAuditorSummaryDataModel : RFDataModel
    {
    }
}
