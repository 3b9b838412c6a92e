using System;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
	/// <summary>
	///     contracts for the RF balance sheet data view model
	/// </summary>
	public partial interface IBalanceSheetSpreadsheetDataViewModel : IBalanceSheetDataViewModel
	{
		#region Public Properties

		/// <summary>
		///     Array of those values from the filtered list that are in the net assets
		///     group. Used for the management and mini reports.
		/// </summary>
		decimal?[] NetAssetsPerPeriods { get; }

		/// <summary>
		/// First date of the range the period arrays cover. It is read-only here; whoever
		/// implements it derives it from the selected year and periods.
		/// </summary>
		DateTime StartDate { get; }

		/// <summary>
		/// Last date of that same range. Keep it consistent with EndPeriod so that the arrays and
		/// the header agree.
		/// </summary>
		DateTime EndDate { get; }

		/// <summary>
		/// Index of the first period shown. The per-period arrays are meant to line up with
		/// StartPeriod through EndPeriod.
		/// </summary>
		Int32 StartPeriod { get; }

		/// <summary>
		/// Index of the last period shown. It should not be lower than StartPeriod, or the period
		/// arrays would have no columns to match.
		/// </summary>
		Int32 EndPeriod { get; }

		/// <summary>
		/// Year chosen relative to the current one (last, this or next). Unknown means no relative
		/// year was resolved.
		/// </summary>
		FinancialYearTypes SelectedFinancialYearType { get; }

		/// <summary>
		/// The actual year number behind SelectedFinancialYearType, for use in titles and date
		/// maths.
		/// </summary>
		Int32 SelectedFinancialYear { get; }

		#endregion
	}
}
