/*
 * Backs a balance-sheet budget analysis report that compares actual and budgeted balances for a
 * fiscal period. GetDataModels loads the rows for the "PERIOD" parameter, computes net assets and
 * group subtotals, and then fills each row's display strings. The rows are shown at the detail
 * depth given by the "LEVEL" parameter. The fiscal-period filter, the filter properties and the
 * ribbon view are each created on first access. GetDataParameters writes the filter selections
 * back into the parameter collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Report.API;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Transactions.Dialogs.RibbonServices.Views;
using VALNEVIK.Huxley.Utilities;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using VALNEVIK.Huxley.API.CommonUI.RowDibTemplateView;
using VALNEVIK.Huxley.RF.Core.Presentation.Command;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    /// <summary>
    /// Closes the generic balance-sheet filter properties over the budget-analysis row model, so
    /// FilterPropertyProvider can create a concrete instance; it adds no members of its own.
    /// </summary>
    [Serializable()]
    public class BalanceSheetBudgetAnalysisFilterProperties : BalanceSheetFilterProperties<RFBalanceSheetBudgetAnalysisDataModel>
    {
    }

    public class BalanceSheetBudgetAnalysisDataViewModel : BalanceSheetBaseDataViewModel<RFBalanceSheetBudgetAnalysisDataModel>
    {
        #region Fields

        private ReportFiscalPeriodFilter _FilterFiscalPeriod;
        private BalanceSheetBudgetAnalysisFilterProperties _FilterPropertyProvider;

        /// <summary>
        /// Starting date for the fiscal-period filter. It is read only when FilterFiscalPeriod is
        /// first built, so any change must happen before that first access.
        /// </summary>
        private DateTime asOfDate = DateUtility.TodayForClient.Invoke();
        private BalanceSheetFilterRibbonView _BalanceSheetFilterRibbonView;

        #endregion
        public BalanceSheetBudgetAnalysisDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // A sampling report skips parameter reading, so the filter opens on the client's
            // current date.
            if (PresumeReportIsSampling)
                return;

            // A supplied "PERIOD" parameter overrides today's date as the filter's starting point.
            if (dataParameters != null && dataParameters.ContainsKey("PERIOD"))
            {
                asOfDate = GetReportParameter<DateTime>("PERIOD");
            }

        }

        #region Properties

        /// <summary>
        /// Set by CalculateNetAssets on each load from the budgeted amounts of the first asset and
        /// liability header rows.
        /// </summary>
        public decimal NetAssetsBudgeted { get; protected set; }

        #endregion

        #region Data

        /// <summary>
        /// The order matters here: net assets and subtotals are computed before DoCalculations
        /// formats the strings, so subtotal rows show their computed amounts. The returned
        /// collection holds the same row objects that DoCalculations then updates.
        /// </summary>
        protected override ObservableCollection<RFBalanceSheetBudgetAnalysisDataModel> GetDataModels(RFDataParameterCollection parameters)
        {
            var fiscalPeriodDate = GetReportParameter<DateTime>("PERIOD");
            // The period-13 option passed here is the fixed ShowBothEditResults value, not
            // SelectedPeriod13Option.
            var models = RFDataViewModelFactory.GetBalanceSheetBudgetAnalysisViewModels(fiscalPeriodDate, Period13Options.ShowBothEditResults).ToList();
            CalculateNetAssets(models);
            CalculateGroupTotal<RFBalanceSheetBudgetAnalysisSubTotalDataModel>(models);
            var modelCollection = new ObservableCollection<RFBalanceSheetBudgetAnalysisDataModel>(models);
            DoCalculations(models);
            return modelCollection;
        }

        private void DoCalculations(IEnumerable<RFBalanceSheetBudgetAnalysisDataModel> models)
        {
            // With no "LEVEL" parameter, header rows at level 4 are the ones that show amounts.
            var selectedLevel = GetReportParameter<int>("LEVEL", 4);

            models.ForEach(x => modifiedModelLine(x, selectedLevel));
        }

        /// <summary>
        /// Clears all four display strings first, so a row that does not qualify is shown blank
        /// rather than keeping text from an earlier load.
        /// </summary>
        private void modifiedModelLine(RFBalanceSheetBudgetAnalysisDataModel model, int selectedLevel)
        {
            var roundToWholeDollar = DataViewProperties.RoundToWholeDollar;
            model.ViewBalance = String.Empty;
            model.ViewBudgeted = String.Empty;
            model.ViewAmountDifference = String.Empty;
            model.ViewPercentageDifference = String.Empty;

            var IsSubTotal = model is RFBalanceSheetBudgetAnalysisSubTotalDataModel;

            // Amounts are shown for detail rows, for subtotal rows and for header rows at the
            // selected level. For example, with level 4, a header at level 2 stays blank while a
            // header at level 4 shows its balance, budget and differences.
            if (model.IsHeader == false || IsSubTotal || model.Level == selectedLevel)
            {
                model.ViewBalance = model.Balance.FormatCurrency(roundToWholeDollar);
                model.ViewBudgeted = model.Budgeted.FormatCurrency(roundToWholeDollar);
                model.ViewAmountDifference = model.AmountDifference.FormatCurrency(roundToWholeDollar);
                model.ViewPercentageDifference = model.PercentageDifference;
            }
        }

        private void CalculateNetAssets(IEnumerable<RFBalanceSheetBudgetAnalysisDataModel> models)
        {
            // Sorting by Id makes First below pick the lowest-Id header of each type. If no header
            // of a type exists, its amounts stay at zero.
            var orderedModels = models.OrderBy(a => a.Id);

            decimal Assets = 0, AssetsBudgeted = 0, Liabilities = 0, LiabilitiesBudgeted = 0;

            var assetMdl = orderedModels.Where(mdl => mdl.IsHeader && mdl.AccountType == AccountType.Asset);
            if (assetMdl.Any())
            {
                var asset = assetMdl.First();
                Assets = asset.Balance;
                AssetsBudgeted = asset.Budgeted;
            }
            var liabilitiesMdl = orderedModels.Where(mdl => mdl.IsHeader && mdl.AccountType == AccountType.Liability);
            if (liabilitiesMdl.Any())
            {
                var liabilitiesmodel = liabilitiesMdl.First();
                Liabilities = liabilitiesmodel.Balance;
                LiabilitiesBudgeted = liabilitiesmodel.Budgeted;
            }

            // Example: an asset header with balance 500 and a liability header with 200 give
            // NetAssets 300. With no liability header, the result is 500.
            NetAssets = Assets - Liabilities;
            NetAssetsBudgeted = AssetsBudgeted - LiabilitiesBudgeted;
        }

        public override IRibbonControl DateRangeFilterView { get { return FilterFiscalPeriod; } }

        public ReportFiscalPeriodFilter FilterFiscalPeriod
        {
            get
            {
                if (_FilterFiscalPeriod == null)
                {
                    // Built once with asOfDate and the sampling flag. Later changes to asOfDate do
                    // not reach an existing filter.
                    _FilterFiscalPeriod = new ReportFiscalPeriodFilter(this, false);
                    _FilterFiscalPeriod.InitializeFiscalPeriod(asOfDate, PresumeReportIsSampling);
                }
                return _FilterFiscalPeriod;
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Reading FilterFiscalPeriod here creates the filter if it does not exist yet, so its
            // SelectedDate then comes from asOfDate.
            SetReportParameter("PERIOD", FilterFiscalPeriod.SelectedDate);
            SetReportParameter("13OPTION", SelectedPeriod13Option);
            SetReportParameter("LEVEL", Level);

            return DataParameters;
        }

        #endregion

        #region UI

        public override IBalanceSheetReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_FilterPropertyProvider == null)
                {
                    _FilterPropertyProvider = new BalanceSheetBudgetAnalysisFilterProperties();
                }
                return _FilterPropertyProvider;
            }
        }

        /// <summary>
        /// Created on first use and shared as PrimaryFiltersRibbonView.
        /// </summary>
        private BalanceSheetFilterRibbonView BalanceSheetFilterRibbonView
        {
            get
            {
                if (_BalanceSheetFilterRibbonView == null)
                {
                    _BalanceSheetFilterRibbonView = new BalanceSheetFilterRibbonView(this, false);
                }

                return _BalanceSheetFilterRibbonView;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return BalanceSheetFilterRibbonView;
            }
        }

        #endregion
    }
}
