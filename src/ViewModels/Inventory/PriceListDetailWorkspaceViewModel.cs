using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Inventory
{
	/// <summary>
	/// Implementation of <see cref="ReportViewModelBase"/>
	/// </summary>
	public class PriceListDetailWorkspaceViewModel
		: ReportWorkspaceViewModelBase<PriceListDetailView, PriceListDetailDataViewModel>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PriceListDetailWorkspaceViewModel"/> class.
		/// </summary>
		public PriceListDetailWorkspaceViewModel()
			: this(null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PriceListDetailWorkspaceViewModel"/> class.
		/// </summary>
		/// <param name="context">The <see cref="IRFServiceContext"/>.</param>
		/// <param name="dataParameters">The <see cref="RFDataParameterCollection"/>.</param>
		public PriceListDetailWorkspaceViewModel(
			IRFServiceContext context,
			RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
		}


		/// <summary>
		/// Gets the name of the view model.
		/// </summary>
		public override string Name =>
			"Price List [Detail]";

		/// <summary>
		/// Gets the description of the view model.
		/// </summary>
		public override string Description =>
			"Display a list of item prices including quantity breaks and price levels.";

		/// <summary>
		/// Used to bind the view in a seperate method
		/// </summary>
		public override void Bind()
		{
			// The "as" cast turns a null View, or a view of another type, into null without
			// throwing. The local is used solely for the test below and is not read after it. It
			// decides whether this price list screen takes part in base binding at all.
			var view = View as ReportView;
			if (view != null)
			{
				// Base binding runs only for a ReportView. For a null View or any other type, this
				// method returns with nothing bound and without raising an error, so the absence
				// of bindings on this screen gives no indication of its cause.
				base.Bind();
			}
		}
	}
}
