/*
 * Shows a location list only through group footers: column headers are hidden, and detail rows are
 * collapsed both on screen and when printed. Clicking a footer opens that location's card for
 * editing. Plain-text export rebuilds each footer row as six delimited columns taken from the
 * footer cells.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Documents;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
	[Serializable]
	public partial class LocationsListView : ReportView, INonTableReportView
	{
		public LocationsListView()
			: base()
		{
			InitializeComponent();
			// Collapsing each row as it loads keeps the data rows from showing, while the group
			// footers carry the content.
			ReportDataListView.HeadersVisibility = DataGridHeadersVisibility.None;
			ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
		}

		private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			e.Row.Visibility = Visibility.Collapsed;
		}

		public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
		{
			// The same hiding is applied to printed output.
			pe.Container.Visibility = Visibility.Collapsed;
		}

		internal override void OnReportFooterDrilldown(ReportGroupFooterDrilldownEventArgs drillDownArgs)
		{
			if (drillDownArgs.TextBlockExObject != null)
			{
				// Only footers that are grouped by a location model act on a click, and they use
				// that model's Id.
				if (drillDownArgs.GroupByItem is RFLocationsListDataModel)
				{
					var data = (RFLocationsListDataModel)drillDownArgs.GroupByItem;
					DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.LocationCard, typeof(ILocation), data.Id, EditMode.Edit);
				}
			}
		}

		public override void OnExportTextRow(TextExportEventArgs args)
		{
			// Only footer rows are rewritten; all other exported rows keep their default text.
			if (args.Type != ContentTypes.GroupFooter)
			{
				return;
			}

			// Each of the six slots stays empty unless a visible cell fills it.
			var columns = new string[6] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
			foreach (MatrixCell cell in args.Cells)
			{
				if (cell.Visible)
				{
					// Address parts go to slot 2 from column 0 and to slot 3 otherwise; notes and
					// contact cells go to slot 4 from column 2 and to slot 5 otherwise. Later
					// cells overwrite earlier ones in a shared slot. An unrecognised property
					// returns before the builder is cleared, leaving the default text.
					switch (cell.DataProperty)
					{
						case "Identifier":
							columns[0] = cell.Content;
							continue;
						case "Name":
							columns[1] = cell.Content;
							continue;
						case "PostalCode":
						case "City":
						case "Address":
						case "Country":
						case "State":
							if (cell.ColumnIndex == 0)
							{
								columns[2] = cell.Content;
							}
							else
							{
								columns[3] = cell.Content;
							}
							continue;
						case "ActiceStatusText":
							columns[3] = cell.Content;
							continue;
						case "Notes":
						case "ContactName":
						case "ContactPhone":
							if (cell.ColumnIndex == 2)
							{
								columns[4] = cell.Content;
							}
							else
							{
								columns[5] = cell.Content;
							}
							continue;
						case "CanSellStatusText":
							columns[5] = cell.Content;
							continue;
						default:
							return;
						}
				}
			}
			args.TextBuilder.Clear();
			// Inserting at position 0 from the last slot backwards builds the row left to right. A
			// delimiter goes before every slot but the first, so empty slots still produce empty
			// fields: always six fields separated by five delimiters.
			for (int index = 5; index >= 0; index--)
			{
				if (!string.IsNullOrEmpty(columns[index]))
				{
					args.TextBuilder.Insert(0, columns[index]);
				}
				if (index != 0)
				{
					args.TextBuilder.InsertDelimited(0);
				}
			}
			args.TextBuilder.AppendLine();
		}
	}
}
