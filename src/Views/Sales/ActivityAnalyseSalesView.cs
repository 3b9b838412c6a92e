using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    /// <summary>
    /// ActivityAnalyse sales report.
    /// </summary>
    public partial class ActivityAnalyseSalesView : ReportView
    {
        #region Exposed Properties
        private ActivityAnalyseSalesDataViewModel ActivityAnalyseSalesDataViewModel
        {
            // This is null when the data view model is of another type, so callers must check it.
            get { return DataViewModel as ActivityAnalyseSalesDataViewModel; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="ActivityAnalyseSalesView"/> type.
        /// </summary>
        public ActivityAnalyseSalesView()
        {
            InitializeComponent();

            // Each handler stores its group total in a field, and PercentMargin_Calc reads those
            // fields, so the margin footer is right only when the sales and gross profit handlers
            // have already run for the same group.
            TotalSales.Calc += TotalSales_Calc;
            CostOfSales.Calc += CostOfSales_Calc;
            GrossProfit.Calc += GrossProfit_Calc;
            PercentMargin.Calc += PercentMargin_Calc;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Occurs when a drill-down has been initiated.
        /// </summary>
        /// <param name="drillDownArgs">Drill-down event arguments.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Checking for data-record drill-down.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFActivityAnalyseSalesDataModel dataModel = null;
                string columnName = String.Empty;

                // Getting drill-down details.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                    return;

                // Rows without an activity summary cannot be drilled into, matching
                // IsCellDrilldownEnable.
                if (dataModel.ActivitySummary == null)
                    return;

                // The row's own Id is passed as the key of the activity window.
                object dataObjectId = dataModel.Id;
                UIViewType uiViewType = UIViewType.None;
                object[] args = null;

                // These two columns have their own rules; clicks on any other column open the
                // activity with no further check.
                if (columnName == "ActivitySummary.Description" ||
                    columnName == "ViewActivityRate")
                {
                    // Cell drill-down not exists for the particular cell.
                    if ((columnName == "ActivitySummary.Description" &&
                         String.IsNullOrEmpty(dataModel.ActivitySummary.Description)) ||
                        (columnName == "ViewActivityRate" &&
                         dataModel.ActivitySummary.RateToUse != (byte) RateToUse.NominatedRate))
                    {
                        // A row with no description, or a rate that is not a nominated rate, opens
                        // nothing; IsCellDrilldownEnable applies the same test.
                        return;
                    }
                }

                // The window always opens read-only, whichever cell was clicked.
                RFDataViewModelFactory.ShowUIWindow(uiViewType, typeof (IActivity), dataObjectId, EditMode.ReadOnly,
                                                    args);
            }
        }

        /// <summary>
        /// Check to enable specific column for drilldown.
        /// </summary>
        /// <param name="columnName">Column name.</param>
        /// <param name="dataModel">Data Model.</param>
        /// <returns><c>true</c> if cell drill-down enable otherwise <c>false</c>.</returns>
        protected override bool IsCellDrilldownEnable(String columnName, Object dataModel)
        {
            RFActivityAnalyseSalesDataModel activityAnalyseSalesDataModel =
                dataModel as RFActivityAnalyseSalesDataModel;

            // A row of another type or with no activity summary never offers drill-down.
            if (activityAnalyseSalesDataModel == null ||
                activityAnalyseSalesDataModel.ActivitySummary == null)
            {
                return false;
            }

            // Keep this test the same as the one in OnReportDrilldown, so a cell that looks
            // clickable always opens something.
            if (columnName == "ActivitySummary.Description" ||
                columnName == "ViewActivityRate")
            {
                // Cell drill-down not exists for the particular cell.
                if ((columnName == "ActivitySummary.Description" &&
                     String.IsNullOrEmpty(activityAnalyseSalesDataModel.ActivitySummary.Description)) ||
                    (columnName == "ViewActivityRate" &&
                     activityAnalyseSalesDataModel.ActivitySummary.RateToUse != (byte) RateToUse.NominatedRate))
                {
                    return false;
                }
                return true;
            }
            // Every column other than the two checked above is enabled by default.
            return true;
        }

        #endregion

        #region Non-public methods

        /// <summary>
        /// These fields carry totals from one footer handler to another and hold the values of
        /// whichever group was calculated last.
        /// </summary>
        private decimal groupTotalGrossProfit;
        private decimal groupTotalSales;
        private decimal groupTotalCostOfSales;

        /// <summary>
        /// Group footer calculation overriden from the group footer component.
        /// </summary>
        /// <param name="sender">The source of event.</param>
        /// <param name="e">The event data.</param>
        private void TotalSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Validating the input.
            if (e.Group == null)
                return;

            // Only footer items are calculated here; other sources keep their output unchanged.
            if (!(e.Source is FooterItem))
                return;

            FooterItem footerItem = e.Source as FooterItem;

            // The cast throws if any item in the group is not an RFActivityAnalyseSalesDataModel;
            // an empty group sums to zero.
            groupTotalSales =
                e.Group.Items.Cast<RFActivityAnalyseSalesDataModel>().Sum(a => a.TotalSales);

            // update the current calculation output.
            e.CalculationOutput = groupTotalSales.FormatCurrency(false);
        }

        /// <summary>
        /// Group footer calculation overriden from the group footer component.
        /// </summary>
        /// <param name="sender">The source of event.</param>
        /// <param name="e">The event data.</param>
        private void CostOfSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Validating the input.
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            FooterItem footerItem = e.Source as FooterItem;

            // An empty group gives zero, and any item of another type makes the cast throw.
            groupTotalCostOfSales =
                e.Group.Items.Cast<RFActivityAnalyseSalesDataModel>().Sum(a => a.CostOfSales);

            // update the current calculation output.
            e.CalculationOutput = groupTotalCostOfSales.FormatCurrency(false);
        }
        /// <summary>
        /// Group footer calculation overriden from the group footer component.
        /// </summary>
        /// <param name="sender">The source of event.</param>
        /// <param name="e">The event data.</param>
        private void GrossProfit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Validating the input.
            if (e.Group == null)
                return;

            if (!(e.Source is FooterItem))
                return;

            FooterItem footerItem = e.Source as FooterItem;

            // Gross profit is summed from each row, not taken as sales minus cost, so it matches
            // the rows even where the row values don't subtract exactly.
            groupTotalGrossProfit =
                e.Group.Items.Cast<RFActivityAnalyseSalesDataModel>().Sum(a => a.GrossProfit);

            // update the current calculation output.
            e.CalculationOutput = groupTotalGrossProfit.FormatCurrency(false);
        }
        /// <summary>
        /// Group footer calculation overriden from the group footer component.
        /// </summary>
        /// <param name="sender">The source of event.</param>
        /// <param name="e">The event data.</param>
        private void PercentMargin_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Validating the input.
            if (e.Group == null)
                return;

            // If this guard returns, the output stays unset and the stored totals are left as they
            // were.
            if (!(e.Source is FooterItem))
                return;

            // Uses the totals the earlier footers left behind, for example gross profit 250 over
            // sales 1000 gives 25 percent; it computes no sums of its own.
            e.CalculationOutput = CalculationUtility.CalcPercentage(groupTotalGrossProfit, groupTotalSales);
        }

        /// <summary>
        /// Set the report fields which were available in all sales reports.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Checking if data view model is set with a value.
            if (ActivityAnalyseSalesDataViewModel != null)
            {
                // The date range is set only when the view model is present; otherwise the field
                // is left alone.
                SetReportDateRangeField(ActivityAnalyseSalesDataViewModel.StartDate,
                                        ActivityAnalyseSalesDataViewModel.EndDate);
            }
        }

        #endregion
    }
}
