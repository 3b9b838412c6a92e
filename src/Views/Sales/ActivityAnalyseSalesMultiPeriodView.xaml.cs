/*
 * Code-behind for a report view that shows sales per activity across twelve periods plus a total.
 * Each period footer and the total footer raise a Calc event, and every handler passes its own
 * footer to GroupCalculation. GroupCalculation maps that footer to a period index and sums the
 * group's rows by the selected analyse mode. The view also opens an activity popup when a
 * drillable data row is drilled into, and puts the view model's date range on the report.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for ActivityAnalyseSalesMultiPeriodView.xaml
    /// </summary>
    public partial class ActivityAnalyseSalesMultiPeriodView
    {
        /// <summary>
        /// Typed access to the shared DataViewModel; the `as` cast yields null when the data view
        /// model is of any other type.
        /// </summary>
        private ActivityAnalyseSalesMultiPeriodDataViewModel SaleDataViewModel
        {
            get { return DataViewModel as ActivityAnalyseSalesMultiPeriodDataViewModel; }
        }

        public ActivityAnalyseSalesMultiPeriodView()
        {
            // The footer controls are created by InitializeComponent, so the Calc subscriptions
            // below must come after it.
            InitializeComponent();

            this.P1Footer.Calc += Period1_Calc;
            this.P2Footer.Calc += Period2_Calc;
            this.P3Footer.Calc += Period3_Calc;
            this.P4Footer.Calc += Period4_Calc;
            this.P5Footer.Calc += Period5_Calc;
            this.P6Footer.Calc += Period6_Calc;
            this.P7Footer.Calc += Period7_Calc;
            this.P8Footer.Calc += Period8_Calc;
            this.P9Footer.Calc += Period9_Calc;
            this.P10Footer.Calc += Period10_Calc;
            this.P11Footer.Calc += Period11_Calc;
            this.P12Footer.Calc += Period12_Calc;
            // TotalFooter goes through the same GroupCalculation path as the periods; it is told
            // apart only because it matches no period footer.
            this.TotalFooter.Calc += Total_Calc;
        }

        /// <summary>
        /// Each period handler passes its own footer rather than the event sender, and
        /// GroupCalculation uses that object's identity to pick the period index.
        /// </summary>
        private void Period1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P1Footer, e);
        }

        private void Period2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P2Footer, e);
        }

        private void Period3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P3Footer, e);
        }

        private void Period4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P4Footer, e);
        }

        private void Period5_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P5Footer, e);
        }

        private void Period6_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P6Footer, e);
        }

        private void Period7_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P7Footer, e);
        }

        private void Period8_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P8Footer, e);
        }

        private void Period9_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P9Footer, e);
        }

        private void Period10_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P10Footer, e);
        }

        private void Period11_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P11Footer, e);
        }

        private void Period12_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(P12Footer, e);
        }

        private void Total_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            GroupCalculation(TotalFooter, e);
        }

        /// <summary>
        /// Sums one footer cell for one group and writes the text to e.CalculationOutput. The
        /// output is left unset when there is no group, when the source is not a FooterItem, or
        /// when the analyse mode is none of the three handled here.
        /// </summary>
        private void GroupCalculation(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            // -1 means the total footer: any sender that matches no period footer falls through to
            // the Total* properties.
            int index = -1;

            // Footer Pn maps to zero-based index n-1. For example, P3Footer gives index 2, which
            // reads SalesPeriods[2], CostOfSalesPeriods[2] or SoldUnitsPeriods[2] on each row.
            if (sender == P1Footer)
                index = 0;
            else if (sender == P2Footer)
                index = 1;
            else if (sender == P3Footer)
                index = 2;
            else if (sender == P4Footer)
                index = 3;
            else if (sender == P5Footer)
                index = 4;
            else if (sender == P6Footer)
                index = 5;
            else if (sender == P7Footer)
                index = 6;
            else if (sender == P8Footer)
                index = 7;
            else if (sender == P9Footer)
                index = 8;
            else if (sender == P10Footer)
                index = 9;
            else if (sender == P11Footer)
                index = 10;
            else if (sender == P12Footer)
                index = 11;
            
            // Each group item is cast to RFActivityAnalyseSalesMultiPeriodDataModel, so a row of
            // any other type makes Cast throw. Each row's period collection needs an entry at the
            // chosen index.
            decimal total = 0;
            if (SaleDataViewModel.CustomFilterPropertyProvider.AnalyseMode == AnalyseMode.DollarsSold)
            {
                if (index >-1)
                    total = e.Group.Items.Cast<RFActivityAnalyseSalesMultiPeriodDataModel>().Sum(a => a.SalesPeriods[index]);
                else
                    total = e.Group.Items.Cast<RFActivityAnalyseSalesMultiPeriodDataModel>().Sum(a => a.TotalSales);

                // "c" formats the sum as currency in the current culture.
                e.CalculationOutput = total.ToString("c");
            }
            else if (SaleDataViewModel.CustomFilterPropertyProvider.AnalyseMode == AnalyseMode.CostOfSales)
            {
                if (index > -1)
                    total = e.Group.Items.Cast<RFActivityAnalyseSalesMultiPeriodDataModel>().Sum(a => a.CostOfSalesPeriods[index]);
                else
                    total = e.Group.Items.Cast<RFActivityAnalyseSalesMultiPeriodDataModel>().Sum(a => a.TotalCostOfSales);

                e.CalculationOutput = total.ToString("c");

            }
            else if (SaleDataViewModel.CustomFilterPropertyProvider.AnalyseMode == AnalyseMode.UnitsSold)
            {
                if (index > -1)
                    total = e.Group.Items.Cast<RFActivityAnalyseSalesMultiPeriodDataModel>().Sum(a => a.SoldUnitsPeriods[index]);
                else
                    total = e.Group.Items.Cast<RFActivityAnalyseSalesMultiPeriodDataModel>().Sum(a => a.TotalSoldUnits);

                // Units are shown as a plain number with at most two decimals. For example, 1234.5
                // becomes "1234.5" and 0 becomes "0".
                e.CalculationOutput = total.ToString("####0.##");
            }
        }

        /// <summary>
        /// Only data-record drilldowns are handled; any other drilldown type, or args that are not
        /// ReportDataRecordDrilldownEventArgs, do nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                var reportDrilldownEventArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
                if (reportDrilldownEventArgs != null)
                {
                    string fileName;

                    RFActivityAnalyseSalesMultiPeriodDataModel activityDataModel;
                    // GetDrilldownCellDetails supplies the clicked row's model; when it returns
                    // false the drilldown stops.
                    if (!GetDrilldownCellDetails(drillDownArgs, out fileName, out activityDataModel))
                    {
                        return;
                    }
                    // Rows without an ActivitySummary open nothing, which matches
                    // IsCellDrilldownEnable marking them non-drillable.
                    if (activityDataModel.ActivitySummary == null)
                        return;

                    // Opens the activity by the row's Id as a popup in view mode.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Popup, typeof (IActivity), activityDataModel.Id, EditMode.View, null);
                }
            }
        }

        /// <summary>
        /// A cell is drillable only when its row is the multi-period model and has an
        /// ActivitySummary. The column name is not considered, so every cell in a qualifying row is
        /// drillable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var iDataModel = dataModel as RFActivityAnalyseSalesMultiPeriodDataModel;
            if (iDataModel == null || iDataModel.ActivitySummary == null)
            {
                return false;
            }
            return true;
        }

        protected override void SetBaseReportFields()
        {
            // The date range is set only when the data view model is the multi-period type;
            // otherwise the base report fields are left as they are.
            if (SaleDataViewModel != null)
            {
                SetReportDateRangeField(SaleDataViewModel.StartDate, SaleDataViewModel.EndDate);
            }
        }
    }
}
