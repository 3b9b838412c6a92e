/*
 * Code-behind for a report that lists location rows with their on-hand quantities and opens the
 * location window or the item card on drill-down. The constructor replaces the three location
 * column headers with localized text wherever a translation exists. IsCellDrilldownEnable decides
 * which cells are clickable, and OnReportDrilldown repeats the same column and emptiness test
 * before opening a location, so the two switch blocks must stay in step. A group-header click
 * opens the card for the header's item.
 */
using System.Windows;
using VALNEVIK.Huxley.UI.API.Base; using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory; using VALNEVIK.Huxley.RF.Reports.Views.Base; using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents; using VALNEVIK.Huxley.RF.Resources.Utilities; using VALNEVIK.Huxley.Utilities; using VALNEVIK.Huxley.API.Entities; using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    /// <summary>
    /// Interaction logic for ItemsLocationSummaryView.xaml
    /// </summary>
    public partial class ItemsLocationSummaryView : ReportView
    {
        public ItemsLocationSummaryView()
        {
            // The column fields exist only after InitializeComponent, so header localization must
            // come after it.
            this.InitializeComponent();
            this.InitializeReportColumnHeaders();
        }

        private void InitializeReportColumnHeaders()
        {
            string locIdValue = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_LocationId_Text");
            // An empty or null lookup keeps the header defined in XAML instead of blanking it.
            if (!string.IsNullOrEmpty(locIdValue))
            {
                LocationIdColumn.Header = locIdValue;
            }
            string locNameValue = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_LocationName_Text");
            if (!string.IsNullOrEmpty(locNameValue))
            {
                LocationNameColumn.Header = locNameValue;
            }
            string onHandValue = RFLocalisationUtil.GetRFLocalisedText("Report_Inventory_OnHand_Text");
            if (!string.IsNullOrEmpty(onHandValue))
            {
                LocationOnHandColumn.Header = onHandValue;
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFItemsLocationSummaryDataModel;
            if (model == null)
                return false;
            switch (columnName)
            {
                case "LocationIdentifier":
                case "LocationName":
                case "LocationOnHand":
                    // Because && binds tighter than ||, each line pairs one column with its own
                    // emptiness test. LocationOnHand is tested through ToString, so it blocks
                    // drill-down only when its string form is empty.
                    if (columnName == "LocationIdentifier" && string.IsNullOrEmpty(model.LocationIdentifier) ||
                        columnName == "LocationName" && string.IsNullOrEmpty(model.LocationName) ||
                        columnName == "LocationOnHand" && string.IsNullOrEmpty(model.LocationOnHand.ToString())
                        )
                    {
                        return false;
                    }
                    return true;
            }
            // Every column other than these three is never drillable.
            return false;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                string cellPropertyName = string.Empty;
                RFItemsLocationSummaryDataModel dataModel = null;
                if (!this.GetDrilldownCellDetails(drillDownArgs, out cellPropertyName, out dataModel))
                    return;
                // All three columns open the same location window keyed by LocationId. An empty
                // cell breaks out of the switch without opening anything.
                switch (cellPropertyName)
                {
                    case "LocationIdentifier":
                    case "LocationName":
                    case "LocationOnHand":
                        if (cellPropertyName == "LocationIdentifier" && string.IsNullOrEmpty(dataModel.LocationIdentifier) ||
                            cellPropertyName == "LocationName" && string.IsNullOrEmpty(dataModel.LocationName) ||
                            cellPropertyName == "LocationOnHand" && string.IsNullOrEmpty(dataModel.LocationOnHand.ToString())
                            )
                        {
                            break;
                        }
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.Location, typeof(ILocation), dataModel.LocationId, EditMode.Edit);
                        break;
                }

            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFItemsLocationSummaryDataModel header = null;
                // Header clicks ignore the column and open the item card for the header's ItemId.
                if (!this.GetDrilldownGroupHeader(drillDownArgs, out header))
                    return;
                RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemCard, typeof(IItem), header.ItemId, EditMode.Edit);
            }
        }

    }
}
