/*
 * Shared drilldown rules for balance sheet reports: resolving which row and column a click hit,
 * filtered by the kinds of row the caller accepts, and whether a cell may drill down at all.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    internal class BalanceSheetHelper
    {
        public static bool GetDrilldownCellDetails<RFDM>(ReportView reportObject, ReportDrilldownEventArgs drillDownArgs,
         AcceptableType types, out string clmNm, out RFDM dataRecord) where RFDM : RFBalanceSheetBaseDataModel
        {
            clmNm = null;
            dataRecord = null;

            // Only data record clicks qualify; header or other drilldown kinds are rejected before
            // any cell lookup.
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                return false;
            }

            if (!reportObject.GetDrilldownCellDetails(drillDownArgs, out clmNm, out dataRecord))
            {
                return false;
            }

            if (dataRecord is ISubTotal)
            {
                // AcceptableType is tested as bit flags: passing DetailAccount alone accepts
                // detail rows and rejects subtotal and header rows, while DetailAccount combined
                // with TotalAccount also accepts subtotals.
                return (types & AcceptableType.TotalAccount) == AcceptableType.TotalAccount;
            }
            else if (dataRecord.IsHeader)
            {
                return (types & AcceptableType.HeaderAccount) == AcceptableType.HeaderAccount;
            }
            else
            {
                return dataRecord.IsHeader || ((types & AcceptableType.DetailAccount) == AcceptableType.DetailAccount);
            }

        }

        public static bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFBalanceSheetBaseDataModel searchResultDataModel = dataModel as RFBalanceSheetBaseDataModel;
            if (searchResultDataModel == null)
            {
                return false;
            }
            // Header rows never drill down, and neither does the account numbered 3-9000.
            return (
                searchResultDataModel.IsHeader == false &&
                searchResultDataModel.FormattedAccountNumber != "3-9000" //Retained Earnings account
            );
        }

    }
}
