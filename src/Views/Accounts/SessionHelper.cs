/*
 * Takes a report drilldown and, only when it is a data-record drilldown, asks the report view for
 * the clicked column name and its record, typed as the caller's session model. True means both
 * outputs came from the view.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    class SessionHelper
    {
        public static bool GetDrilldownCellDetails<RFDM>(ReportView reportObject, ReportDrilldownEventArgs drillDownArgs, out string clmNm, out RFDM dataRecord)
          where RFDM : RFSessionDataModel
        {
            clmNm = null;
            dataRecord = default;


            // Both the enum value and the runtime type must agree. Otherwise the outputs stay null
            // and default.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                drillDownArgs is ReportDataRecordDrilldownEventArgs == false)
            {
                return false;
            }

            if (!reportObject.GetDrilldownCellDetails(drillDownArgs, out clmNm, out dataRecord))
            {
                return false;
            }

            return true;
        }
    }
}
