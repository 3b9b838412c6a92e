/*
 * Backs a WPF sales report that lists activity sale summaries, grouped by activity. It hides rows
 * whose data model is not marked visible, on screen and when printed. Group footers get a label
 * and quantity and amount totals, summed recursively through nested groups. Cells and activity
 * group headers can open customer cards or activity detail windows. The report's date range field
 * is set from the view model when both dates are present.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.API.Entities;
using System;
using VALNEVIK.Huxley.API.Entities.Sales;
using VALNEVIK.Huxley.UI.API.Enums;


namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for ActivitySaleSummaryListView.xaml
    /// </summary>
    
    public partial class ActivitySaleSummaryListView : ReportView
    {
        #region Constructors

        public ActivitySaleSummaryListView()
        {
            // The footer and grid elements named below exist only once InitializeComponent has
            // run, so the handlers must be attached after it.
            this.InitializeComponent();
            this.TotalText.Calc += TotalText_Calc;
            this.QtyTotal.Calc += QtyTotal_Calc;
            this.AmtTotal.Calc += AmtTotal_Calc;
            this.ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
        }

        /// <summary>
        /// Runs as the grid loads each row and sets its visibility from the model's IsVisible flag.
        /// A row whose item is not a sale summary model keeps whatever visibility it already had.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var row = e.Row.Item as RFActivitySaleSummaryDataModel;
            if (row == null)
            {
                return;
            }

            e.Row.Visibility = row.IsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Applies the same IsVisible rule to each printed item, so the printout hides the same
        /// rows as the grid.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            var row = pe.ReportDataItem as RFActivitySaleSummaryDataModel;
            if (row == null)
            {
                return;
            }

            pe.Container.Visibility = row.IsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Labels a group footer only when the group is keyed by an activity model. For example, an
        /// activity named "Consulting" gives "Consulting Total:". Other groupings leave the output
        /// unset.
        /// </summary>
        private void TotalText_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null && e.Group.Name is RFActivityDataModel)
            {
                //Get the date model of the row on which it is being calculted with Group Name
                var dataModel = e.Group.Name as RFActivityDataModel;
                e.CalculationOutput = string.Format("{0} Total:", dataModel.Name);
            }
        }

        private void QtyTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group leaves the footer output untouched instead of showing a zero
            // total.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var total = Sum(e.Group, "Quantity");

            // Formats the summed quantity through the shared quantity converter with no converter
            // parameter.
            e.CalculationOutput = QuantityConverter.Convert(total, null);
        }

        private void AmtTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }

            var total = Sum(e.Group, "Amount");
            // The "c" format uses the current culture's currency, so 1234.5 appears as "$1,234.50"
            // under en-US.
            e.CalculationOutput = total.ToString("c");
        }

        /// <summary>
        /// Adds up one numeric field over a group, going depth-first into any subgroups. Items that
        /// are neither subgroups nor sale summary models add nothing. For example, a group holding
        /// a subgroup with quantities 2 and 3 plus a direct row with 1.5 sums to 6.5.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal total = 0;

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += Sum(item as CollectionViewGroup, fieldName);
                }
                else if (item is RFActivitySaleSummaryDataModel)
                {
                    // Field names are matched exactly and case-sensitively, and any name other
                    // than these two adds zero for every row.
                    if(fieldName == "Quantity")
                    {
                        total += (item as RFActivitySaleSummaryDataModel).Quantity;
                    }
                    else if(fieldName == "Amount")
                    {
                        total += (item as RFActivitySaleSummaryDataModel).Amount;
                    }

                }
            }
            return total;
        }

        #endregion Constructors

        #region Private Properties

        /// <summary>
        /// Yields null when the current DataViewModel is another type, so callers check it before
        /// use.
        /// </summary>
        private ActivitySaleSummaryDataViewModel SaleDataViewModel
        {
            get
            {
                return (DataViewModel as ActivitySaleSummaryDataViewModel);
            }
        }

        #endregion Private Properties

        /// <summary>
        /// Handles two kinds of drilldown: a click on a data cell, and a click on a group header
        /// when rows are grouped by activity. Any other drilldown kind does nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.DrilldownType.DataRecord
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivitySaleSummaryDataModel selectedItem = null;
                string drillDownColumn = string.Empty;

                // The helper resolves which column was clicked and which row it belongs to. If it
                // cannot, nothing opens.
                if (!GetDrilldownCellDetails<RFActivitySaleSummaryDataModel>(drillDownArgs, out drillDownColumn, out selectedItem))
                {
                    return;
                }

                // For common columns initiate appropriate drill down
                switch (drillDownColumn)
                {
                    case "Customer.CardName":
                        // Opens the customer card only when both the id and the loaded customer
                        // are present.
                        if (selectedItem.CustomerId != null && selectedItem.Customer != null)
                        {
                            RFDataViewModelFactory.ShowCardDetailUIView(selectedItem.CustomerId.Value, CardType.Customer, CardDetailType.View);
                        }
                        return;
                    case "Activity.Rate":
                    case "Activity.UnitDescription":
                    case "Activity.Description":
                        if (selectedItem.Activity == null)
                        {
                            return;
                        }
                        // Repeats the per-column emptiness rules of IsCellDrilldownEnable, so a
                        // click on a blank activity cell opens nothing.
                        if ((drillDownColumn == "Activity.Rate" && selectedItem.Activity.Rate == null)
                            || (drillDownColumn == "Activity.UnitDescription" && string.IsNullOrEmpty(selectedItem.Activity.UnitDescription))
                            || (drillDownColumn == "Activity.Description" && string.IsNullOrEmpty(selectedItem.Activity.Description)))
                        {
                            return;
                        }
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivityDetailsView, typeof(IActivity), selectedItem.ActivityId.Value, EditMode.View);
                        return;
                }
            }
            else if (drillDownArgs.DrilldownType == VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.DrilldownType.GroupHeader
                && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFActivitySaleSummaryDataModel selectedItem = null;
                var groupByInfo = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                // Header drilldown applies only when the grouping key is an activity. Other
                // groupings are ignored.
                if (groupByInfo != null && groupByInfo.GroupByItem is RFActivityDataModel)
                {
                    // The helper supplies the row for the clicked header. The activity window
                    // opens only if that row carries an activity id.
                    if (GetDrilldownGroupHeader<RFActivitySaleSummaryDataModel>(drillDownArgs, out selectedItem) && selectedItem.ActivityId != null)
                    {
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ActivityDetailsView, typeof(IActivity), selectedItem.ActivityId.Value, EditMode.View);
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a cell is shown as clickable. Rows that are not sale summary models, and
        /// any column not listed, return false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var selectedItem = dataModel as RFActivitySaleSummaryDataModel;
            if (selectedItem == null)
            {
                return false;
            }
            switch (columnName)
            {
                // Columns that supports drilldown
                case "Customer.CardName":
                    // Only the id is needed to enable the cell, while the click handler also
                    // requires the Customer object.
                    if (selectedItem.CustomerId != null)
                    {
                        return true;
                    }
                    return false;
                case "Activity.Rate":
                case "Activity.UnitDescription":
                case "Activity.Description":
                    if (selectedItem.Activity == null)
                    {
                        return false;
                    }
                    // Each clause passes unless it matches the clicked column and that column's
                    // value is empty. For example, "Activity.Rate" with a null Rate fails the
                    // first clause and returns false.
                    if ((columnName != "Activity.Rate" || selectedItem.Activity.Rate != null)
                        && (columnName != "Activity.UnitDescription" || !string.IsNullOrEmpty(selectedItem.Activity.UnitDescription))
                        && (columnName != "Activity.Description" || !string.IsNullOrEmpty(selectedItem.Activity.Description)))
                    {
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }
        
        protected override void SetBaseReportFields()
        {
            // Show Date range
            if (SaleDataViewModel != null && this.SaleDataViewModel.StartDate != null && this.SaleDataViewModel.EndDate != null)
            {
                SetReportDateRangeField(SaleDataViewModel.StartDate.Value, SaleDataViewModel.EndDate.Value);
            }
        }
    }
}
