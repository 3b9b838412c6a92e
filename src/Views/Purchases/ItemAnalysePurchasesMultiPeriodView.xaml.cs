/*
 * Builds the footer totals and drilldown behaviour for a purchases report that shows twelve period
 * columns plus a total column. The constructor hooks each footer's Calc event to a small handler.
 * Each handler passes its own footer to GroupCalculation. GroupCalculation turns that footer into
 * a zero-based period index, sums the group's rows for that period or for the total, and formats
 * the sum as currency or as units, depending on the filter's analyse mode. Clicking a data record
 * opens the item editor for that row, and the report's date range field comes from the view
 * model's start and end dates.
 */
using System.Linq;

using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.API.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
    /// <summary>
    /// Interaction logic for ItemAnalysePurchasesMultiPeriodView.xaml
    /// </summary>
    public partial class ItemAnalysePurchasesMultiPeriodView : ReportView
    {
        /// <summary>
        /// The `as` cast yields null when DataViewModel is missing or of another type.
        /// GroupCalculation and SetBaseReportFields read members through it directly.
        /// </summary>
        ItemAnalysePurchasesMultiPeriodDataViewModel PurchaseDataViewModel
        {
            get { return DataViewModel as ItemAnalysePurchasesMultiPeriodDataViewModel; }
        }

        public ItemAnalysePurchasesMultiPeriodView()
        {
            InitializeComponent();

            // Each handler passes its own footer rather than the event sender, so GroupCalculation
            // can identify the column by comparing references against these footer fields.
            P1Footer.Calc += Period1_Calc;
            P2Footer.Calc += Period2_Calc;
            P3Footer.Calc += Period3_Calc;
            P4Footer.Calc += Period4_Calc;
            P5Footer.Calc += Period5_Calc;
            P6Footer.Calc += Period6_Calc;
            P7Footer.Calc += Period7_Calc;
            P8Footer.Calc += Period8_Calc;
            P9Footer.Calc += Period9_Calc;
            P10Footer.Calc += Period10_Calc;
            P11Footer.Calc += Period11_Calc;
            P12Footer.Calc += Period12_Calc;
            // TotalFooter matches none of the period checks in GroupCalculation, so its column
            // index stays -1 and the total properties are summed instead.
            TotalFooter.Calc += Total_Calc;
        }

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
        /// Returns without setting any output when the event has no group or the source is not a
        /// FooterItem, so row-level and non-footer calculations are left alone.
        /// </summary>
        void GroupCalculation(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            // -1 stands for the total column. A period footer maps to its position minus one; for
            // example, P3Footer gives 2, which then reads PurchasesPeriods[2] or
            // UnitsBoughtPeriods[2].
            int columnNo = -1;
            if (Equals(sender, P1Footer))
            {
                columnNo = 0;
            }
            else if (Equals(sender, P2Footer))
            {
                columnNo = 1;
            }
            else if (Equals(sender, P3Footer))
            {
                columnNo = 2;
            }
            else if (Equals(sender, P4Footer))
            {
                columnNo = 3;
            }
            else if (Equals(sender, P5Footer))
            {
                columnNo = 4;
            }
            else if (Equals(sender, P6Footer))
            {
                columnNo = 5;
            }
            else if (Equals(sender, P7Footer))
            {
                columnNo = 6;
            }
            else if (Equals(sender, P8Footer))
            {
                columnNo = 7;
            }
            else if (Equals(sender, P9Footer))
            {
                columnNo = 8;
            }
            else if (Equals(sender, P10Footer))
            {
                columnNo = 9;
            }
            else if (Equals(sender, P11Footer))
            {
                columnNo = 10;
            }
            else if (Equals(sender, P12Footer))
            {
                columnNo = 11;
            }

            decimal groupSum;

            // If AnalyseMode is neither DollarsBought nor UnitsBought, CalculationOutput is left
            // unset and the footer shows whatever the caller had.
            if (PurchaseDataViewModel.FilterPropertyProvider.AnalyseMode == ItemAnalysePurchasesMode.DollarsBought)
            {
                if (columnNo > -1)
                {
                    // Rows whose PurchasesPeriods array is null are skipped, not counted as zero.
                    // For example, a group with two rows holding 10.5 and 4.5 at index 2 gives 15,
                    // which the "c" format shows in the current culture's currency, such as
                    // "$15.00". Cast throws if any group item is not this data model type.
                    groupSum = (from a in e.Group.Items.Cast<RFItemAnalysePurchasesMultiPeriodDataModel>() where a.PurchasesPeriods != null select a).Sum(a => a.PurchasesPeriods[columnNo]);
                }
                else
                {
                    // The total column sums TotalPurchases for every row and does not read the
                    // per-period arrays.
                    groupSum = (from a in e.Group.Items.Cast<RFItemAnalysePurchasesMultiPeriodDataModel>() select a).Sum(a => a.TotalPurchases);
                }
                e.CalculationOutput = groupSum.ToString("c");
            }
            else if (PurchaseDataViewModel.FilterPropertyProvider.AnalyseMode == ItemAnalysePurchasesMode.UnitsBought)
            {
                if (columnNo > -1)
                {
                    // Same as the dollar branch but over UnitsBoughtPeriods, again skipping rows
                    // where the array is null.
                    groupSum = (from a in e.Group.Items.Cast<RFItemAnalysePurchasesMultiPeriodDataModel>() where a.UnitsBoughtPeriods != null select a).Sum(a => a.UnitsBoughtPeriods[columnNo]);
                }
                else
                {
                    groupSum = (from a in e.Group.Items.Cast<RFItemAnalysePurchasesMultiPeriodDataModel>() select a).Sum(a => a.TotalUnitsBought);
                }
                // "#,##0.##" adds group separators and keeps at most two decimals without padding,
                // so 1234.5 becomes "1,234.5" in an English culture and 12 stays "12".
                e.CalculationOutput = groupSum.ToString("#,##0.##");
            }          
        }

        /// <summary>
        /// Acts only on data-record drilldowns whose arguments are the record-specific type.
        /// GetDrilldownCellDetails supplies the clicked row model and stops the drilldown when it
        /// fails. Rows without an ItemSummary are ignored, matching IsCellDrilldownEnable.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFItemAnalysePurchasesMultiPeriodDataModel itemSummaryModel;
                string columnName;

                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out itemSummaryModel))
                {
                    return;
                }

                if (itemSummaryModel.ItemSummary == null)
                {
                    return;
                }
                
                // The editor is opened with the row's own Id, not a value taken from ItemSummary,
                // in EditOrRead mode with no extra argument.
                RFDataViewModelFactory.ShowUIWindow(UIViewType.ItemEditor, typeof(IItem), itemSummaryModel.Id, EditMode.EditOrRead, null);
            }
        }

        /// <summary>
        /// The column name is not consulted, so every cell of a qualifying row is clickable. Only
        /// rows of this data model with a non-null ItemSummary qualify.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            RFItemAnalysePurchasesMultiPeriodDataModel itemSummaryModel = dataModel as RFItemAnalysePurchasesMultiPeriodDataModel;
            
            if (itemSummaryModel == null || itemSummaryModel.ItemSummary == null)
            {
                return false;
            }

            return true;
        }

        protected override void SetBaseReportFields()
        {
            // Skipped while no data view model is set, so the date range field keeps its earlier
            // value until data arrives.
            if (DataViewModel != null)
                SetReportDateRangeField(PurchaseDataViewModel.StartDate, this.PurchaseDataViewModel.EndDate);
        }
    }
}
