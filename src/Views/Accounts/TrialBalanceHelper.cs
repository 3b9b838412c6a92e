using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	/// <summary>
    /// Helper class for Trial Balance views
	/// </summary>
	internal class TrialBalanceHelper
	{
		#region Drilldown
		/// <summary>
		/// Get details about controls when user drilldowns/double-clicks the Trial Balance view
		/// </summary>
		public static bool GetDrilldownCellDetails<RFDM>(ReportView reportObject, ReportDrilldownEventArgs drillDownArgs, out string clmNm, out RFDM dataRecord)
			where RFDM : RFTrialBalanceDataModel
		{
			clmNm = null;
			// Outputs are reset first so callers see null values whenever false is returned.
			dataRecord = default(RFDM);

			// Invalidate if DrilldownType isn't DataRecord
			if (drillDownArgs.DrilldownType != DrilldownType.DataRecord || !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
			{
				return false;
			}

			// The column name and record come from the report view itself; a false here also means
			// no usable cell.
			if (!reportObject.GetDrilldownCellDetails<RFDM>(drillDownArgs, out clmNm, out dataRecord))
			{
				return false;
			}

			return true;
		}
		#endregion Drilldown
	}
}
