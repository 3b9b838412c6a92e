namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
    using System.Windows;
    using System.Windows.Controls;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Core.General;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.Utilities;

    using System.Windows.Data;
    
    /// <summary>
    /// Interaction logic for JobBudgetAnalysisView.xaml
    /// </summary>
    public partial class JobBudgetAnalysisView : ReportView
    {
        /// <summary>
        /// Set by OnNetTotalDifferenceCalc and read by OnNetTotalPercentageDifferenceCalc, so the
        /// difference cell must be calculated before the percentage cell.
        /// </summary>
        private decimal _netTotalDiff;

        /// <summary>
        /// Set by OnNetTotalAdjustedBudgetCalc; it must be calculated before the net percentage
        /// cell, or that cell reads the value from an earlier footer.
        /// </summary>
        private decimal _netTotalAdjustedBudget;

        /// <summary>
        /// Holds the adjusted budget of the footer last calculated; OnTotalPercentageDifferenceCalc
        /// reads it.
        /// </summary>
        private decimal _adjustBudgetTotalAmt;

        /// <summary>
        /// Holds the difference of the footer last calculated; the total percentage cell reads it.
        /// </summary>
        private decimal _differenceTotalAmt;

        private JobBudgetAnalysisDataViewModel JobBudgetAnalysisDataViewModel
        {
            get
            {
                return this.DataViewModel as JobBudgetAnalysisDataViewModel;
            }
        }

        public JobBudgetAnalysisView()
        {
            this.InitializeComponent();

            // The percentage handlers read fields set by the adjusted budget and difference
            // handlers, so they give correct values only when footer cells are calculated in that
            // order.
            this.totalBudget.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(this.OnTotalBudgetCalc);
            this.totalAdjustBudget.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnTotalAdjustBudgetCalc);
            this.totalActual.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnTotalActualCalc);
            this.totalDifference.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnTotalDifferenceCalc);
            this.totalPercentageDifference.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnTotalPercentageDifferenceCalc);

            this.NetBudget.Calc += new GroupFooterTextCalcEventHandler(OnNetTotalBudgetCalc);
            this.NetAdjustedBudget.Calc += new GroupFooterTextCalcEventHandler(OnNetTotalAdjustedBudgetCalc);
            this.NetActual.Calc += new GroupFooterTextCalcEventHandler(OnNetTotalActualCalc);
            this.NetDifference.Calc += new GroupFooterTextCalcEventHandler(OnNetTotalDifferenceCalc);
            this.NetPercentageDifference.Calc += new GroupFooterTextCalcEventHandler(OnNetTotalPercentageDifferenceCalc);
            
            // Rows are hidden as they load when level 1 is selected, leaving only group headers
            // and footers on screen.
            this.ReportDataListView.LoadingRow += this.OnReportDataListViewLoadingRow;
        }

        private void OnReportDataListViewLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Level 1 shows totals only, and the same rule is applied to printed items in
            // OnReportDataItemPrinting.
            if (this.JobBudgetAnalysisDataViewModel.FilterPropertyProvider.LevelFilter == 1)
            {
                e.Row.Visibility = Visibility.Collapsed;
            }
            else
            {
                e.Row.Visibility = Visibility.Visible;
            }
        }

        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            var item = pe.ReportDataItem as RFJobBudgetAnalysisDataModel;
            if (item == null)
            {
                return;
            }

            // Keeps printed output in line with the screen: detail rows are left out at level 1.
            if (this.JobBudgetAnalysisDataViewModel.FilterPropertyProvider.LevelFilter == 1)
            {
                pe.Container.Visibility = Visibility.Collapsed;
            }
        }

        #region Net Total Calc Events


        /// <summary>
        /// Called when [net total budget calc].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnNetTotalBudgetCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this.SumForNetTotal(e.Group, "Budget").FormatCurrency();
        }

        /// <summary>
        /// Called when [net total actual calc].
        /// </summary> 
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnNetTotalActualCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this.SumForNetTotal(e.Group, "Actual").FormatCurrency();
        }

        /// <summary>
        /// Called when [net total difference calc].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnNetTotalDifferenceCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Cached for OnNetTotalPercentageDifferenceCalc, which runs for the same footer.
            this._netTotalDiff = this.SumForNetTotal(e.Group, "Difference");
            e.CalculationOutput = this._netTotalDiff.FormatCurrency();
        }

        /// <summary>
        /// Called when [net total adjusted budget calc].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnNetTotalAdjustedBudgetCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Cached as the base of the net percentage; a zero here is passed straight to
            // CalcNetPercentage.
            this._netTotalAdjustedBudget = this.SumForNetTotal(e.Group, "Adjusted");
            e.CalculationOutput = this._netTotalAdjustedBudget.FormatCurrency();
        }

        /// <summary>
        /// Called when [net total percentage difference calc].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnNetTotalPercentageDifferenceCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Uses cached values and recalculates nothing, so it depends on the difference and
            // adjusted budget cells of the same footer being calculated first.
            e.CalculationOutput = CalculationUtility.CalcNetPercentage(this._netTotalDiff, this._netTotalAdjustedBudget);
        }

        #endregion

        #region Total Calc Events

        /// <summary>
        /// Called when [total actual calc].
        /// </summary> 
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnTotalActualCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this.SumForTotal(e.Group, "Actual").FormatCurrency();
        }

        /// <summary>
        /// Called when [total budget calc].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnTotalBudgetCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this.SumForTotal(e.Group, "Budget").FormatCurrency();
        }


        /// <summary>
        /// Called when [total adjust budget calc].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnTotalAdjustBudgetCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Cached as the base of the total percentage difference for this footer.
            this._adjustBudgetTotalAmt = this.SumForTotal(e.Group, "Adjusted");
            e.CalculationOutput = this._adjustBudgetTotalAmt.FormatCurrency();
        }

        /// <summary>
        /// Called when [total difference calc].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnTotalDifferenceCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Cached for OnTotalPercentageDifferenceCalc.
            this._differenceTotalAmt = this.SumForTotal(e.Group, "Difference");
            e.CalculationOutput = this._differenceTotalAmt.FormatCurrency();
        }

        /// <summary>
        /// Called when [total percentage difference calc].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnTotalPercentageDifferenceCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // calc percentage  for total( not net)
            e.CalculationOutput = CalculationUtility.CalcPercentage(this._differenceTotalAmt, this._adjustBudgetTotalAmt);
        }

        #endregion

        #region SumHelpers

        /// <summary>
        /// Sums for total.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns></returns>
        private decimal SumForTotal(CollectionViewGroup group, string fieldName)
        {
            // The field name is matched exactly; an unknown name adds nothing and returns zero
            // without an error.
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal sum = 0;

            // Sum each item
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum += this.SumForTotal(item as CollectionViewGroup, fieldName);
                    continue;
                }

                if (item is RFJobBudgetAnalysisDataModel)
                {
                    var job = item as RFJobBudgetAnalysisDataModel;

                    if (fieldName == "Budget")
                    {
                        sum += job.Budget;
                    }
                    else if (fieldName == "Adjusted")
                    {
                        sum += job.AdjustedBudget;
                    }
                    else if (fieldName == "Actual")
                    {
                        sum += job.Actual;
                    }
                    else if (fieldName == "Difference")
                    {
                        sum += job.Difference;
                    }
                }
            }

            return sum;
        }

        /// <summary>
        /// Sums for net total.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns></returns>
        private decimal SumForNetTotal(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal sum = 0;

            // Sum each item
            foreach (object item in group.Items)
            {
                // Nested groups are summed with the same sign rules, so a footer's net total
                // covers all its sub groups.
                if (item is CollectionViewGroup)
                {
                    sum += this.SumForNetTotal(item as CollectionViewGroup, fieldName);
                    continue;
                }

                if (item is RFJobBudgetAnalysisDataModel)
                {
                    var job = item as RFJobBudgetAnalysisDataModel;

                    if (fieldName == "Budget")
                    {
                        // Revenue and income rows are added and all other account types
                        // subtracted; revenue 1000 with expense 600 nets to 400. The cast fails if
                        // Account is not an RFAccountBaseDataModel, and a null Account throws.
                        if (((RFAccountBaseDataModel)job.Account).AccountType == AccountType.Revenue
                            || ((RFAccountBaseDataModel)job.Account).AccountType == AccountType.Income)
                        {
                            sum += job.Budget;
                        }
                        else
                        {
                            sum -= job.Budget;
                        }
                    }
                    else if (fieldName == "Adjusted")
                    {
                        if (((RFAccountBaseDataModel)job.Account).AccountType == AccountType.Revenue
                            || ((RFAccountBaseDataModel)job.Account).AccountType == AccountType.Income)
                        {
                            sum += job.AdjustedBudget;
                        }
                        else
                        {
                            sum -= job.AdjustedBudget;
                        }
                    }
                    else if (fieldName == "Actual")
                    {
                        if (((RFAccountBaseDataModel)job.Account).AccountType == AccountType.Revenue
                            || ((RFAccountBaseDataModel)job.Account).AccountType == AccountType.Income)
                        {
                            sum += job.Actual;
                        }
                        else
                        {
                            sum -= job.Actual;
                        }
                    }
                    else if (fieldName == "Difference")
                    {
                        // The difference takes the same sign as its account, so an expense overrun
                        // lowers the net difference.
                        if (((RFAccountBaseDataModel)job.Account).AccountType == AccountType.Revenue
                            || ((RFAccountBaseDataModel)job.Account).AccountType == AccountType.Income)
                        {
                            sum += job.Difference;
                        }
                        else
                        {
                            sum -= job.Difference;
                        }
                    }
                }
            }

            return sum;
        }
        #endregion
    }
}
