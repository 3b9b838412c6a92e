// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.ARLive).
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.ARLive
{
    public class RFPayrunActivityDataModel : RFDataModel
    {
        public RFPayrunPayrollCategoryGroupSummary CategoryGroupSummary { get; set; }
        public RFPayrollCategoryDetails PayrollCategory { get; set; }
        public decimal? PeriodAmount { get; set; }
        public decimal? PeriodHours { get; set; }

        public RFPayrunActivityDataModel()
        {
        }

        /// <summary>
        /// This stub ignores registerDetail and leaves every property null.
        /// </summary>
        public RFPayrunActivityDataModel(IRptPayrunRegisterDetail registerDetail)
        {
        }
    }

    public class RFPayrunPayrollCategoryGroupSummary
    {
        public string CategoryTypeDesc { get; set; }
        public int DisplayIndex { get; set; }
        public bool IsHours { get; set; }
    }
}
