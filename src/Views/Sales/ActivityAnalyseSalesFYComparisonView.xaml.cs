/*
 * Drives a report that compares each activity's sales, units, gross profit and margin between one
 * date range and a selected financial year. The constructor subscribes a Calc handler to fifteen
 * group-footer items. Each handler turns the footer's group name into an integer id, finds the row
 * with that Id in the view model's ActivityAnalyseSalesDataModels, and writes one formatted value
 * into the footer. Drilldown on a data cell opens the row's activity, and drilldown on an enabled
 * group footer opens the activity named by the group. SetBaseReportFields fills the date range and
 * renames the selected-year sales column from the same view model.
 */
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using System.Linq;
using VALNEVIK.Huxley.API.Entities.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for ActivityAnalyseSalesFYComparisonView.xaml
    /// </summary>
    public partial class ActivityAnalyseSalesFYComparisonView : ReportView
    {
        #region Property
        /// <summary>
        /// Shadows the base property with a typed view. The "as" cast yields null when the base
        /// model is another type, which is why SetBaseReportFields checks for null before use.
        /// </summary>
        protected new ActivityAnalyseSalesFYComparisonDataViewModel DataViewModel
        {
            get { return base.DataViewModel as ActivityAnalyseSalesFYComparisonDataViewModel; }
        }
        #endregion

        /// <summary>
        /// The footer items are named XAML elements, so their Calc events can only be subscribed
        /// once InitializeComponent has created them.
        /// </summary>
        public ActivityAnalyseSalesFYComparisonView()
        {
            InitializeComponent();

            // Sales footers: the two yearly totals and the amount difference are currency text,
            // and the percent difference is computed from the two totals.
            ThisYearTotalSales.Calc += ThisYearTotalSales_Calc;
            SelectedYearTotalSales.Calc += SelectedYearTotalSales_Calc;
            AmountDifferent.Calc += AmountDifferent_Calc;
            PercentDifferent.Calc += PercentDifferent_Calc;

            // Unit footers follow the same pattern as sales but use a plain number format instead
            // of currency.
            ThisYearTotalUnits.Calc += ThisYearTotalUnits_Calc;
            SelectedYearTotalUnits.Calc += SelectedYearTotalUnits_Calc;
            TotalUnitsDifferent.Calc += TotalUnitsDifferent_Calc;
            TotalUnitsPercentDifferent.Calc += TotalUnitsPercentDifferent_Calc;

            ThisYearGrossProfit.Calc += ThisYearGrossProfit_Calc;
            SelectedYearGrossProfit.Calc += SelectedYearGrossProfit_Calc;
            GrossProfitDifferent.Calc += GrossProfitDifferent_Calc;
            GrossProfitPercentDifferent.Calc += GrossProfitPercentDifferent_Calc;

            // The margin group has only three footers, with no separate percent-difference item.
            ThisYearPercentMargin.Calc += ThisYearPercentMargin_Calc;
            SelectedYearPercentMargin.Calc += SelectedYearPercentMargin_Calc;
            PercentMarginDifferent.Calc += PercentMarginDifferent_Calc;
        }

        #region OnReportDrilldown (EventLeve)
        /// <summary>
        /// Handles two drilldown kinds: a data-record cell opens the activity for that row, and a
        /// group footer opens the activity whose id is the group name. Any other drilldown type
        /// falls through and does nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivityAnalyseSalesFYComparisonDataModel activitySalesDataModel = null;
                string columnId = string.Empty;
                // Resolves which column was clicked and the row model under it. A false result
                // means the click could not be mapped to a row of this model type.
                bool result = GetDrilldownCellDetails<RFActivityAnalyseSalesFYComparisonDataModel>(drillDownArgs, out columnId, out activitySalesDataModel);

                if (!result)
                    return;

                // A row without an activity summary has nothing to open.
                if (activitySalesDataModel.ActivitySummary == null)
                    return;

                object identifier = activitySalesDataModel.Id;
                UIViewType viewType = UIViewType.Activity;
                object[] parameterList = null;
               
                // Applies the same rules as IsCellDrilldownEnable, so a click does nothing exactly
                // where the cell is not offered as clickable. Because && binds tighter than ||,
                // the inner test reads (description column and empty description) or blank column.
                if (columnId == "ActivitySummary.Description" || columnId == "BlankValue")
                {
                    if (columnId == "ActivitySummary.Description" && string.IsNullOrEmpty(activitySalesDataModel.ActivitySummary.Description) || columnId == "BlankValue")
                        return;
                }
                // Opens the activity window in edit mode keyed by the row's Id, with no extra
                // parameters.
                RFDataViewModelFactory.ShowUIWindow(viewType, typeof(IActivity), identifier, EditMode.Edit, parameterList);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupFooter && drillDownArgs is ReportGroupFooterDrilldownEventArgs)
            {
                // Only footers built as FooterItem with drilldown switched on react. Other senders
                // are ignored.
                FooterItem footerArg = ((ReportGroupFooterDrilldownEventArgs)drillDownArgs).Sender as FooterItem;
                if (footerArg == null || footerArg.IsDrillDownEnabled == false)
                    return;

                // The group name holds the activity id as text. For example, a group named "42"
                // opens activity 42.
                int groupKey = int.Parse(((ReportGroupFooterDrilldownEventArgs)drillDownArgs).Group.Name.ToString());
                RFDataViewModelFactory.ShowUIWindow(UIViewType.Activity, typeof(IActivity), groupKey, EditMode.Edit, null);
            }
        }

        /// <summary>
        /// Tells the report which cells can be drilled into. Rows of another type or without a
        /// summary are never clickable. The blank column never is, the description column is
        /// clickable only when its text is non-empty, and every other column is always clickable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFActivityAnalyseSalesFYComparisonDataModel data = dataModel as RFActivityAnalyseSalesFYComparisonDataModel;
            if (data == null || data.ActivitySummary == null)
                return false;

            if (columnName == "ActivitySummary.Description" || columnName == "BlankValue")
            {
                if (columnName == "ActivitySummary.Description" && string.IsNullOrEmpty(data.ActivitySummary.Description) || columnName == "BlankValue")
                    return false;  
                else
                    return true;     
            }
            else
                return true;  
        }
        #endregion
        #region Grouping Event
        /// <summary>
        /// Every footer handler below has the same shape. It skips calls with no group or from a
        /// non-FooterItem source, parses the group name as the row Id, and reads one property of
        /// the first row with that Id.
        /// </summary>
        private void ThisYearTotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // The "c" format uses the current culture's currency symbol and decimals.
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().TotalSales.ToString("c");
        }

        private void SelectedYearTotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().SelectedYearTotalSales.ToString("c");
        }

        private void PercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // Both figures come from the same row. The current-year value is passed first and the
            // selected-year value second, and the result is assigned directly as the footer
            // output.
            decimal thisYearTotalSales = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().TotalSales;
            decimal selectedYearTotalSales = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().SelectedYearTotalSales;

            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(thisYearTotalSales, selectedYearTotalSales);
        }

        private void AmountDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // Reads the difference already stored on the row rather than subtracting the two
            // totals here.
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().AmountDifferent.ToString("c");
        }

        private void ThisYearTotalUnits_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // "####0.##" keeps at least one integer digit and at most two decimals, with no group
            // separators. For example, 10 shows as "10" and 3.5 shows as "3.5".
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().TotalUnits.ToString("####0.##");
        }

        private void SelectedYearTotalUnits_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().SelectedYearTotalUnits.ToString("####0.##");
        }

        private void TotalUnitsPercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // Uses the same percentage routine as sales, applied to the two unit totals in the
            // same order.
            decimal thisYearTotalUnits = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().TotalUnits;
            decimal selectedYearTotalUnits = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().SelectedYearTotalUnits;
            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(thisYearTotalUnits, selectedYearTotalUnits);
        }

        private void TotalUnitsDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // The stored unit difference is shown in the same number format as the unit totals.
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().TotalUnitsDifferent.ToString("####0.##");
        }

        private void ThisYearGrossProfit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // Gross profit values are shown as currency, like sales.
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().GrossProfit.ToString("c");
        }

        private void SelectedYearGrossProfit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().SelectedYearGrossProfit.ToString("c");
        }

        private void GrossProfitPercentDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // The current-year gross profit is passed first and the selected-year gross profit
            // second, matching the sales and units calls.
            decimal thisYearGrossProfit = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().GrossProfit;
            decimal selectedYearGrossProfit = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().SelectedYearGrossProfit;
            e.CalculationOutput = CalculationUtility.CalcPercentageDifference(thisYearGrossProfit, selectedYearGrossProfit);
        }

        private void GrossProfitDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().GrossProfitDifferent.ToString("c");
        }

        private void ThisYearPercentMargin_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // Margin values are assigned as read from the row, with no format string here, unlike
            // the currency and unit footers.
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().ViewPercentMargin;
        }

        private void SelectedYearPercentMargin_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().ViewSelectedYearPercentMargin;
        }

        private void PercentMarginDifferent_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            int tempId = int.Parse(e.Group.Name.ToString());
            // The margin difference also comes from a row property and is not computed in this
            // handler.
            e.CalculationOutput = DataViewModel.ActivityAnalyseSalesDataModels.Where(a => a.Id == tempId).FirstOrDefault().ViewPercentMarginDifferent;
        }
        #endregion

        #region SetReportFields
        /// <summary>
        /// Nothing is set until a view model of the expected type is attached. The date range field
        /// uses the current-year start and end dates.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
                return;

            SetReportDateRangeField(DataViewModel.ThisYearStartDate, DataViewModel.ThisYearEndDate);
            // The header is "FY " followed by the selected year value. For example, a value of 24
            // gives the header "FY 24".
            this.colSelectedYearSales.Header = "FY " + DataViewModel.SelectedFinancialYear;
        }
        #endregion
    }
}
