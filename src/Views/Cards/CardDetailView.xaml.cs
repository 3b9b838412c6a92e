/*
 * Turns a click on a card detail report record into opening that card's window in view mode,
 * passing the record's Type and the card overview section as extra parameters.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
	/// <summary>
	/// Interaction logic for CardDetailView.xaml
	/// </summary>
	public partial class CardDetailView : NonTableBasedReportView
	{
		public CardDetailView()
		{
			this.InitializeComponent();
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
            // The base handler runs for every drilldown, before this view decides whether it
            // handles it.
            base.OnReportDrilldown(drillDownArgs);

            // Only data-record drilldowns that carry an RFCardDetailDataModel open a window; any
            // other argument type or data object is ignored.
            var dataRecordDrilldownEventArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
            if (dataRecordDrilldownEventArgs == null)
            {
                return;
            }
            
            var dataModelInstance = dataRecordDrilldownEventArgs.DataObject as RFCardDetailDataModel;
            if (dataModelInstance == null)
            {
                return;
            }

            var parameters = new object[] { dataModelInstance.Type, CardDetailType.CardOverview };

            RFDataViewModelFactory.ShowUIWindow(UIViewType.Card, typeof(ICard), dataModelInstance.Id, EditMode.View, parameters);
		}
	}
}
