/*
 * Handles drilldown in a card identifier report. The Identifier column is always reported as
 * clickable, and Description only when it has text. A data record click opens the identifier
 * detail window for the row's Id in update mode, with no extra view parameters.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
	/// <summary>
	/// Interaction logic for CardIdentifierView.xaml
	/// </summary>
	public partial class CardIdentifierView : ReportView
	{
		public CardIdentifierView()
		{
			InitializeComponent();
		}

		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var model = dataModel as RFCardIdentifierDataModel;

			if (model != null)
			{
				switch (columnName)
				{
					case "Identifier":
						return true;
					case "Description":
						return !string.IsNullOrEmpty(model.Description);
				}
			}

			return false;
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFCardIdentifierDataModel dataModel;
				string columnName;

				if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
					return;

				int crdID = dataModel.Id;
				object[] viewParameters = null;
				var uiType = UIViewType.CardIdentifierDetail;
				// An empty Identifier or Description cell opens nothing; any other column passes
				// this switch and still opens the window.
				switch (columnName)
				{
					case "Identifier":
						if (dataModel.Identifier == null || dataModel.Identifier == string.Empty)
							return;
						break;
					case "Description":
						if (dataModel.Description == null || dataModel.Description == string.Empty)
							return;
						break;
				}

				RFDataViewModelFactory.ShowUIWindow(uiType, dataModel.GetType(), crdID, EditMode.Update, viewParameters);
			}
		}
	}
}
