/*
 * Static helpers for the tax reconciliation summary view's drilldown handler. Each method checks
 * that the event arguments carry the drilldown type it handles, and that the arguments object is
 * of the matching event-args class. It then pulls out the data record behind the clicked cell,
 * group header or group footer. Every method sets its out values to null first and returns false
 * whenever any step fails. Callers can therefore test the result and skip the drilldown.
 */
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal partial class TaxInformationReconciliationHelper
    {
        /// <summary>
        /// Get Drilldown Cell Details
        /// </summary>
        /// <typeparam name="RFDM">Data Model</typeparam>
        /// <param name="reportObject">Report View</param>
        /// <param name="drillDownArgs">Drlldown arguments</param>
        /// <param name="clmNm">Column name</param>
        /// <param name="dataRecord">data record</param>
        /// <returns>true or false</returns>
        public static bool GetDrilldownCellDetails<RFDM>(ReportView reportObject, ReportDrilldownEventArgs drillDownArgs, out string clmNm, out RFDM dataRecord)
                                                    where RFDM : RFTaxInformationReconciliationSummaryDataModel
        {
            // Both outs are set before the early returns, as C# requires for out parameters; a
            // false result always leaves them null.
            clmNm = null;
            dataRecord = null;
            // Both tests must pass, the DataRecord type and the matching args class, before the
            // report view is asked for the cell.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                !(drillDownArgs as ReportDataRecordDrilldownEventArgs != null))
                return false;

            // The column name and the record come from the report view's own cell lookup, so the
            // result depends on that lookup succeeding.
            if (!reportObject.GetDrilldownCellDetails(drillDownArgs, out clmNm, out dataRecord))
                return false;

            return true;
        }

        /// <summary>
        /// Get Drilldown Group Header Details
        /// </summary>
        /// <typeparam name="RFDM">Data Model</typeparam>
        /// <param name="reportObject">Report View</param>
        /// <param name="drillDownArgs">Drlldown arguments</param>
        /// <param name="dataRecord">data record</param>
        /// <returns>true or false</returns>
        public static bool GetDrilldownGroupHeaderDetails<RFDM>(ReportView reportObject, ReportDrilldownEventArgs drillDownArgs, out RFDM dataRecord)
                                                    where RFDM : RFTaxInformationReconciliationSummaryDataModel
        {
            // Same contract as the cell variant, but for group headers; there is no column name
            // because a header spans the group.
            dataRecord = null;
            if (drillDownArgs.DrilldownType != DrilldownType.GroupHeader ||
                !(drillDownArgs as ReportGroupHeaderDrilldownEventArgs != null))
                return false;

            // An empty group has no record to read, so it returns false without calling the
            // lookup.
            if ((drillDownArgs as ReportGroupHeaderDrilldownEventArgs).Group.Items.Count > 0)
            {
                // The record is taken from the group's items. A non-empty group can still produce
                // no record of type RFDM, which the null check below catches.
                ReportView.GetDrillDownDataModel((drillDownArgs as ReportGroupHeaderDrilldownEventArgs).Group.Items, out dataRecord);
                if (dataRecord != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Get Drilldown Group Footer Details
        /// </summary>
        /// <typeparam name="RFDM">Data Model</typeparam>
        /// <param name="reportObject">Report View</param>
        /// <param name="drillDownArgs">Drlldown arguments</param>
        /// <param name="dataRecord">data record</param>
        /// <returns>true or false</returns>
        public static bool GetDrilldownGroupFooterDetails<RFDM>(ReportView reportObject, ReportDrilldownEventArgs drillDownArgs, out RFDM dataRecord)
                                                    where RFDM : RFTaxInformationReconciliationSummaryDataModel
        {
            // Mirrors the header method, but for GroupFooter drilldowns and
            // ReportGroupFooterDrilldownEventArgs.
            dataRecord = null;
            if (drillDownArgs.DrilldownType != DrilldownType.GroupFooter ||
                !(drillDownArgs as ReportGroupFooterDrilldownEventArgs != null))
                return false;

            if ((drillDownArgs as ReportGroupFooterDrilldownEventArgs).Group.Items.Count > 0)
            {
                // As with headers, the data model comes from the footer group's items, and a null
                // result means failure.
                ReportView.GetDrillDownDataModel((drillDownArgs as ReportGroupFooterDrilldownEventArgs).Group.Items, out dataRecord);
                if (dataRecord != null)
                    return true;
            }
            return false;
        }
    }
}
