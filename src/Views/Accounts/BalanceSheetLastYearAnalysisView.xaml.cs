/*
 * Shows a balance sheet that compares this year's balances with last year's, styling subtotal and
 * level-1 rows and computing the net assets footers. Row styling happens both on screen through
 * the grid's LoadingRow event and in print preview through OnReportDataItemPrinting. The five
 * footer Calc handlers all route to DisplayNetAssets with a numeric code choosing which column's
 * text to produce. The rounding flag used by the footers is copied from the view model whenever
 * the data context changes, so the footers depend on that having happened first. Drilldowns go
 * through BalanceSheetHelper and open either the account editor or a transaction search depending
 * on the clicked column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Core.UI.Decorators;
using VALNEVIK.Huxley.RF.Core.UI.Decorators.DataGrid;
using VALNEVIK.Huxley.RF.Core.UI.Decorators.TextField;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.ViewModels.Account;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;
using System.Windows.Controls.Primitives;
using VALNEVIK.Huxley.RF.API.Core.General;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for BalanceSheetLastYearAnalysisView.xaml
    /// </summary>
    public partial class BalanceSheetLastYearAnalysisView : ReportView
    {
        #region private fields

        /// <summary>
        /// Cached from DataViewProperties in OnViewDataContextChanged and passed to every currency
        /// format in the footers.
        /// </summary>
        private bool roundToWholeDollar;

        #endregion

        #region constructors / destructor

        public BalanceSheetLastYearAnalysisView()
        {
            InitializeComponent();
            // Row styling is applied as each grid row is created.
            this.ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            BSTextFooter.Calc += BSTextFooter_Calc;
            BSFooter_Bal.Calc += BSFooter_Bal_Calc;
            BSFooter_Bgt.Calc += BSFooter_Bgt_Calc;
            BSFooter_AmtDiff.Calc += BSFooter_AmtDiff_Calc;
            BSFooter_PctDiff.Calc += BSFooter_PctDiff_Calc;
        }

        #endregion

        #region private properties
        private BalanceSheetLastYearAnalysisSummaryDataViewModel BSDataViewModel
        {
            get { return this.DataViewModel as BalanceSheetLastYearAnalysisSummaryDataViewModel; }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Rows that are not balance sheet comparison models get no extra styling.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var dataModel = e.Row.Item as RFBalanceSheetLastYearAnalysisSummaryDataModel;
            if (dataModel == null)
            {
                return;
            }

            if (dataModel is RFBalanceSheetLastYearAnalysisSummarySubTotalDataModel)
            {
                // Subtotal rows get a line drawn for their level; only non-subtotal level-1 rows
                // get the gap.
                StyleHelper.Instance.DrawSubTotalLine(e.Row, dataModel.Level);
            }
            else if (dataModel.Level == 1)
            {
                // insert gap between level1 accounts, for the style of report pdf and screen display
                StyleHelper.Instance.InsertGroupGap(e.Row);
            }
        }

        #endregion
        #region interface function

        /// <summary>
        /// Mirrors the on-screen subtotal line in print preview, but only when the printed row
        /// container is a Border.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            if (pe.ReportDataItemType == ReportDataItemType.Row)
            {
                if (pe.ReportDataItem is RFBalanceSheetLastYearAnalysisSummarySubTotalDataModel)
                {
                    var dataModel = pe.ReportDataItem as RFBalanceSheetLastYearAnalysisSummarySubTotalDataModel;

                    var element = pe.Container as Border;
                    if (element != null)
                    {
                        StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(element, dataModel.Level);
                    }
                }

            }
        }

        private void BSTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(0, e);
        }

        private void BSFooter_Bal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(2, e);
        }

        private void BSFooter_Bgt_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(3, e);
        }

        private void BSFooter_AmtDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(4, e);
        }

        private void BSFooter_PctDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            this.DisplayNetAssets(5, e);
        }

        /// <summary>
        /// Codes: 0 is the label, 2 this year's net assets, 3 last year's net assets, 4 this year
        /// minus last year, 5 the percentage difference between them.
        /// </summary>
        private void DisplayNetAssets(int displaying, GroupFooterTextCalcEventArgs e)
        {
            // Only the NetAssets group footer gets text; every other group footer is left as is.
            if (e.Group == null || (BalanceSheetType)e.Group.Name != BalanceSheetType.NetAssets)
            {
                return;
            }

            object footerText = null;

            switch (displaying)
            {
                case 0:
                    footerText = RFStrings.Report_Text_NetAssets;
                    break;
                case 2:
                    footerText = BSDataViewModel.NetAssets.FormatCurrency(
                        roundToWholeDollar);
                    break;
                case 3:
                    footerText = BSDataViewModel.NetAssetsLastYearBalance.FormatCurrency(
                        roundToWholeDollar);
                    break;
                case 4:
                    // The difference is this year minus last year, so 1000 now against 800 last
                    // year shows 200.
                    footerText = (BSDataViewModel.NetAssets - BSDataViewModel.NetAssetsLastYearBalance)
                        .FormatCurrency(roundToWholeDollar);
                    break;
                case 5:
                    // The percentage is not passed through FormatCurrency, so roundToWholeDollar
                    // does not affect it.
                    footerText = CalculationUtility.CalcPercentageDifference(BSDataViewModel.NetAssets,
                        BSDataViewModel.NetAssetsLastYearBalance);
                    break;
            }

            // An unrecognised code leaves footerText null, which is still written to the output.
            e.CalculationOutput = footerText;
        }

        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // Refreshes the rounding choice each time a new view model is attached, before the
            // footers are next calculated.
            this.roundToWholeDollar = this.BSDataViewModel.DataViewProperties.RoundToWholeDollar;
        }

        protected override void SetBaseReportFields()
        {
            // A null as-of date leaves the month-year heading unset.
            var dateAsOf = this.BSDataViewModel.AsOfDate;
            if (dateAsOf != null)
            {
                this.SetReportDateRangeFieldMonthYear(dateAsOf.Value);
            }
            base.SetBaseReportFields();

            // The period 13 note shows for every option except Exclude.
            this.SetPeriod13Note(BSDataViewModel.SelectedPeriod13Option !=
                                 VALNEVIK.Huxley.API.Enums.Period13Options.Exclude);
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string clmName;
            RFBalanceSheetLastYearAnalysisSummaryDataModel dataRecord;
            // Accepts only detail account rows; subtotal and header rows stop here.
            if (!BalanceSheetHelper.GetDrilldownCellDetails(this, drillDownArgs,
                AcceptableType.DetailAccount,
                out clmName, out dataRecord))
            {
                return;
            }

            // The default current earnings account opens nothing.
            if (RFDataViewModelFactory.DefaultCurrentEarningAccountId == dataRecord.Id)
            {
                return;
            }

            var huxleyViewType = UIViewType.EditUIWindowWithModal;
            object dataId = null;
            object[] parameters = null;
            var type = dataRecord.GetType();

            // Each supported column picks its own window type and parameters; any other column
            // ends without opening a window.
            switch (clmName)
            {
                case "PaddedAccountName":
                    huxleyViewType = UIViewType.EditUIWindowWithModal;
                    dataId = dataRecord.Id;
                    break;
                case "ViewThisYearBalance":
                    huxleyViewType = UIViewType.ShowTransactionSearchResultView;
                    dataId = dataRecord.Id;
                    var asOfDate = this.BSDataViewModel.AsOfDate.Value;

                    var tran = new FindTransactionsSearchFilter();
                    tran.AccountID = dataRecord.Id;
                    // The search covers the as-of month up to the as-of date, so an as-of date on
                    // the 15th gives the 1st through the 15th of that month.
                    tran.FromDate = asOfDate.GetFirstDayOfThisMonth();
                    tran.ToDate = asOfDate;
                    var tranType = FindTransactionsType.StateLedger;

                    parameters = new Object[] { tran, tranType };
                    break;
                case "ViewLastYearBalance":
                    huxleyViewType = UIViewType.EditUIWindowWithModal;
                    dataId = dataRecord.Id;
                    // Opens the same account editor as the name column, but asks it to load the
                    // last-year account view.
                    parameters =new Object[] { AccountFormLoadType.LastYearAccount };
                    break;
                default:
                    return;
            }

            RFDataViewModelFactory.ShowUIWindow(
                    huxleyViewType,
                    type,
                    dataId,
                    EditMode.View,
                    parameters);
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // The helper rejects header rows and the 3-9000 account; of the rest, only the three
            // columns OnReportDrilldown handles are enabled.
            if (!BalanceSheetHelper.IsCellDrilldownEnable(columnName, dataModel))
            {
                return false;
            }
            else if (columnName == "PaddedAccountName" ||
                     columnName == "ViewThisYearBalance" ||
                     columnName == "ViewLastYearBalance")
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
