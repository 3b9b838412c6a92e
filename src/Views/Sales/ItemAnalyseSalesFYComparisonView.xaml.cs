/*
 * Code-behind for a report view that sets each item's sales, units, cost of sales, gross profit
 * and margin for the current year beside the same figures for a selected financial year, along
 * with their differences. The constructor attaches a handler to the Calc event of each group
 * footer. Each handler reads the footer's group name as an integer Id, finds the data model with
 * that Id in DataViewModel.ItemAnalyseSalesDataModels and writes one of its values into the
 * event's CalculationOutput. Clicking a data cell or an enabled group footer opens the item
 * maintenance window in edit mode, and IsCellDrilldownEnable applies the same column rules to
 * decide which cells can be clicked. SetBaseReportFields fills the date range and the column
 * headers from the view model.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using StringBuilder = System.Text.StringBuilder;
using System.Data;
using VALNEVIK.Huxley.RF.API.Core.Converters;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.API.Core.Helpers.UIWindowService;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    public partial class ItemAnalyseSalesFYComparisonView
    {

        /// <summary>
        /// Hides the base DataViewModel with an `as` cast, so it is null when the base view model
        /// is of another type. SetBaseReportFields checks for that null, but the footer handlers
        /// use the property without checking.
        /// </summary>
        protected ItemAnalyseSalesFYComparisonDataViewModel DataViewModel => base.DataViewModel as ItemAnalyseSalesFYComparisonDataViewModel;

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because it creates the named footer items that the
        /// following lines subscribe to.
        /// </summary>
        public ItemAnalyseSalesFYComparisonView()
        {
            InitializeComponent();

            // Footers come in groups: sales, units, cost of sales and gross profit each have four
            // (current year, selected year, amount difference, percent difference). Margin has
            // three, with no percent-difference footer. Each footer gets its own handler, so a new
            // footer in the XAML needs its own line here.
            ThisYearTotalSales.Calc += ThisYearTotalSales_Calc;
            SelectedYearTotalSales.Calc += SelectedYearTotalSales_Calc;
            AmountDifferent.Calc += AmountDifferent_Calc;
            PercentDifferent.Calc += PercentDifferent_Calc;

            ThisYearTotalUnits.Calc += ThisYearTotalUnits_Calc;
            SelectedYearTotalUnits.Calc += SelectedYearTotalUnits_Calc;
            TotalUnitsDifferent.Calc += TotalUnitsDifferent_Calc;
            TotalUnitsPercentDifferent.Calc += TotalUnitsPercentDifferent_Calc;

            ThisYearCostOfSales.Calc += ThisYearCostOfSales_Calc;
            SelectedYearCostOfSales.Calc += SelectedYearCostOfSales_Calc;
            CostOfSalesDifferent.Calc += CostOfSalesDifferent_Calc;
            CostOfSalesPercentDifferent.Calc += CostOfSalesPercentDifferent_Calc;

            ThisYearGrossProfit.Calc += ThisYearGrossProfit_Calc;
            SelectedYearGrossProfit.Calc += SelectedYearGrossProfit_Calc;
            GrossProfitDifferent.Calc += GrossProfitDifferent_Calc;
            GrossProfitPercentDifferent.Calc += GrossProfitPercentDifferent_Calc;

            ThisYearPercentMargin.Calc += ThisYearPercentMargin_Calc;
            SelectedYearPercentMargin.Calc += SelectedYearPercentMargin_Calc;
            PercentMarginDifferent.Calc += PercentMarginDifferent_Calc;
        }

        #endregion

        #region Drill down

        // Show item maintenance when user clicks the hyperlink
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Both the DrilldownType value and the runtime type of the args must match before the
            // args are treated as a record drilldown.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFItemAnalyseSalesFYComparisonDataModel dataModel;
                var columnName = string.Empty;
                // The helper supplies the clicked column's binding path and its row model through
                // out parameters. When it returns false, nothing opens.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                    return;

                // Every column check below reads a field of ItemSummary, so a row without a
                // summary cannot open the window.
                if (dataModel.ItemSummary == null)
                    return;

                // The window is opened with the row model's own Id and typeof(IItem). The view
                // type is fixed, and no extra parameters are passed.
                var recordId = dataModel.Id;
                var viewType = UIViewType.ItemCreateMaintenanceView;
                object[] parameter = null;
                // For the listed ItemSummary text columns, an empty or null value stops the
                // drilldown, and "BlankValue" always stops it. Any column not listed falls through
                // and opens the window. For example, clicking the Name cell of a row whose name is
                // "" returns, while clicking a sales figure opens the item. These cases must stay
                // in step with IsCellDrilldownEnable.
                switch (columnName)
                {
                    case "ItemSummary.ItemNumber":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.ItemNumber))
                            return;
                        break;
                    case "ItemSummary.Name":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.Name))
                            return;
                        break;
                    case "ItemSummary.Description":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.Description))
                            return;
                        break;
                    case "ItemSummary.CustomList1":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.CustomList1))
                            return;
                        break;
                    case "ItemSummary.CustomList2":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.CustomList2))
                            return;
                        break;
                    case "ItemSummary.CustomList3":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.CustomList3))
                            return;
                        break;
                    case "ItemSummary.CustomField1":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.CustomField1))
                            return;
                        break;
                    case "ItemSummary.CustomField2":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.CustomField2))
                            return;
                        break;
                    case "ItemSummary.CustomField3":
                        if (string.IsNullOrEmpty(dataModel.ItemSummary.CustomField3))
                            return;
                        break;
                    case "BlankValue":
                        return;
                }
                // Reached only by a listed column with a non-empty value, or by any unlisted
                // column.
                RFDataViewModelFactory.ShowUIWindow(viewType, typeof(IItem), recordId, EditMode.Edit, parameter);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupFooter && drillDownArgs is ReportGroupFooterDrilldownEventArgs)
            {
                // The footer drilldown is ignored when the sender is not a FooterItem or when that
                // footer has drilldown turned off.
                var footer = ((ReportGroupFooterDrilldownEventArgs)drillDownArgs).Sender as FooterItem;
                if (footer == null || !footer.IsDrillDownEnabled)
                    return;

                // The group name must be an integer string; int.Parse throws otherwise. For
                // example, a group named "42" opens record 42. This is the same key the Calc
                // handlers use to find the group's data model.
                var recordId = int.Parse(((ReportGroupFooterDrilldownEventArgs)drillDownArgs).Group.Name.ToString());

                //Open the ItemMaintenance view
                RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemCreateMaintenanceView, typeof(IItem), recordId, EditMode.Edit, null);
            }
        }

        // Determine if a cell drilldown is enabled
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // A null model, a model of another type, or a model without ItemSummary makes the cell
            // not clickable.
            var itemAnalyseSalesDataModel = dataModel as RFItemAnalyseSalesFYComparisonDataModel;
            if (itemAnalyseSalesDataModel == null || itemAnalyseSalesDataModel.ItemSummary == null)
                return false;

            // The rules match OnReportDrilldown: an empty value in a listed ItemSummary column, or
            // the "BlankValue" column, turns drilldown off. Any other column is enabled at once by
            // the default branch. If the two switches drift apart, a cell can look clickable but
            // do nothing when clicked.
            switch (columnName)
            {
                case "ItemSummary.ItemNumber":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.ItemNumber))
                        return false;
                    break;
                case "ItemSummary.Name":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.Name))
                        return false;
                    break;
                case "ItemSummary.Description":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.Description))
                        return false;
                    break;
                case "ItemSummary.CustomList1":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList1))
                        return false;
                    break;
                case "ItemSummary.CustomList2":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList2))
                        return false;
                    break;
                case "ItemSummary.CustomList3":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomList3))
                        return false;
                    break;
                case "ItemSummary.CustomField1":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField1))
                        return false;
                    break;
                case "ItemSummary.CustomField2":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField2))
                        return false;
                    break;
                case "ItemSummary.CustomField3":
                    if (string.IsNullOrEmpty(itemAnalyseSalesDataModel.ItemSummary.CustomField3))
                        return false;
                    break;
                case "BlankValue":
                    return false;
                default:
                    return true;
            }

            // Reached only through a break, meaning a listed ItemSummary column whose value is not
            // empty.
            return true;
        }
        #endregion

        /// <summary>
        /// Every Calc handler below follows this pattern. It leaves CalculationOutput untouched
        /// when there is no group or when the source is not a FooterItem. It then parses the group
        /// name as the item Id, which must be an integer string and must match a model in
        /// ItemAnalyseSalesDataModels, because the FirstOrDefault result is used directly.
        /// </summary>
        private void ThisYearTotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // The "c" format applies the current culture's currency format, so under en-US 1234.5
            // is shown as "$1,234.50".
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().TotalSales.ToString("c");
        }
        private void SelectedYearTotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // Same lookup as the current-year handler, but it shows the selected financial year's
            // total sales.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().SelectedYearTotalSales.ToString("c");
        }
        private void PercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // The same model is looked up twice, once for each value. The current-year value is
            // passed first and the selected-year value second, and whatever
            // CalcPercentageDifference returns is written out as is.
            var ThisYearTotalSales = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().TotalSales;
            var SelectedYearTotalSales = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().SelectedYearTotalSales;
            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(ThisYearTotalSales, SelectedYearTotalSales);
        }
        private void AmountDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // The difference is not calculated here; the model's AmountDifferent value is shown in
            // currency format.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().AmountDifferent.ToString("c");
        }

        private void ThisYearTotalUnits_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // Unit counts are written without a format string, so they show exactly as the model's
            // TotalUnits value is rendered.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().TotalUnits;
        }
        private void SelectedYearTotalUnits_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // Selected-year units are also written unformatted, matching the current-year units
            // footer.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().SelectedYearTotalUnits;
        }
        private void TotalUnitsPercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // Same argument order as the sales percentage: current-year units first, selected-year
            // units second.
            var ThisYearTotalUnits = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().TotalUnits;
            var SelectedYearTotalUnits = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().SelectedYearTotalUnits;
            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(ThisYearTotalUnits, SelectedYearTotalUnits);
        }
        private void TotalUnitsDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // The units difference comes already calculated from the model and is written without
            // currency formatting.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().TotalUnitsDifferent;
        }

        private void ThisYearCostOfSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // Cost of sales footers use currency format, like the sales footers.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().CostOfSales.ToString("c");
        }
        private void SelectedYearCostOfSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().SelectedYearCostOfSales.ToString("c");
        }
        private void CostOfSalesPercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // The percentage is calculated here from the two cost-of-sales values rather than read
            // from the model, with the current year passed first.
            var ThisYearCostOfSales = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().CostOfSales;
            var SelectedYearCostOfSales = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().SelectedYearCostOfSales;
            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(ThisYearCostOfSales, SelectedYearCostOfSales);
        }
        private void CostOfSalesDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // Uses the model's own CostOfSalesDifferent, formatted as currency.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().CostOfSalesDifferent.ToString("c");
        }

        private void ThisYearGrossProfit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // The gross profit footers follow the same current, selected, percent and amount
            // pattern as sales.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().GrossProfit.ToString("c");
        }
        private void SelectedYearGrossProfit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().SelectedYearGrossProfit.ToString("c");
        }
        private void GrossProfitPercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // Current-year gross profit is passed first and selected-year gross profit second, as
            // in the other percentage footers.
            var ThisYearGrossProfit = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().GrossProfit;
            var SelectedYearGrossProfit = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().SelectedYearGrossProfit;
            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(ThisYearGrossProfit, SelectedYearGrossProfit);
        }
        private void GrossProfitDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // The amount difference comes from the model's GrossProfitDifferent and is formatted
            // as currency.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().GrossProfitDifferent.ToString("c");
        }

        private void ThisYearPercentMargin_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // The margin footers take the model's View-prefixed margin properties as they are, and
            // no format is applied here.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().ViewPercentMargin;
        }
        private void SelectedYearPercentMargin_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // Shows the selected year's margin from ViewSelectedYearPercentMargin, again without
            // formatting here.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().ViewSelectedYearPercentMargin;
        }
        private void PercentMarginDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null) return;
            if (!(e.Source is FooterItem)) return;

            int Id = int.Parse(e.Group.Name.ToString());
            // There is no percent-of-percent footer for margin. Only this difference value from
            // the model is shown.
            e.CalculationOutput = DataViewModel.ItemAnalyseSalesDataModels.Where(a => a.Id == Id).FirstOrDefault().ViewPercentMarginDifferent;
        }

        /// <summary>
        /// Returns quietly when the view model is missing or of another type, leaving the headers
        /// as the XAML defines them.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
                return;

            // The report's date range always shows the current year's start and end dates, not the
            // selected year's.
            SetReportDateRangeField(DataViewModel.ThisYearStartDate, DataViewModel.ThisYearEndDate);

            // Only the selected-year sales column gets a dynamic header: "FY " followed by the
            // SelectedFinancialYear value.
            colSelectedYearSales.Header = "FY " + DataViewModel.SelectedFinancialYear.ToString();
            // Custom list and custom field titles use zero-based indexes, so index 0 labels column
            // 1 and index 2 labels column 3.
            colCustomList1.Header = DataViewModel.GetCustomListTitle(0);
            colCustomList2.Header = DataViewModel.GetCustomListTitle(1);
            colCustomList3.Header = DataViewModel.GetCustomListTitle(2);
            colCustomField1.Header = DataViewModel.GetCustomFieldTitle(0);
            colCustomField2.Header = DataViewModel.GetCustomFieldTitle(1);
            colCustomField3.Header = DataViewModel.GetCustomFieldTitle(2);
        }
    }
}
