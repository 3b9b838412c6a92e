/*
 * Decides, from a column name and the row's record, whether a cell in a recurring-transactions
 * report can be drilled into; both recurring report views call it.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;

namespace VALNEVIK.Huxley.RF.Reports.Views.Common
{
    public class RecurringHelper
    {
        /// <summary>
        /// Fixed columns always return true; name columns need a non-empty name, date columns a
        /// non-null date, and unknown columns return false. E.g. "SupplierName" on a row with an
        /// empty supplier gives false. The record is read only in those four conditional cases.
        /// </summary>
        public static bool CheckCellDrilldownEnable(string columnName, RFRecurringTransactionsDataModel dataRecord)
        {
            bool cellDrilldownEnable = false;

            switch (columnName)
            {
                case "TransactionName":
                case "FrequencyText":
                case "TemplateType":
                case "TemplateTypeText":
                case "AlertType":
                case "Remaining":
                case "StartDate":
                    cellDrilldownEnable = true;
                    break;
                case "CustomerName":
                    cellDrilldownEnable = (!string.IsNullOrEmpty(dataRecord.CustomerName));
                    break;
                case "SupplierName":
                    cellDrilldownEnable = (!string.IsNullOrEmpty(dataRecord.SupplierName));
                    break;
                case "LastPosted":
                    cellDrilldownEnable = (dataRecord.LastPosted != null);
                    break;
                case "NextDue":
                    cellDrilldownEnable = (dataRecord.NextDue != null);
                    break;
                default:
                    cellDrilldownEnable = false;
                    break;
            }

            return cellDrilldownEnable;
        }
    }
}
