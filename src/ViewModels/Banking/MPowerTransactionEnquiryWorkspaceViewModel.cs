using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Banking;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Banking
{
	/// <summary>
	/// Transaction enquiry report. Only its name and description are defined here. Filtering by
	/// type, date, amount and reference comes from the data view model named in the type arguments.
	/// </summary>
	public class MPowerTransactionEnquiryWorkspaceViewModel : ReportWorkspaceViewModelBase<MPowerTransactionEnquiryView, MPowerTransactionEnquiryDataViewModel>
	{
		/// <summary>
		/// Delegates with null data parameters; the base class handles that case.
		/// </summary>
		public MPowerTransactionEnquiryWorkspaceViewModel()
			: this(null)
		{
		}

		public MPowerTransactionEnquiryWorkspaceViewModel(RFDataParameterCollection dataParameters)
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
			get { return "Transaction Enquiry"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Displays bank transactions for a selected bank account based on selections by transaction type, date range, amount range and reference number range."; }
		}

		#endregion
	}
}
