/*
 * Builds the budget-versus-actual profit and loss rows for a fiscal date range and prepares their
 * display strings. GetDataModels reads FROMDATE and TODATE from the report parameters and fetches
 * rows from the factory. It then computes the actual and budget profit figures, adds group totals
 * and summaries, formats cells, and drops rows that IsHideHeaderOrFooter rejects. The date filter
 * is created lazily from those same parameters and feeds StartDate and EndDate, which
 * GetDataParameters writes back, so parameters and filter stay in step. FilterReport reapplies the
 * cell formatting after the base filtering.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    public class ProfitAndLossBudgetDataViewModel : ProfitAndLossBaseDataViewModel<RFProfitAndLossBudgetDataModel>
    {
        private IRibbonControl _primaryFilterView;
        private ReportFiscalPeriodRangeFilter _dateFilter;
        private ProfitAndLossBudgetFilterProperties _filterProperties;

        public ProfitAndLossBudgetDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var presumeSampling = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFProfitAndLossBudgetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            List<RFProfitAndLossBudgetDataModel> models = new List<RFProfitAndLossBudgetDataModel>();

            // With null or empty parameters the list stays empty, yet the total steps below still
            // run and leave every profit figure at zero.
            if (dataParameters != null && dataParameters.Count > 0)
            {
                // A missing date falls back to today's date for the client, so with no parameters
                // the range runs from today to today.
                var dtFrom = GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
                var dtTo = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                models = new List<RFProfitAndLossBudgetDataModel>(RFDataViewModelFactory.GetProfitAndLossBudgetViewModels(
                    dtFrom,
                    dtTo
                    ));
            }

            // Order matters: formatting runs after the total steps so it covers whatever rows they
            // leave in the list, and hidden rows are pruned last.
            CalculateSubTotal(models);
            CalculateGroupTotal<RFProfitAndLossBudgetSubTotalModel>(models);
            LoadGroupSummaryList(models);
            PreSetModel(models, Level);

            // The i-- after a removal makes the loop revisit the same index, which now holds the
            // next row; without it every row directly after a removed one would be skipped.
            for (int i = 0; i < models.Count; i++)
            {
                if (IsHideHeaderOrFooter(models[i]))
                {
                    models.Remove(models[i]);
                    i--;
                }
            }
            return new ObservableCollection<RFProfitAndLossBudgetDataModel>(models);
        }

        public override void FilterReport()
        {
            base.FilterReport();
            // Display strings are recomputed for the current Level after base filtering; every
            // item in the view must be an RFProfitAndLossBudgetDataModel, or the cast in
            // PreSetModel's foreach throws.
            PreSetModel(DataCollectionView, Level);
        }

        /// <summary>
        /// Sums actual and budgeted amounts per account type across non-header rows, then derives
        /// the profit lines. Example: income 1000 and cost of sales 400 give gross 600; expense 150
        /// gives operating 450; other income 50 and other expense 20 give net 480. The budget lines
        /// apply the same formulas to Budgeted, and account types not listed in the switch are
        /// ignored.
        /// </summary>
        private void CalculateSubTotal(IEnumerable<RFProfitAndLossBudgetDataModel> models)
        {
            decimal income = 0;
            decimal budgetIncome = 0;
            decimal @operating = 0;
            decimal budgetOperating = 0;
            decimal other = 0;
            decimal budgetOther = 0;
            decimal expense = 0;
            decimal budgetExpense = 0;
            decimal tax = 0;
            decimal budgetTax = 0;

            foreach (var model in models)
            {
                if (!model.IsHeader)
                {
                    switch (model.AccountType)
                    {
                        case AccountType.RFIncome:
                            income += model.SelectedPeriodBalance;
                            budgetIncome += model.Budgeted;
                            break;
                        case AccountType.RFCostOfSales:
                            @operating += model.SelectedPeriodBalance;
                            budgetOperating += model.Budgeted;
                            break;
                        case AccountType.RFExpense:
                            other += model.SelectedPeriodBalance;
                            budgetOther += model.Budgeted;
                            break;
                        case AccountType.RFOtherIncome:
                            expense += model.SelectedPeriodBalance;
                            budgetExpense += model.Budgeted;
                            break;
                        case AccountType.RFOtherExpense:
                            tax += model.SelectedPeriodBalance;
                            budgetTax += model.Budgeted;
                            break;
                    }
                }
            }

            // Gross is income minus cost of sales, operating subtracts expense, and net adds other
            // income and subtracts other expense.
            GrossProfit = income - @operating;
            OperatingProfit = GrossProfit - other;
            NetProfit = OperatingProfit + expense - tax;

            GrossBudgeted = budgetIncome - budgetOperating;
            OperatingBudgeted = GrossBudgeted - budgetOther;
            NetBudgeted = OperatingBudgeted + budgetExpense - budgetTax;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // StartDate and EndDate read the date filter, which on first access is built from the
            // current FROMDATE and TODATE values, so before any user change this writes the same
            // dates back.
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("LEVEL", Level);

            return DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            // Created once on first access and reused for every later call.
            get { return _primaryFilterView ?? (_primaryFilterView = new ProfitAndLossFilterRibbonView(this, false)); }
        }

        public ReportFiscalPeriodRangeFilter FilterFiscalDateRange
        {
            get
            {
                // Built once from the parameters at first access; later parameter changes do not
                // rebuild it, so the filter is the source of the dates from then on.
                if (_dateFilter == null)
                {
                    var dtFrom = GetReportParameter<DateTime>("FROMDATE", DateUtility.TodayForClient());
                    var dtTo = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

                    _dateFilter = new ReportFiscalPeriodRangeFilter(this, false, dtFrom, dtTo, this.PresumeReportIsSampling);
                    _dateFilter.ChangeLabel(RFStrings.DatedFrom);
                }
                return _dateFilter;
            }
        }

        public override IRibbonControl DateRangeFilterView { get { return FilterFiscalDateRange; } }
        public override IProfitAndLossReportFilterProperties FilterPropertyProvider { get { return _filterProperties ?? (_filterProperties = new ProfitAndLossBudgetFilterProperties()); } }
        public DateTime StartDate { get { return FilterFiscalDateRange.From; } }
        public DateTime EndDate { get { return FilterFiscalDateRange.To; } }
        public FinancialYearTypes FinancialYearType { get { return FilterFiscalDateRange.SelectedFinancialYearType; } }

        public decimal GrossBudgeted { get; private set; }
        public decimal OperatingBudgeted { get; private set; }
        public decimal NetBudgeted { get; private set; }

        /// <summary>
        /// Clears all four display cells, then fills them only for non-header rows, subtotal rows
        /// and headers whose Level equals the selected level, so other headers show blank amounts.
        /// Currency cells follow the RoundToWholeDollar setting, while the percentage is copied as
        /// is.
        /// </summary>
        private void PreSetModel(System.Collections.IEnumerable models, int selectedlevel)
        {
            foreach (RFProfitAndLossBudgetDataModel item in models)
            {
                item.ViewSelectedPeriodBalance = item.ViewBudgeted = item.ViewAmountDifference = item.ViewPercentageDifference = null;

                var isSubTotalModel = item is RFProfitAndLossBudgetSubTotalModel;

                if (!item.IsHeader || isSubTotalModel || item.Level == selectedlevel)
                {
                    item.ViewSelectedPeriodBalance = item.SelectedPeriodBalance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.ViewBudgeted = item.Budgeted.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.ViewAmountDifference = item.AmountDifference.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                    item.ViewPercentageDifference = item.PercentageDifference;
                }
            }
        }
    }
}
