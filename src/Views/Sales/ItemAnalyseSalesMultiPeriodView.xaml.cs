using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System;
using System.Linq;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// Interaction logic for ItemAnalyseSalesMultiPeriodView.xaml
    /// </summary>
    public partial class ItemAnalyseSalesMultiPeriodView : ReportView
    {
        /// <summary>
        /// ItemAnalyseSalesMultiPeriodDataViewModel for this report
        /// </summary>
        private ItemAnalyseSalesMultiPeriodDataViewModel RFItemAnalyseSalesMultiPeriodDataViewModel
        {
            get
            {
                return this.DataViewModel as ItemAnalyseSalesMultiPeriodDataViewModel;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ItemAnalyseSalesMultiPeriodView()
        {
            // The XAML controls, including P1Footer to P12Footer and TotalFooter, exist only after
            // InitializeComponent, so the Calc handlers must be attached after this call.
            this.InitializeComponent();

            // Each footer gets its own handler so that GroupCalculation can tell from the footer
            // passed in which period column it is totalling.
            this.P1Footer.Calc += new GroupFooterTextCalcEventHandler(Period1_Calc);
            this.P2Footer.Calc += new GroupFooterTextCalcEventHandler(Period2_Calc);
            this.P3Footer.Calc += new GroupFooterTextCalcEventHandler(Period3_Calc);
            this.P4Footer.Calc += new GroupFooterTextCalcEventHandler(Period4_Calc);
            this.P5Footer.Calc += new GroupFooterTextCalcEventHandler(Period5_Calc);
            this.P6Footer.Calc += new GroupFooterTextCalcEventHandler(Period6_Calc);
            this.P7Footer.Calc += new GroupFooterTextCalcEventHandler(Period7_Calc);
            this.P8Footer.Calc += new GroupFooterTextCalcEventHandler(Period8_Calc);
            this.P9Footer.Calc += new GroupFooterTextCalcEventHandler(Period9_Calc);
            this.P10Footer.Calc += new GroupFooterTextCalcEventHandler(Period10_Calc);
            this.P11Footer.Calc += new GroupFooterTextCalcEventHandler(Period11_Calc);
            this.P12Footer.Calc += new GroupFooterTextCalcEventHandler(Period12_Calc);
            // The total footer maps to no period index, so it sums the whole-row totals instead of
            // one period slot.
            this.TotalFooter.Calc += new GroupFooterTextCalcEventHandler(Total_Calc);
        }


        #region "Calculation Methods"

        /// <summary>
        /// Item summary period 1 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period1_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P1Footer, e);
        }

        /// <summary>
        /// Item summary period 2 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period2_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P2Footer, e);
        }

        /// <summary>
        /// Item summary period 3 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period3_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P3Footer, e);
        }

        /// <summary>
        /// Item summary period 4 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period4_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P4Footer, e);
        }

        /// <summary>
        /// Item summary period 5 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period5_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P5Footer, e);
        }

        /// <summary>
        /// Item summary period 6 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period6_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P6Footer, e);
        }

        /// <summary>
        /// Item summary period 7 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period7_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P7Footer, e);
        }

        /// <summary>
        /// Item summary period 8 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period8_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P8Footer, e);
        }

        /// <summary>
        /// Item summary period 9 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period9_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P9Footer, e);
        }

        /// <summary>
        /// Item summary period 10 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period10_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P10Footer, e);
        }

        /// <summary>
        /// Item summary period 11 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period11_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P11Footer, e);
        }

        /// <summary>
        /// Item summary period 12 calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Period12_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(P12Footer, e);
        }

        /// <summary>
        /// Item summary Total calculation
        /// </summary>
        /// <param name="sender">The underlying data presenter which raised the event</param>
        /// <param name="e">Calculation event information</param>
        private void Total_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.GroupCalculation(TotalFooter, e);
        }

        /// <summary>
        /// Computes the footer text for one group and one column. The sender is the footer control,
        /// not the event source. The AnalyseMode chosen in the filter decides which figures are
        /// summed and how they are formatted. If the mode is none of Sales, CostOfSales or
        /// UnitsSold, CalculationOutput is left unchanged.
        /// </summary>
        private void GroupCalculation(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Footer calculations can be raised without a group, and there are no rows to sum
            // then.
            if (e.Group == null)
                return;

            // Only footer items get a total. Other sources raising the same event are ignored.
            if (!(e.Source is FooterItem))
                return;

            // -1 is kept for any footer that is not P1 to P12, which in practice is TotalFooter.
            // It selects the Total* properties below.
            int index = -1;

            // Period footers map to zero-based array slots, so P1Footer reads element 0 and
            // P12Footer reads element 11. Each period array must therefore hold at least twelve
            // entries, or indexing throws.
            if (Object.Equals(sender, this.P1Footer))
            {
                index = 0;
            }
            else if (Object.Equals(sender, this.P2Footer))
            {
                index = 1;
            }
            else if (Object.Equals(sender, this.P3Footer))
            {
                index = 2;
            }
            else if (Object.Equals(sender, this.P4Footer))
            {
                index = 3;
            }
            else if (Object.Equals(sender, this.P5Footer))
            {
                index = 4;
            }
            else if (Object.Equals(sender, this.P6Footer))
            {
                index = 5;
            }
            else if (Object.Equals(sender, this.P7Footer))
            {
                index = 6;
            }
            else if (Object.Equals(sender, this.P8Footer))
            {
                index = 7;
            }
            else if (Object.Equals(sender, this.P9Footer))
            {
                index = 8;
            }
            else if (Object.Equals(sender, this.P10Footer))
            {
                index = 9;
            }
            else if (Object.Equals(sender, this.P11Footer))
            {
                index = 10;
            }
            else if (Object.Equals(sender, this.P12Footer))
            {
                index = 11;
            }

            // An empty group sums to 0 and shows a zero amount rather than blank text.
            decimal sum = 0;

            if (RFItemAnalyseSalesMultiPeriodDataViewModel.CustomFilterPropertyProvider.AnalyseMode == AnalyseMode.DollarsSold)
            {
                if (index > -1)
                {
                    // Rows with no period array are skipped rather than counted as zero, and this
                    // is the same result for the sum. A group that holds items of another type
                    // makes Cast throw.
                    sum = e.Group.Items.Cast<RFItemAnalyseSalesMultiPeriodDataModel>()
                                        .Where(a => a.SalesPeriods != null)
                                        .Sum(a => a.SalesPeriods[index]);
                }
                else
                {
                    // The total column uses the row's own TotalSales and does not add up the
                    // twelve period slots, so it shows whatever total the data model carries.
                    sum = e.Group.Items.Cast<RFItemAnalyseSalesMultiPeriodDataModel>().Sum(a => a.TotalSales);
                }

                // The "c" format uses the current culture's currency symbol and decimal places.
                e.CalculationOutput = sum.ToString("c");
            }
            else if (RFItemAnalyseSalesMultiPeriodDataViewModel.CustomFilterPropertyProvider.AnalyseMode == AnalyseMode.CostOfSales)
            {
                if (index > -1)
                {
                    sum = e.Group.Items.Cast<RFItemAnalyseSalesMultiPeriodDataModel>()
                                        .Where(a => a.CostOfSalesPeriods != null)
                                        .Sum(a => a.CostOfSalesPeriods[index]);
                }
                else
                {
                    sum = e.Group.Items.Cast<RFItemAnalyseSalesMultiPeriodDataModel>().Sum(a => a.TotalCostOfSales);
                }

                e.CalculationOutput = sum.ToString("c");
            }
            else if (RFItemAnalyseSalesMultiPeriodDataViewModel.CustomFilterPropertyProvider.AnalyseMode == AnalyseMode.UnitsSold)
            {
                if (index > -1)
                {
                    sum = e.Group.Items.Cast<RFItemAnalyseSalesMultiPeriodDataModel>()
                                        .Where(a => a.SoldUnitsPeriods != null)
                                        .Sum(a => a.SoldUnitsPeriods[index]);
                }
                else
                {
                    sum = e.Group.Items.Cast<RFItemAnalyseSalesMultiPeriodDataModel>().Sum(a => a.TotalSoldUnits);
                }

                // Units are not money, so no currency symbol is shown. The format gives at most
                // two decimals and no thousands separator, for example 1234.5 shows as "1234.5"
                // and 12.345 as "12.35".
                e.CalculationOutput = sum.ToString("####0.##");
            }
        }

        #endregion
        #region "Report Drilldown"

        /// <summary>
        /// The ReportDrilldown event raiser for the entire report
        /// </summary>
        /// <param name="drillDownArgs">The drilldown event information</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drilldowns open anything. Other drilldown types do nothing on this
            // report.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                if (drillDownArgs is ReportDataRecordDrilldownEventArgs)
                {
                    RFItemAnalyseSalesMultiPeriodDataModel dataModel = null;
                    string field = string.Empty;

                    // Returns early when the clicked cell cannot be resolved to a row of this
                    // report's data model.
                    if (!this.GetDrilldownCellDetails<RFItemAnalyseSalesMultiPeriodDataModel>(drillDownArgs, out field, out dataModel))
                    {
                        return;
                    }

                    // This matches IsCellDrilldownEnable: rows without an ItemSummary are not
                    // drillable, so nothing opens for them.
                    if (dataModel.ItemSummary == null)
                        return;

                    // Opens the standard item window read-only for the row's Id.
                    VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(VALNEVIK.Huxley.UI.API.Base.UIViewType.ItemStandard, typeof(VALNEVIK.Huxley.API.Entities.IItem), dataModel.Id, VALNEVIK.Huxley.UI.API.Base.EditMode.View, null);
                }
            }
        }

        /// <summary>
        /// Verify whether a report cell is enabled for drilldown
        /// Should be overriden in reports with more cellocolumns
        /// </summary>
        /// <param name="columnName">The report filed name for the column</param>
        /// <param name="dataModel">The report row data model object</param>
        /// <returns>Enable or disable readonly cell drilldown</returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Any cell on a row that has an ItemSummary is drillable, whatever the column. Rows of
            // another type or without a summary are not.
            RFItemAnalyseSalesMultiPeriodDataModel item = dataModel as RFItemAnalyseSalesMultiPeriodDataModel;
            if (item == null || item.ItemSummary == null) return false;

            return true;
        }

    #endregion

    #region "Set Report Fields"
        /// <summary>
        /// Set report header fields
        /// This method is defined specifically for each report
        /// in the advance view
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // The date range needs the data view model's start and end dates, so the header is
            // left unset until it exists.
            if (this.DataViewModel != null)
            {
                this.SetReportDateRangeField(this.RFItemAnalyseSalesMultiPeriodDataViewModel.StartDate, this.RFItemAnalyseSalesMultiPeriodDataViewModel.EndDate);
            }
        }

        #endregion
    }
}
