using System;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
	/// <summary>
	///     contracts for the RF profit and loss spreadsheet data view model
	/// </summary>
	public interface IProfitAndLossSpreadsheetDataViewModel : IProfitAndLossDataViewModel
	{
		#region Public Properties

		/// <summary>
		///     Array of those values from the filtered list that are in the Gross
		///     Profit group. Used for the management and mini reports.
		/// </summary>
		decimal?[] GrossProfitPerPeriods { get; }

		/// <summary>
		///     Array of those values from the filtered list that are in the Operating
		///     Profit group. Used for the management and mini reports.
		/// </summary>
		decimal?[] OperatingProfitPerPeriods { get; }

		/// <summary>
		///     Array of those values from the filtered list that are in the Net Profit
		///     group. Used for the management and mini reports.
		/// </summary>
		decimal?[] NetProfitPerPeriods { get; }

		/// <summary>
		/// First date of the range the Gross, Operating and Net profit arrays cover.
		/// </summary>
		DateTime StartDate { get; }

		/// <summary>
		/// Last date of that range. It should match EndPeriod.
		/// </summary>
		DateTime EndDate { get; }

		/// <summary>
		/// First period index. Each per-period array holds one element per period from StartPeriod
		/// to EndPeriod.
		/// </summary>
		Int32 StartPeriod { get; }

		/// <summary>
		/// Last period index. It should not be lower than StartPeriod.
		/// </summary>
		Int32 EndPeriod { get; }

		/// <summary>
		/// Year chosen relative to the current one. Unknown (-99) means none was resolved.
		/// </summary>
		FinancialYearTypes SelectedFinancialYearType { get; }

		/// <summary>
		/// The year number behind SelectedFinancialYearType.
		/// </summary>
		Int32 SelectedFinancialYear { get; }

		#endregion
	}
}
