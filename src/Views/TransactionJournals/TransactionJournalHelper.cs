/*
 * Checks that a drilldown is a data-record drilldown, then hands it to the report view's own cell
 * lookup, which returns the clicked column name and the typed record through out parameters.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.API.Caching.Codes;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.API.RemoteCalls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Core.Services.ClientWebServices;

namespace VALNEVIK.Huxley.RF.Reports.Views.TransactionJournals
{
    internal class TransactionJournalHelper
    {
        public static bool GetDrilldownCellDetails<RFDM>(ReportView reportObject, ReportDrilldownEventArgs drillDownArgs, out string clmNm, out RFDM dataRecord)
                                                         where RFDM : RFTransactionJournalDataModel
        {
            // The outputs are reset first, so the early false return below gives a null name and a
            // default record. On the later false return they hold whatever the view's lookup
            // wrote.
            clmNm = null;
            dataRecord = default(RFDM);

            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord 
                || !(drillDownArgs is ReportDataRecordDrilldownEventArgs)) {
                return false;
            }

            if (!reportObject.GetDrilldownCellDetails<RFDM>(drillDownArgs, out clmNm, out dataRecord)) {
                return false;
            }
        
            return true;
        }
    }
}
