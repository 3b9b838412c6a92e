/*
 * Code-behind for a WPF profit-and-loss report that sets this year against last year. It styles
 * grid rows and print-preview items, fills the group footer cells and opens account or transaction
 * windows when a cell is drilled into. The footer cells get a label, the this-year and last-year
 * totals, their difference and a percentage difference. Footer handlers read totals from the data
 * view model behind DataViewModel and format them with roundToWholeDollar. That flag is refreshed
 * only by the DataFiltersChanged handler, which OnViewDataContextChanged subscribes. Both the
 * on-screen grid and the printed output ask ProfitAndLossHelper.AutoHandleHideHeaderOrFooter
 * whether a record is hidden, so they drop the same records.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for ProfitAndLossLastYearAnalysisView.xaml
    /// </summary>
    public partial class ProfitAndLossLastYearAnalysisView
    {
        #region constructor and fields
        /// <summary>
        /// Set only in OnDataFiltersChanged from DataViewProperties.RoundToWholeDollar. Until the
        /// first filter change it keeps its default false, and every footer passes false to
        /// FormatCurrency.
        /// </summary>
        private bool roundToWholeDollar;

        /// <summary>
        /// The data view model whose DataFiltersChanged event this view is currently subscribed to.
        /// </summary>
        private ProfitAndLossLastYearAnalysisDataViewModel subscribedDataViewModel;

        /// <summary>
        /// Null whenever DataViewModel is absent or is not this report's data view model type.
        /// </summary>
        private ProfitAndLossLastYearAnalysisDataViewModel ProfitAndLossLastYearAnalysisDataViewModel => DataViewModel as ProfitAndLossLastYearAnalysisDataViewModel;

        public ProfitAndLossLastYearAnalysisView()
        {
            InitializeComponent();
            // Each handler here is attached once, when the view is built; the XAML components must
            // exist, so this must follow InitializeComponent.
            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // Each footer component raises Calc per group and reads back e.CalculationOutput. The
            // five handlers below fill the label, this-year, last-year, amount-difference and
            // percent-difference cells.
            ProfitTextFooter.Calc += ProfitTextFooter_Calc;
            ProfiAndLostFooter_ThisYear.Calc += ProfiAndLostFooter_ThisYear_Calc;
            ProfiAndLostFooter_LastYear.Calc += ProfiAndLostFooter_LastYear_Calc;
            ProfiAndLostFooter_AmtDiff.Calc += ProfiAndLostFooter_AmtDiff_Calc;
            ProfiAndLostFooter_PctDiff.Calc += ProfiAndLostFooter_PctDiff_Calc;
        }
        #endregion

        #region events

        #region DataListView Event
    /// <summary>
    /// Styles each grid row as it loads, and the order of checks matters. The hide check runs
    /// first, so hidden subtotals are never styled. Subtotal rows get a line and return early, so
    /// they never receive a group gap. Only remaining level-1 rows get a gap, e.g. a level-1 header
    /// gets a gap but a level-2 detail row gets nothing.
    /// </summary>
    private  void ReportDataListView_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Rows whose item is not this report's data model, such as placeholder rows, are left
            // untouched.
            var dataRow = e.Row.Item as RFProfitAndLossLastYearAnalysisDataModel;
            if (dataRow == null)
            {
                return;
            }

            if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(ProfitAndLossLastYearAnalysisDataViewModel, dataRow))
            {
                // Hidden rows are collapsed rather than removed from the item source.
                e.Row.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            if (dataRow is RFProfitAndLossLastYearAnalysisSubTotalModel)
            {
                StyleHelper.Instance.DrawSubTotalLine(e.Row, dataRow.Level);
                return;
            }

            if (dataRow.Level == 1)
            {
                StyleHelper.Instance.InsertGroupGap(e.Row);
            }
        }
        #endregion

        #region Print Report
        /// <summary>
        /// Print-preview counterpart of the LoadingRow handler; items other than records or
        /// subtotals pass through unchanged.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            if (pe.ReportDataItemType != ReportDataItemType.RecordOrSubTotal)
            {
                return;
            }

            var record = pe.ReportDataItem as RFProfitAndLossLastYearAnalysisDataModel;
            // A null record skips the hide check; the subtotal check below then fails too, so
            // nothing is done.
            if (record != null && ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(ProfitAndLossLastYearAnalysisDataViewModel, record))
            {
                pe.Container.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            
            if (pe.ReportDataItem is RFProfitAndLossLastYearAnalysisSubTotalModel)
            {
                var subTotalRecord = pe.ReportDataItem as RFProfitAndLossLastYearAnalysisSubTotalModel;
                var border = pe.Container as System.Windows.Controls.Border;

                // The subtotal line is drawn only when the print container is a Border; other
                // container types are left as they are.
                if (border != null)
                {
                    StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(border, subTotalRecord.Level);
                }
            }
        }
        #endregion

        #region footer
        /// <summary>
        /// The group name is cast to ProfitAndLossType. Any group other than the three profit types
        /// leaves CalculationOutput as it was.
        /// </summary>
        private void ProfitTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            switch (((ProfitAndLossType) e.Group.Name))
            {
                case ProfitAndLossType.TradingProfit:
                    e.CalculationOutput = RFStrings.GrossProfit;
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = RFStrings.OperatingProfit;
                    break;
                case ProfitAndLossType.NetProft:
                    e.CalculationOutput = RFStrings.NetProfit_Loss;
                    break;
            }
        }

        /// <summary>
        /// Current-period totals come straight from the data view model's GrossProfit,
        /// OperatingProfit and NetProfit, formatted with the last applied rounding flag.
        /// </summary>
        private void ProfiAndLostFooter_ThisYear_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            switch (((ProfitAndLossType) e.Group.Name))
            {
                case ProfitAndLossType.TradingProfit:
                    e.CalculationOutput = ProfitAndLossLastYearAnalysisDataViewModel.GrossProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = ProfitAndLossLastYearAnalysisDataViewModel.OperatingProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.NetProft:
                    e.CalculationOutput = ProfitAndLossLastYearAnalysisDataViewModel.NetProfit.FormatCurrency(roundToWholeDollar);
                    break;
            }
        }

        private void ProfiAndLostFooter_LastYear_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            switch (((ProfitAndLossType) e.Group.Name))
            {
                case ProfitAndLossType.TradingProfit:
                    e.CalculationOutput = ProfitAndLossLastYearAnalysisDataViewModel.LastYearGrossProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = ProfitAndLossLastYearAnalysisDataViewModel.LastYearOperatingProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.NetProft:
                    e.CalculationOutput = ProfitAndLossLastYearAnalysisDataViewModel.LastYearNetProfit.FormatCurrency(roundToWholeDollar);
                    break;
            }
        }


        /// <summary>
        /// This year minus last year, then formatted; e.g. gross profit 1200 against 1000 shows
        /// 200, and 800 against 1000 shows -200 in FormatCurrency's style.
        /// </summary>
        private void ProfiAndLostFooter_AmtDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            switch (((ProfitAndLossType) e.Group.Name))
            {
                case ProfitAndLossType.TradingProfit:
                    e.CalculationOutput = (ProfitAndLossLastYearAnalysisDataViewModel.GrossProfit - ProfitAndLossLastYearAnalysisDataViewModel.LastYearGrossProfit).FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = (ProfitAndLossLastYearAnalysisDataViewModel.OperatingProfit - ProfitAndLossLastYearAnalysisDataViewModel.LastYearOperatingProfit).FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.NetProft:
                    e.CalculationOutput = (ProfitAndLossLastYearAnalysisDataViewModel.NetProfit - ProfitAndLossLastYearAnalysisDataViewModel.LastYearNetProfit).FormatCurrency(roundToWholeDollar);
                    break;
            }
        }

        /// <summary>
        /// Only this footer consults AutoHandleHideFooterGroup. When it returns true, the
        /// percentage cell keeps whatever output the helper left and the switch is skipped.
        /// </summary>
        private void ProfiAndLostFooter_PctDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            if (ProfitAndLossHelper.AutoHandleHideFooterGroup(ProfitAndLossLastYearAnalysisDataViewModel, e))
            {
                return;
            }

            switch (((ProfitAndLossType) e.Group.Name))
            {
                case ProfitAndLossType.TradingProfit:
                    // Arguments are passed current first and last year second, the same order as
                    // the amount difference.
                    e.CalculationOutput = CalculationUtility.CalcPercentageDifference(ProfitAndLossLastYearAnalysisDataViewModel.GrossProfit, ProfitAndLossLastYearAnalysisDataViewModel.LastYearGrossProfit);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentageDifference(ProfitAndLossLastYearAnalysisDataViewModel.OperatingProfit, ProfitAndLossLastYearAnalysisDataViewModel.LastYearOperatingProfit);
                    break;
                case ProfitAndLossType.NetProft:
                    e.CalculationOutput = CalculationUtility.CalcPercentageDifference(ProfitAndLossLastYearAnalysisDataViewModel.NetProfit, ProfitAndLossLastYearAnalysisDataViewModel.LastYearNetProfit);
                    break;
            }
        }

        #endregion

        #region Drilldown Event
        /// <summary>
        /// Handles only data-record drilldowns whose args are the record-specific type. Summary or
        /// header-band drilldowns return at once.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                !(drillDownArgs is ReportDataRecordDrilldownEventArgs))
            {
                return;
            }

            RFProfitAndLossLastYearAnalysisDataModel account = null;
            string columnName = string.Empty;
            // The helper accepts header and detail accounts and resolves both the clicked column
            // name and the row's account; on false nothing opens.
            if (ProfitAndLossHelper.GetDrilldownCellDetails(this, drillDownArgs, AcceptableType.HeaderAccount | AcceptableType.DetailAccount, out columnName,
                out account) == false)
            {
                return;
            }
            
            var viewType = UIViewType.None;
            object[] args = null;

            switch (columnName)
            {
                // Clicking the account name opens the account window, for header and detail
                // accounts alike.
                case "PaddedAccountName":
                    viewType = UIViewType.Account;
                    break;
                // For the current-year balance, header accounts open nothing. Detail accounts open
                // a transaction search for that account limited to the report's
                // StartDate..EndDate.
                case "ViewCurrentYearBalance":
                {
                    if (account.IsHeader)
                    {
                        return;
                    }

                    viewType = UIViewType.FindTransactions;
                    var filter = new FindTransactionsSearchFilter
                    {
                        AccountID = account.Id,
                        FromDate = ProfitAndLossLastYearAnalysisDataViewModel.StartDate, 
                        ToDate = ProfitAndLossLastYearAnalysisDataViewModel.EndDate
                    };
                    args = new object[] { filter, FindTransactionsType.Account };
                    break;
                }
                // The last-year balance opens the account window in register mode, not a dated
                // transaction search.
                case "ViewLastYearBalance":
                {
                    if (account.IsHeader)
                    {
                        return;
                    }                   
                    viewType = UIViewType.Account;
                    args = new object[] {AccountFormLoadType.AccountRegister};
                    break;
                }
                // Any other column opens nothing, so viewType never reaches ShowUIWindow as None.
                default:
                    return;
            }

            // Every branch opens the window for IAccount with the row's account Id in Update mode;
            // args is null for the account-name case.
            RFDataViewModelFactory.ShowUIWindow(viewType, typeof(IAccount), account.Id, EditMode.Update, args);
        }
 
        /// <summary>
        /// Decides which cells act as drilldown links and should stay in step with the columns
        /// OnReportDrilldown handles. The shared helper can veto first. The account name is always
        /// enabled, the two balance columns only on non-header rows, and every other column is
        /// disabled.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            if (ProfitAndLossHelper.IsCellDrilldownEnable(columnName, dataModel) == false)
            {
                return false;
            }

            var record = dataModel as RFProfitAndLossBaseDataModel;

            switch (columnName)
            {
                case "PaddedAccountName":
                {
                    return true;
                }
                case "ViewCurrentYearBalance":
                case "ViewLastYearBalance":
                {
                    // record comes from an as-cast, so this line relies on the helper having
                    // passed only profit-and-loss models.
                    if (record.IsHeader == false)
                    {
                        return true;
                    }
                    break;
                }
            }
            return false;
        }
        #endregion

        #endregion

        #region methods
        protected override void OnViewDataContextChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);

            // The rounding flag is only copied when filters change, so footers use the last
            // applied setting rather than reading it live. Only the current data view model stays
            // subscribed when the data context changes.
            if (subscribedDataViewModel != null)
            {
                // Detaching the previous view model stops it from overwriting the rounding flag
                // after the context has moved on.
                subscribedDataViewModel.DataFiltersChanged -= OnDataFiltersChanged;
            }

            // When the new context is not this report's data view model this becomes null and
            // nothing is subscribed.
            subscribedDataViewModel = ProfitAndLossLastYearAnalysisDataViewModel;
            if (subscribedDataViewModel != null)
            {
                subscribedDataViewModel.DataFiltersChanged += OnDataFiltersChanged;
            }
        }

        private void OnDataFiltersChanged(object sender, System.EventArgs fe)
        {
            // Reads from the subscribed view model rather than the sender, so the value always
            // comes from the current context.
            roundToWholeDollar = subscribedDataViewModel.DataViewProperties.RoundToWholeDollar;
        }

        /// <summary>
        /// Fills the shared report header. The date range comes from StartDate..EndDate, and the
        /// period-13 note is shown for every option except Include.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (DataViewModel == null)
            {
                return;
            }

            SetReportDateRangeField(ProfitAndLossLastYearAnalysisDataViewModel.StartDate, ProfitAndLossLastYearAnalysisDataViewModel.EndDate);
            SetPeriod13Note(ProfitAndLossLastYearAnalysisDataViewModel.SelectedPeriod13Option != Period13Options.Include);
        }

        /// <summary>
        /// Passes page-separation events to the helper, which works on the event args itself.
        /// </summary>
        private void OnPreSeparatePages(object sender, PreSeparatePagesRoutedEventArgs e)
        {
            ProfitAndLossHelper.OnPreSeparatePages(e);
        }
        #endregion
    }
}
