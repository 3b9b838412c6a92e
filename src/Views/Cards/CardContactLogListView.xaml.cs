/*
 * Drives a card contact log report. It totals the logged Times in each group and shows the sum in
 * a group footer as hours and minutes, and it fills the report's date range from the view model. A
 * click on a data record opens the contact log by its Id for the row's card. A click on a group
 * header opens that card's folders. IsCellDrilldownEnable marks a fixed set of columns as
 * clickable for contact log rows.
 */
using System.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Cards
{
	public partial class CardContactLogListView : ReportView
	{
		public CardContactLogListView()
		{
			InitializeComponent();
			// The footer text of totalTime is produced by OnSumTotalTime.
			totalTime.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalTime);
		}

		private void OnSumTotalTime(object sender, GroupFooterTextCalcEventArgs e)
		{
			int hours = 0;
			int minutes = 0;

			int total = 0;
			if (e.Group != null)
			{
				total = e.Group.Items.Cast<RFCardContactLogDataModel>().Sum(a => a.Times);
			}

			// Splits the summed Times by 60. For example, a total of 135 gives hours 2 and
			// remainder 15, shown as 2:15. A null group, or a group with no items, gives 0:00.
			hours = System.Math.DivRem(total, 60, out minutes);
			e.CalculationOutput = hours.ToString("#0") + ":" + minutes.ToString("00");
		}

		protected CardContactLogDataViewModel DataViewModel
		{
			get
			{
				return base.DataViewModel as CardContactLogDataViewModel;
			}
		}

		protected override void SetBaseReportFields()
		{
			// Only a CardContactLogDataViewModel supplies the start and end dates; otherwise the
			// date range field is left as it is.
			if (DataViewModel != null)
			{
				SetReportDateRangeField(DataViewModel.StartDate, DataViewModel.EndDate);
			}
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFCardContactLogDataModel dataModel;
				string columnName;

				if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
					return;

				int contactLogId = dataModel.Id;

				RFDataViewModelFactory.ShowUIWindow(UIViewType.ContactLogsListByCard, dataModel.GetType(), contactLogId, EditMode.Update, dataModel.CardRecID);
			}

			// A group header click gets a row model for the group through GetDrilldownGroupHeader.
			// It then opens the card folders window using that row's CardRecID, passed both as the
			// id and as the parameter.
			if (drillDownArgs is ReportGroupHeaderDrilldownEventArgs && drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
			{
				RFCardContactLogDataModel dataModel;

				if (!GetDrilldownGroupHeader(drillDownArgs, out dataModel))
					return;

				int crdID = dataModel.CardRecID;

				RFDataViewModelFactory.ShowUIWindow(UIViewType.CardFoldersByCard, dataModel.GetType(), crdID, EditMode.Update, dataModel.CardRecID);
			}
		}

		/// <summary>
		/// True only for contact log rows in the listed columns; any other column or row type is
		/// not clickable.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			if (!(dataModel is RFCardContactLogDataModel))
				return false;

			bool isCellDrilledDown = false;

			switch (columnName)
			{
				case "ContactDate":
					isCellDrilledDown = true;
					break;

				case "Time":
					isCellDrilledDown = true;
					break;

				case "RecontactDate":
					isCellDrilledDown = true;
					break;

				case "Notes":
					isCellDrilledDown = true;
					break;

				case "Contact":
					isCellDrilledDown = true;
					break;

				case "Phone1":
					isCellDrilledDown = true;
					break;

				case "CustomList1":
					isCellDrilledDown = true;
					break;

				case "CustomList2":
					isCellDrilledDown = true;
					break;

				case "CustomList3":
					isCellDrilledDown = true;
					break;

				case "CustomField1":
					isCellDrilledDown = true;
					break;

				case "CustomField2":
					isCellDrilledDown = true;
					break;

				case "CustomField3":
					isCellDrilledDown = true;
					break;
			}

			return isCellDrilledDown;
		}
	}
}
