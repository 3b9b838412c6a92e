using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Categories;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Categories
{
	/// <summary>
	/// Category activity summary report. Only its name and description are defined here. Loading
	/// and display of category totals come from the base workspace and its generic types.
	/// </summary>
	public class CategoriesActivitySummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<CategoriesActivitySummaryView, CategoriesActivitySummaryDataViewModel>
	{
		/// <summary>
		/// Delegates with null data parameters; the base class handles that case.
		/// </summary>
		public CategoriesActivitySummaryWorkspaceViewModel()
			: this(null)
		{
		}

		public CategoriesActivitySummaryWorkspaceViewModel(RFDataParameterCollection dataParameters)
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
			get { return "Category Activity [Summary]"; }
		}

		/// <summary>
		/// Gets the description of the report where the report name should never be repeated/rephrased within the description.
		/// </summary>
		/// <value>The description of the report.</value>
		public override string Description
		{
			get { return "Displays only the totals of every category within the selected account for a given date range and journals(s). (Note: does not include purged transactions.)"; }
		}

		#endregion
	}
}
