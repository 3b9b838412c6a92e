using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Banking;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Banking
{
	/// <summary>
	/// Account balances report. Only its name and description are defined here. Data loading and
	/// view behaviour come from the base workspace and its generic view and data types.
	/// </summary>
	public class MPowerAccountBalancesWorkspaceViewModel : ReportWorkspaceViewModelBase<MPowerAccountBalancesView, MPowerAccountBalancesDataViewModel>
	{
		/// <summary>
		/// Delegates with null data parameters; the base class handles that case.
		/// </summary>
		public MPowerAccountBalancesWorkspaceViewModel()
			: this(null)
		{
		}

		public MPowerAccountBalancesWorkspaceViewModel(RFDataParameterCollection dataParameters)
			: base(dataParameters)
		{
		}

		#region Overrides of ReportViewModelBase

		/// <summary>
		/// Gets the name of the report.
		/// </summary>
		/// <value>The name of the report.</value>
		public override string Name
		{
			get { return "Account Balances"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Displays the bank daily balances for a selected bank account within a date range."; }
		}

		#endregion
	}
}
