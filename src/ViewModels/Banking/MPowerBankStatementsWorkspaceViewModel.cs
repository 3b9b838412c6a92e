using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Banking;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Banking
{
	/// <summary>
	/// Bank statements report. Only its name and description are defined here. Data and view
	/// handling come from the base workspace through its generic type arguments.
	/// </summary>
	public class MPowerBankStatementsWorkspaceViewModel : ReportWorkspaceViewModelBase<MPowerBankStatementsView, MPowerBankStatementsDataViewModel>
	{
		/// <summary>
		/// Delegates with null data parameters; the base class handles that case.
		/// </summary>
		public MPowerBankStatementsWorkspaceViewModel()
			: this(null)
		{
		}

		public MPowerBankStatementsWorkspaceViewModel(RFDataParameterCollection dataParameters)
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
			get { return "Bank Statements"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Displays the bank details for every cheque, deposit, withdrawal and bank fee for a selected account within a date range."; }
		}

		#endregion
	}
}
