/*
 * Builds the rows of a profit and loss report that sets each account's current-year balance beside
 * its last-year balance. GetDataModels reads the date range and 13-period option and fetches rows
 * from RFDataViewModelFactory. It then, in order, sums income for both years, works out profit for
 * both years, fills group totals and summaries, and finally writes display strings that use the
 * income sums as percentage bases. The date range comes from a lazily built fiscal period filter,
 * which GetDataParameters copies back into the report parameters. After the data collection is
 * regenerated, the display strings are rebuilt from the totals kept from the last load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Collections;
using VALNEVIK.Huxley.RF.API.Core.Dialogs;
using VALNEVIK.Huxley.RF.API.Core.DynamicFilters;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Preferences;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.ReportGenerator;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.Model;
using VALNEVIK.Huxley.UI.Model.FieldBoxes;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Collections;
using Huxley.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    public class ProfitAndLossLastYearDataViewModel : ProfitAndLossBaseDataViewModel<RFProfitAndLossLastYearDataModel>
    {
        #region Public Properties

        /// <summary>
        /// Sum of non-header Income balances for the current year, set by CalculateTotalSales and
        /// used as the percentage base for every current-year column.
        /// </summary>
        public decimal CurrentYearTotalSales { get; protected set; }
        /// <summary>
        /// Same sum over last-year balances, the percentage base for the last-year column.
        /// </summary>
        public decimal LastYearTotalSales { get; protected set; }
        /// <summary>
        /// Last-year profit figures set by CalculateProfit; the current-year counterparts are the
        /// inherited GrossProfit, OperatingProfit and NetProfit.
        /// </summary>
        public decimal LastYearGrossProfit { get; protected set; }
        public decimal LastYearOperatingProfit { get; protected set; }
        public decimal LastYearNetProfit { get; protected set; }
        
        #endregion

        #region Constructors

        public ProfitAndLossLastYearDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool IsSampling = PresumeReportIsSampling;
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// When any of FROMDATE, TODATE or 13OPTION is missing, the parameters are rebuilt from the
        /// filter's current selection before they are read.
        /// </summary>
        protected override ObservableCollection<RFProfitAndLossLastYearDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("13OPTION"))
            {
                // GetDataParameters writes StartDate, EndDate, the 13-period option and Level into
                // the report parameters, creating the date filter on first use.
                dataParameters = GetDataParameters() as RFDataParameterCollection;
            }

            // Both dates fall back to the client's today when no parameter is set, giving a
            // single-day range.
            var fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
            var toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            // The value stored under 13OPTION must be a boxed Period13Options for this cast to
            // succeed.
            var thirteenOption = (Period13Options)dataParameters["13OPTION"];

            var currentList = new List<RFProfitAndLossLastYearDataModel>(
                RFDataViewModelFactory.GetProfitAndLossLastYearViewModels(fromDate, toDate, thirteenOption)
                );

            // Order matters: the income sums must exist before FormatAndCalculation divides by
            // them, and group totals and summaries are built from the same list before the display
            // strings are written.
            CalculateTotalSales(currentList);
            CalculateProfit(currentList);
            this.CalculateGroupTotal<RFProfitAndLossLastYearSubTotalModel>(currentList);
            LoadGroupSummaryList(currentList);
            FormatAndCalculation(currentList);

            return new ObservableCollection<RFProfitAndLossLastYearDataModel>(currentList);
        }

        /// <summary>
        /// Regeneration does not refetch data, so the display strings are rebuilt over the view
        /// using the totals from the last GetDataModels call.
        /// </summary>
        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();
            // Every item in DataCollectionView must be a RFProfitAndLossLastYearDataModel, because
            // the foreach below casts each one.
            FormatAndCalculation(this.DataCollectionView);
        }

        /// <summary>
        /// Takes a non-generic IEnumerable so the same code serves both the fresh list and the
        /// collection view.
        /// </summary>
        private void FormatAndCalculation(IEnumerable models)
        {
            foreach (RFProfitAndLossLastYearDataModel model in models)
            {
                bool isSubTotal = model is RFProfitAndLossLastYearSubTotalModel;
                // Formats plain account rows, subtotal rows and header rows at the selected Level;
                // other header rows keep whatever view strings they already had.
                if (!model.IsHeader || model.Level == this.Level || isSubTotal)
                {
                    model.ViewCurrentYearBalance = model.CurrentYearBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    // Each row's balance is compared with that year's income sum, so an income row
                    // of 2,500 in a year with 10,000 of sales is measured against 10,000.
                    model.ViewCurrentYearPercentageOfSales = CalculationUtility.CalcPercentage(model.CurrentYearBalance, this.CurrentYearTotalSales);
                    model.ViewLastYearBalance = model.LastYearBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    model.ViewLastYearPercentageOfSales = CalculationUtility.CalcPercentage(model.LastYearBalance, this.LastYearTotalSales);
                }
            }
        }

        /// <summary>
        /// Both sums restart at zero so repeated loads do not add onto the previous totals; header
        /// rows are skipped and only Income-type rows count.
        /// </summary>
        private void CalculateTotalSales(IEnumerable<RFProfitAndLossLastYearDataModel> models)
        {
            CurrentYearTotalSales = decimal.Zero;
            LastYearTotalSales = decimal.Zero;
            foreach (var account in models.Where(acct => !acct.IsHeader && acct.AccountType == AccountType.Income))
            {
                this.CurrentYearTotalSales += account.CurrentYearBalance;
                this.LastYearTotalSales += account.LastYearBalance;
            }
        }

        /// <summary>
        /// Adds up each account class separately for both years from non-header rows, then derives
        /// the three profit levels for each year. For example, income 10,000, cost of sales 4,000,
        /// expense 3,000, other income 500 and other expense 200 give gross 6,000, operating 3,000
        /// and net 3,300.
        /// </summary>
        private void CalculateProfit(IEnumerable<RFProfitAndLossLastYearDataModel> models)
        {
            decimal lastYearIncome = decimal.Zero;
            decimal lastYearCos = decimal.Zero;
            decimal lastYearExpense = decimal.Zero;
            decimal lastYearOtherIncome = decimal.Zero;
            decimal lastYearOtherExpense = decimal.Zero;

            decimal CurYearIncome = decimal.Zero;
            decimal CurYearCos = decimal.Zero;
            decimal CurYearExpense = decimal.Zero;
            decimal CurYearOtherIncome = decimal.Zero;
            decimal CurYearOtherExpense = decimal.Zero;

            foreach (RFProfitAndLossLastYearDataModel proModel in models)
            {
                if (proModel.IsHeader)
                    continue;

                switch (proModel.AccountType)
                {
                    case AccountType.Income:
                        lastYearIncome += proModel.LastYearBalance;
                        CurYearIncome += proModel.CurrentYearBalance;
                        break;
                    case AccountType.CostOfSales:
                        lastYearCos += proModel.LastYearBalance;
                        CurYearCos += proModel.CurrentYearBalance;
                        break;
                    case AccountType.Expense:
                        lastYearExpense += proModel.LastYearBalance;
                        CurYearExpense += proModel.CurrentYearBalance;
                        break;
                    case AccountType.OtherIncome:
                        lastYearOtherIncome += proModel.LastYearBalance;
                        CurYearOtherIncome += proModel.CurrentYearBalance;
                        break;
                    case AccountType.OtherExpense:
                        lastYearOtherExpense += proModel.LastYearBalance;
                        CurYearOtherExpense += proModel.CurrentYearBalance;
                        break;
                    default:
                        // Account types outside the five classes add nothing to any sum.
                        continue;
                }
            }

            LastYearGrossProfit = lastYearIncome - lastYearCos;
            LastYearOperatingProfit = LastYearGrossProfit - lastYearExpense;
            LastYearNetProfit = LastYearOperatingProfit + lastYearOtherIncome - lastYearOtherExpense;

            // Current-year results go into the base class properties rather than properties of
            // this class.
            GrossProfit = CurYearIncome - CurYearCos;
            OperatingProfit = GrossProfit - CurYearExpense;
            NetProfit = OperatingProfit + CurYearOtherIncome - CurYearOtherExpense;
        }

        /// <summary>
        /// Reading StartDate and EndDate goes through FilterFiscalDateRange, so calling this
        /// creates the date filter if it does not exist yet.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            this.SetReportParameter("FROMDATE", StartDate);
            this.SetReportParameter("TODATE", EndDate);
            this.SetReportParameter("13OPTION", SelectedPeriod13Option);
            this.SetReportParameter("LEVEL", Level);
            return DataParameters;
        }


        #endregion

        #region Public Properties
        /// <summary>
        /// Built once on first access from the report parameters, or from today; later parameter
        /// changes do not replace the instance.
        /// </summary>
        private ReportFiscalPeriodRangeFilter _DateFilter;
        public ReportFiscalPeriodRangeFilter FilterFiscalDateRange
        {
            get
            {
                if (_DateFilter == null)
                {
                    var defaultFromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
                    var defaultToDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, false, 
                                                                                    defaultFromDate, defaultToDate,
                                                                                    false, this.PresumeReportIsSampling);
                }

                return _DateFilter;
            }
        }
        /// <summary>
        /// The ribbon receives the same filter instance, so dates picked there are what StartDate
        /// and EndDate return.
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get { return this.FilterFiscalDateRange; }
        }

        /// <summary>
        /// Read live from the filter on each access, not cached.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return this.FilterFiscalDateRange.From;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return this.FilterFiscalDateRange.To;
            }
        }

        public FinancialYearTypes FinancialYearType
        {
            get
            {
                return this.FilterFiscalDateRange.SelectedFinancialYearType;
            }
        }

        /// <summary>
        /// Created once per view model on first access and returned on every later call.
        /// </summary>
        private ProfitAndLossLastYearFilterProperties _filterProperties;
        public override IProfitAndLossReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new ProfitAndLossLastYearFilterProperties();
                }

                return _filterProperties;
            }
        }
        #endregion
    }
}
