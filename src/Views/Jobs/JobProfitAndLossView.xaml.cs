/*
 * Shows a job profit-and-loss report, computes its group footer totals, and opens account ledgers
 * or transaction searches from clicked rows. The constructor subscribes four footer cells to Calc
 * handlers. The Total handlers sum the rows of one group. The Net handlers walk two levels of
 * nested groups and subtract non-income accounts from income. Every handler formats its result
 * through FormatCurrency, using the view model's RoundToWholeDollar setting. SetBaseReportFields
 * shows the DateFilter range, and OnReportDrilldown reuses that range to bound a transaction
 * search.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Core.ReportPreview.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data;
using VALNEVIK.Huxley.UI.API.Base;
using UIViewType = VALNEVIK.Huxley.UI.API.Base.UIViewType;
using Period13Options = VALNEVIK.Huxley.API.Enums.Period13Options;

namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
    /// <summary>
    /// Interaction logic for JobProfitAndLossView.xaml
    /// </summary>
    public partial class JobProfitAndLossView
    {
        private JobProfitAndLossDataViewModel JobPnlDataViewModel => DataViewModel as JobProfitAndLossDataViewModel;
        /// <summary>
        /// Dereferences the cast result, so reading it throws when the view model is not a
        /// JobProfitAndLossDataViewModel.
        /// </summary>
        private bool RoundToWholeDollar => JobPnlDataViewModel.DataViewProperties.RoundToWholeDollar;
        /// <summary>
        /// Account types counted as positive in the net footers; every other account type is
        /// subtracted.
        /// </summary>
        private readonly AccountType[] _incomeTypes = { AccountType.Income, AccountType.OtherIncome };
        #region :: Constructors ::

        public JobProfitAndLossView()
        {
            InitializeComponent();
            // Each handler writes its formatted result to e.CalculationOutput when its footer cell
            // is calculated.
            TotalSelectedPeriod.Calc += TotalSelectedPeriodCalc;
            TotalYearToDate.Calc += TotalYearToDateCalc;
            NetSelectedPeriod.Calc += NetSelectedPeriodCalc;
            NetYearToDate.Calc += NetYearToDateCalc;
        }

        #endregion

        #region :: Methods ::

        protected override void SetBaseReportFields()
        {
            if (JobPnlDataViewModel != null)
            {
                // The field is made visible before it is filled. If the view-model cast fails, it
                // keeps whatever visibility it already had.
                ReportDateRangeField.Visibility = Visibility.Visible;
                SetReportDateRangeField(JobPnlDataViewModel.DateFilter.From, JobPnlDataViewModel.DateFilter.To);
                // The note is shown for every DisplayTransaction option except ExportOnly.
                SetPeriod13Note(JobPnlDataViewModel.FilterPropertyProvider.DisplayTransaction != Period13Options.ExportOnly);
            }
        }

        /// <summary>
        /// Unlike the Total handlers, this one has no null check, so e.Group must be set. Its items
        /// must be job subgroups, whose items are account subgroups, whose items are data rows; a
        /// Cast throws if any level holds something else. For example, Income 500 and Expense 200
        /// year-to-date under one job give 500 − 200 = 300.
        /// </summary>
        private void NetYearToDateCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalAmt = default(decimal);

            // The lambdas add into the captured local totalAmt across all job and account
            // subgroups of the footer's group.
            e.Group.Items.Cast<CollectionViewGroup>().ForEach(jobs =>
                                                                  jobs.Items.Cast<CollectionViewGroup>().ForEach(
                                                                      accts =>
                                                                      totalAmt +=
                                                                      accts.Items.Cast<
                                                                          RFJobProfitAndLossDataModel>().Sum(
                                                                              a => _incomeTypes.Contains(a.Account.AccountType) ? a.YearToDate : -a.YearToDate)));
            e.CalculationOutput = totalAmt.FormatCurrency(RoundToWholeDollar);
        }

        /// <summary>
        /// Same nested walk and sign rule as NetYearToDateCalc, applied to SelectedPeriod values
        /// instead of YearToDate.
        /// </summary>
        private void NetSelectedPeriodCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalAmt = default(decimal);

            e.Group.Items.Cast<CollectionViewGroup>().ForEach(jobs =>
                                                                  jobs.Items.Cast<CollectionViewGroup>().ForEach(
                                                                      accts =>
                                                                      totalAmt +=
                                                                      accts.Items.Cast<
                                                                          RFJobProfitAndLossDataModel>().Sum(
                                                                              a => _incomeTypes.Contains(a.Account.AccountType) ? a.SelectedPeriod : -a.SelectedPeriod)));
            e.CalculationOutput = totalAmt.FormatCurrency(RoundToWholeDollar);
        }

        private void TotalYearToDateCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalAmt = default(decimal);
            if (e.Group != null)
            {
                // The items of the group must be data rows directly. A null group leaves the total
                // at zero, which is still formatted as currency.
                totalAmt = e.Group.Items.Cast<RFJobProfitAndLossDataModel>().Sum(a => a.YearToDate);
            }

            e.CalculationOutput = totalAmt.FormatCurrency(RoundToWholeDollar);
        }

        private void TotalSelectedPeriodCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var totalAmt = default(decimal);
            if (e.Group != null)
            {
                totalAmt = e.Group.Items.Cast<RFJobProfitAndLossDataModel>().Sum(a => a.SelectedPeriod);
            }

            e.CalculationOutput = totalAmt.FormatCurrency(RoundToWholeDollar);
        }
        #endregion

        #region :: Cell Drilldown Events ::
        /// <summary>
        /// Only account name, account number and SelectedPeriodDisplay cells can be clicked, and
        /// only when non-empty. Account must be non-null, or the property access throws.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, dynamic dataModel)
        {
            var jobPnLDataModel = dataModel as RFJobProfitAndLossDataModel;
            if (jobPnLDataModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "Account.AccountName":
                    // Rows with an empty account name are not clickable in this column.
                    return !string.IsNullOrEmpty(jobPnLDataModel.Account.AccountName);

                case "Account.FormattedAccountNumber":
                    return !string.IsNullOrEmpty(jobPnLDataModel.Account.FormattedAccountNumber);
                case "SelectedPeriodDisplay":
                    return !string.IsNullOrEmpty(jobPnLDataModel.SelectedPeriodDisplay);

                default:
                    return false;
            }
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            //Drilled down on the DataRecord body
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                if (!(drillDownArgs is ReportDataRecordDrilldownEventArgs))
                {
                    return;
                }

                string columnName;
                RFJobProfitAndLossDataModel jobPnlDataModel = null;
                // The model starts at null, and the click is dropped when the cell details cannot
                // be read.
                if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out jobPnlDataModel))
                {
                    return;
                }
                if (!IsCellDrilldownEnable(columnName, jobPnlDataModel))
                {
                    return;
                }
                // Account name and number open the account in ledger detail. The period amount
                // opens a transaction search for that account.
                switch (columnName)
                {
                    case "Account.AccountName":
                    case "Account.FormattedAccountNumber":
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.EditAccount, typeof(IAccount), jobPnlDataModel.Account.Id,
                                                         EditMode.Display, AccountDetailType.Ledger);
                        break;

                    case "SelectedPeriodDisplay":
                        // The search uses the same From and To that SetBaseReportFields shows in
                        // the report header.
                        var searchFilter = new FindTransactionsSearchFilter
                        {
                            AccountID = jobPnlDataModel.Account.Id,
                            FromDate = JobPnlDataViewModel.DateFilter.From,
                            ToDate = JobPnlDataViewModel.DateFilter.To
                        };
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.FindTransactions, typeof(IAccount), jobPnlDataModel.Account.Id,
                                                         EditMode.Display, searchFilter, FindTransactionsType.Account);
                        break;

                    default:
                        // IsCellDrilldownEnable lets only the three columns above through, so
                        // other columns end here with no action.
                        return;
                }
            }
        }

        #endregion

    }
}
