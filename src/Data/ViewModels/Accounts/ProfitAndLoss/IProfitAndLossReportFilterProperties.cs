using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
	/// <summary>
	///     property extensions for the profit and loss data view model
	/// </summary>
	public interface IProfitAndLossReportFilterProperties : IReportFilterProperties
	{
		#region Public Properties

		/// <summary>
		/// Greatest account level to show. Changing it changes which rows are summarised into
		/// groups.
		/// </summary>
		int LevelFilter { get; set; }

		/// <summary>
		/// When false, accounts with a zero balance for the range are left out of the report.
		/// </summary>
		bool IncludeZeroBalance { get; set; }

		#endregion
	}
}
