using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
	/// <summary>
	///     contracts for the RF profit and loss data view model
	/// </summary>
	public interface IProfitAndLossDataViewModel : IReportDataViewModel
	{
		#region Public Properties

		/// <summary>
		///     contains the filter properties for the profit and loss data view model
		/// </summary>
		IProfitAndLossReportFilterProperties FilterPropertyProvider { get; }

		/// <summary>
		/// Gets the data view properties.
		/// </summary>
		/// <value>
		/// The data view properties.
		/// </value>
		IProfitAndLossDataViewProperties DataViewProperties { get; }

		/// <summary>
		/// Depth of the account hierarchy shown, taken from the LevelFilter setting. Rows deeper
		/// than this are rolled up into their parent group.
		/// </summary>
		int Level { get; }

		/// <summary>
		/// Tells how the thirteenth (adjustment) period is treated. It changes period totals, so it
		/// must match the filter that produced the data.
		/// </summary>
		Period13Options SelectedPeriod13Option { get; }

		/// <summary>
		/// Gets the group summary list.
		/// </summary>
		/// <value>
		/// The summary list.
		/// </value>
		List<PnLGroupSummary> GroupSummaryList { get; }
		#endregion
	}
}
