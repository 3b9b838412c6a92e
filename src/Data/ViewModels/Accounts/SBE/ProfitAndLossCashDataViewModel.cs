/*
 * Builds the rows of a cash profit and loss report for a date range. GetDataModels reads the
 * FROMDATE, TODATE, 13OPTION and LEVEL parameters, fetches rows from the data factory, computes
 * the profit figures and group totals, fills one balance string per row, and then drops rows that
 * are hidden as a header or footer. If either date is missing, GetDataParameters first writes all
 * four parameters from the current filter state. The date filter and the filter-properties object
 * are each created on first access and reused after that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Resources;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Executor.Services.Threading;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.SBE
{
    public class ProfitAndLossCashDataViewModel : ProfitAndLossBaseDataViewModel<RFProfitAndLossAccrualDataModel>
    {
        #region Private Members

        private ReportDateRangeFilter _DateFilter;
        private ProfitAndLossFilterProperties _filterProperties;

        #endregion

        #region Constructor

        public ProfitAndLossCashDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var summary = PresumeReportIsSampling;
        }

        /// <summary>
        /// Gets the data models.
        /// </summary>
        /// <param name="dataParameters">The data parameters.</param>
        /// <returns>
        /// Returns a collection of <see cref="RFProfitAndLossAccrualDataModel" /> .
        /// </returns>
        protected override ObservableCollection<RFProfitAndLossAccrualDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When either date key is missing, GetDataParameters fills the shared parameters from
            // StartDate and EndDate, which builds DateFilter on first access. It also stores the
            // period-13 option and the level, so the reads below can find values.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                GetDataParameters(); // To load default parameters.
            }

            // The second argument is the fallback: the first day of the client's current month
            // through today, period 13 excluded, and level 4.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var period13Option = GetReportParameter("13OPTION", Period13Options.Exclude);
            var selectedLevel = GetReportParameter("LEVEL", 4);

            // The rows are copied into a List so that hidden rows can be removed in place further
            // down.
            var dataModelList = new List<RFProfitAndLossAccrualDataModel>(DataModelsService.RFDataViewModelFactory.GetProfitAndLossCash(fromDate, toDate, period13Option));

            //Calculate Profit
            CalculateProfit(dataModelList);
            //Group Calculation
            CalculateGroupTotal<RFProfitAndLossAccrualSubTotalModel>(dataModelList);

            LoadGroupSummaryList(dataModelList);
            //Preset Balance
            PreSetModelBalance(dataModelList, selectedLevel);

            //remove model if hide header or footer
            for (var i = 0; i < dataModelList.Count; i++)
            {
                // After a removal, i is decremented so the row that shifts into the freed index is
                // checked next. For example, with hidden rows at indexes 2 and 3, removing 2 moves
                // the old row 3 to index 2, and i-- makes the loop test index 2 again instead of
                // skipping it.
                if (IsHideHeaderOrFooter(dataModelList[i]))
                {
                    dataModelList.Remove(dataModelList[i]);
                    i--;
                }
            }

            return new ObservableCollection<RFProfitAndLossAccrualDataModel>(dataModelList);
        }

        /// <summary>
        /// Sums Balance by account type over non-header rows and ignores any other account type.
        /// Example: income 1000, cost of sales 400, expenses 300, other income 50 and other expense
        /// 20 give gross 600, operating 300 and net 330.
        /// </summary>
        private void CalculateProfit(IEnumerable<RFProfitAndLossAccrualDataModel> models)
        {
            var totalIncome = 0.00M;
            var totalCostOfSales = 0.00M;
            var totalExpenses = 0.00M;
            var totalOtherIncome = 0.00M;
            var totalOtherExpense = 0.00M;

            foreach (var model in models)
            {
                if (model.IsHeader) { continue; }
                switch (model.AccountType)
                {
                    case AccountType.Income: totalIncome += model.Balance;
                        break;
                    case AccountType.CostOfSales: totalCostOfSales += model.Balance;
                        break;
                    case AccountType.Expense: totalExpenses += model.Balance;
                        break;
                    case AccountType.OtherExpense: totalOtherExpense += model.Balance;
                        break;
                    case AccountType.OtherIncome: totalOtherIncome += model.Balance;
                        break;
                }
            }

            GrossProfit = totalIncome - totalCostOfSales;
            OperatingProfit = GrossProfit - totalExpenses;
            NetProfit = OperatingProfit + totalOtherIncome - totalOtherExpense;
        }
        #endregion Constructor

        #region Data

        /// <summary>
        /// Writes the filter's current dates, period-13 option and level into DataParameters and
        /// returns that collection. Reading StartDate and EndDate builds DateFilter if it does not
        /// exist yet.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("13OPTION", SelectedPeriod13Option);
            SetReportParameter("LEVEL", Level);
            return DataParameters;
        }

        #endregion


        #region Filter Views

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        public ReportDateRangeFilter DateFilter
        {
            get
            {
                // Built only once. It is limited to Financial dates, and its starting range comes
                // from any stored FROMDATE and TODATE, falling back to the first of the current
                // month through today.
                if (_DateFilter == null)
                {
                    IList<DateRestrictionType> restrictions = new List<DateRestrictionType>();
                    restrictions.Add(DateRestrictionType.Financial);
                    _DateFilter = new ReportDateRangeFilter(this);
                    _DateFilter.DateRestrictions = restrictions;                    

                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _DateFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        public DateTime StartDate
        {
            get { return DateFilter.From.Value; }
        }

        public DateTime EndDate
        {
            get { return DateFilter.To.Value; }
        }

        public override IProfitAndLossReportFilterProperties FilterPropertyProvider
        {
            get
            {
                // Created on the first read, and the same instance is returned on every later
                // read.
                if (_filterProperties == null)
                    _filterProperties = new ProfitAndLossFilterProperties();

                return _filterProperties;
            }
        }
        #endregion
        #region Helper Methods

        /// <summary>
        /// All four level strings are cleared first, and then only the one matching model.Level is
        /// filled. This way each row shows its balance in at most one column, and a level outside 1
        /// to 4 leaves every column blank.
        /// </summary>
        private void PreSetModelBalance(IEnumerable models, int selectedlevel)
        {
            foreach (RFProfitAndLossAccrualDataModel model in models)
            {
                model.Level1Balance = model.Level2Balance = model.Level3Balance = model.Level4Balance = string.Empty;

                // Non-header rows, subtotal rows, and header rows at the selected level get a
                // balance. Other headers stay blank. For example, with level 4 selected, a plain
                // header at level 2 shows nothing, while an ISubTotal at level 3 gets its
                // formatted Level3Balance.
                if (!model.IsHeader || model is ISubTotal || model.Level == selectedlevel)
                {
                    switch (model.Level)
                    {
                        case 1:
                            // Whole-dollar rounding follows the
                            // DataViewProperties.RoundToWholeDollar setting, and all four cases
                            // format the value the same way.
                            model.Level1Balance = model.Balance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                            break;
                        case 2:
                            model.Level2Balance = model.Balance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                            break;
                        case 3:
                            model.Level3Balance = model.Balance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                            break;
                        case 4:
                            model.Level4Balance = model.Balance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                            break;
                    }
               }
            }
        }
        #endregion
    }
}
