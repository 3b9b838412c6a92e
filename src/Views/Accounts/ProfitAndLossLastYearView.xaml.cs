/*
 * Code-behind for a profit and loss report that compares the current financial year with the last
 * one. Grid rows and print items go through the same hide check in ProfitAndLossHelper. Subtotal
 * rows get a subtotal line and level-1 rows get a group gap. Five group-footer Calc handlers fill
 * the Gross, Operating and Net footers with a label, currency amounts for both years and
 * percentages of sales, all read from the data view model. The rounding flag used for currency is
 * refreshed only when the view model raises DataFiltersChanged, and that subscription is made when
 * the data context changes. A drilldown opens either an account form or a transaction search,
 * chosen by the clicked column and the selected financial year.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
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
    /// ProfitAndLossLastYearView.xaml 的交互逻辑
    /// </summary>
    public partial class ProfitAndLossLastYearView : ReportView
    {
        #region Fields

        /// <summary>
        /// Copied from DataViewProperties.RoundToWholeDollar on each DataFiltersChanged. Until the
        /// first such event it keeps its default of false, so footer amounts are formatted without
        /// rounding.
        /// </summary>
        bool roundToWholeDollar;

        #endregion

        #region Properties

        /// <summary>
        /// Yields null when DataViewModel is any other type. The footer, drilldown and data-context
        /// handlers below read it without a null check, so they expect this view model type.
        /// </summary>
        private ProfitAndLossLastYearDataViewModel PNLDataViewModel
        {
            get
            {
                return this.DataViewModel as ProfitAndLossLastYearDataViewModel;
            }
        }

        #endregion

        #region Constructors

        public ProfitAndLossLastYearView()
        {
            // The grid and footer components are created by InitializeComponent, so their events
            // can only be subscribed after it.
            this.InitializeComponent();
            //view events
            this.ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;
            //view component events
            this.ProfitTextFooter.Calc += ProfitTextFooter_Calc;
            // Each footer component raises Calc for every group footer, and its handler writes the
            // footer text into CalculationOutput.
            this.ProfiAndLostFooter_CurrentYear.Calc += ProfiAndLostFooter_CurrentYear_Calc;
            this.ProfiAndLostFooter_CurrentYearPercentOfSales.Calc += ProfiAndLostFooter_CurrentYearPercentOfSales_Calc;
            this.ProfiAndLostFooter_LastYear.Calc += ProfiAndLostFooter_LastYear_Calc;
            this.ProfiAndLostFooter_LastYearPercentOfSales.Calc += ProfiAndLostFooter_LastYearPercentOfSales_Calc;
        }

        #endregion

        #region View methods

        void ReportDataListView_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // Rows whose item is not a profit-and-loss model get no styling.
            var pldataModel = e.Row.Item as RFProfitAndLossLastYearDataModel;
            if (pldataModel == null)
            {
                return;
            }

         
            // A row that the helper reports as a header or footer to hide is collapsed and skips
            // all styling below.
            if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(this.PNLDataViewModel, pldataModel))
            {
                e.Row.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }


            if (pldataModel is RFProfitAndLossLastYearSubTotalModel) // subtotal datamodel, only draw sub total line on subTotal row, not for group footer
            {
                StyleHelper.Instance.DrawSubTotalLine(e.Row, pldataModel.Level);
            }
            else
            {
                // A non-subtotal row gets a group gap only at level 1; deeper levels are left as
                // they are.
                if (pldataModel.Level == 1)
                {
                    StyleHelper.Instance.InsertGroupGap(e.Row);
                }
            }
        }

        //Config border, solid line for sub total
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            // Only row items are handled. The hide check is the same one used in
            // ReportDataListView_LoadingRow, so the print preview hides the same rows as the grid.
            if (pe.ReportDataItemType == ReportDataItemType.Row)
            {

                var rowDataModel = pe.ReportDataItem as RFProfitAndLossLastYearDataModel;
                if (rowDataModel != null)
                {
                    if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(this.PNLDataViewModel, rowDataModel))
                    {
                        pe.Container.Visibility = System.Windows.Visibility.Collapsed;
                        return;
                    }
                }



                // The subtotal line is drawn only when the print container is a Border; any other
                // container keeps its default look.
                if (pe.ReportDataItem is RFProfitAndLossLastYearSubTotalModel)
                {
                    RFProfitAndLossLastYearSubTotalModel pnlData = pe.ReportDataItem as RFProfitAndLossLastYearSubTotalModel;
                    var border = pe.Container as System.Windows.Controls.Border;
                    if (border != null)
                    {
                        StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(border, pnlData.Level);
                    }
                }
            }
        }

        void ProfitTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            // Group.Name is cast to ProfitAndLossType, so footer groups are named by that enum.
            // Any group other than Gross, Operating or Net leaves CalculationOutput unchanged.
            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.Gross:
                    e.CalculationOutput = RFStrings.GrossProfit;
                    break;
                case ProfitAndLossType.Operating:
                    e.CalculationOutput = RFStrings.OperatingProfit;
                    break;
                case ProfitAndLossType.Net:
                    e.CalculationOutput = RFStrings.NetProfit_Loss;
                    break;
                default:
                    break;
            }
        }

        void ProfiAndLostFooter_CurrentYear_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.Gross:
                    // Amounts are formatted with the rounding flag as it was last copied on a
                    // filter change.
                    e.CalculationOutput = PNLDataViewModel.GrossProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.Operating:
                    e.CalculationOutput = PNLDataViewModel.OperatingProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.Net:
                    e.CalculationOutput = PNLDataViewModel.NetProfit.FormatCurrency(roundToWholeDollar);
                    break;
                default:
                    break;
            }
        }

        void ProfiAndLostFooter_CurrentYearPercentOfSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.Gross:
                    // All three current-year percentages use CurrentYearTotalSales as the base.
                    // For example, a gross profit of 250 and sales of 1000 are passed as
                    // CalcPercentage(250, 1000).
                    e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.GrossProfit, PNLDataViewModel.CurrentYearTotalSales);
                    break;
                case ProfitAndLossType.Operating:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.OperatingProfit, PNLDataViewModel.CurrentYearTotalSales);
                    break;
                case ProfitAndLossType.Net:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.NetProfit, PNLDataViewModel.CurrentYearTotalSales);
                    break;
                default:
                    break;
            }
        }

        void ProfiAndLostFooter_LastYear_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.Gross:
                    e.CalculationOutput = PNLDataViewModel.LastYearGrossProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.Operating:
                    e.CalculationOutput = PNLDataViewModel.LastYearOperatingProfit.FormatCurrency(roundToWholeDollar);
                    break;
                case ProfitAndLossType.Net:
                    e.CalculationOutput = PNLDataViewModel.LastYearNetProfit.FormatCurrency(roundToWholeDollar);
                    break;
                default:
                    break;
            }
        }

        void ProfiAndLostFooter_LastYearPercentOfSales_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            // Unlike the other footer handlers, this one first lets the helper decide whether the
            // footer group is hidden, and it returns with no output when the group is hidden.
            if (ProfitAndLossHelper.AutoHandleHideFooterGroup(this.PNLDataViewModel, e))
            {
                return;
            }

            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.Gross:
                    // Last-year profits are measured against LastYearTotalSales, not the current
                    // year's sales.
                    e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.LastYearGrossProfit, PNLDataViewModel.LastYearTotalSales);
                    break;
                case ProfitAndLossType.Operating:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.LastYearOperatingProfit, PNLDataViewModel.LastYearTotalSales);
                    break;
                case ProfitAndLossType.Net:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(PNLDataViewModel.LastYearNetProfit, PNLDataViewModel.LastYearTotalSales);
                    break;
                default:
                    break;
            }
        }


        protected override void OnViewDataContextChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The base call runs first. The subscription below reads PNLDataViewModel, which comes
            // from the new data context.
            base.OnViewDataContextChanged(e);

            PNLDataViewModel.DataFiltersChanged += (sender, fe) =>
                {
                    // The flag is read again on every filter change, so the next footer
                    // calculation uses the current rounding setting.
                    roundToWholeDollar = PNLDataViewModel.DataViewProperties.RoundToWholeDollar;
                };
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {

                RFProfitAndLossLastYearDataModel pnlData = null;
                string propertyName = string.Empty;

                // The helper succeeds only for cells that resolve to a detail account. A false
                // result stops the drilldown, so pnlData is set whenever the code below runs.
                var isOk = ProfitAndLossHelper.GetDrilldownCellDetails<RFProfitAndLossLastYearDataModel>(this, drillDownArgs, AcceptableType.DetailAccount, out propertyName, out pnlData);

                //cell can't caculate account id
                if (!isOk)
                {
                    return;
                }

                var uiType = UIViewType.None;
                object[] arguments = null;

                // The account-name column opens the account form with no extra arguments.
                if (propertyName == "PaddedAccountName")
                {
                    uiType = UIViewType.AccountForm;
                }
                else if (propertyName == "ViewCurrentYearBalance")
                {
                    // Header rows are not detail accounts, so clicking a balance on them opens
                    // nothing.
                    if (pnlData.IsHeader) // not a detail data
                    {
                        return;
                    }

                    // The current-year column opens the account form when last year is selected;
                    // for this year, or a year the year combo does not offer (Unknown), it opens a
                    // transaction search over the report's start and end dates instead.
                    switch (this.PNLDataViewModel.FinancialYearType)
                    {
                        case FinancialYearTypes.LastYear:
                            uiType = UIViewType.AccountForm;
                            break;
                        case FinancialYearTypes.ThisYear:
                        case FinancialYearTypes.Unknown:
                            uiType = UIViewType.FindTransaction;

                            // The search covers the row's account between the report's start and
                            // end dates, and it opens directly as a search result.
                            var searchFilters = new VALNEVIK.Huxley.UI.Model.Facades.FindTransactions.FindTransactionsSearchFilter();
                            searchFilters.AccountID = pnlData.Id;
                            searchFilters.FromDate = this.PNLDataViewModel.StartDate;
                            searchFilters.ToDate = this.PNLDataViewModel.EndDate;
                            arguments = new object[] { searchFilters, FindTransactionsType.SearchResult };
                            break;
                        // Any other year type opens nothing.
                        default:
                            return;
                    }

                }
                else if (propertyName == "ViewLastYearBalance")
                {
                    // Header rows are skipped here too, matching the current-year column.
                    if (pnlData.IsHeader) // not a detail data
                    {
                        return;
                    }

                    // The last-year column always opens the account form loaded for last year,
                    // whatever financial year is selected.
                    uiType = UIViewType.AccountForm;
                    arguments = new object[] { AccountFormLoadType.LastYear };
                }
                else
                {
                    // Clicks on any other column open nothing.
                    return;
                }


                // The row's Id is passed as the account id, and every drilldown opens in Edit mode
                // with the chosen view type and arguments.
                VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(
                                                        uiType,
                                                        typeof(VALNEVIK.Huxley.API.Entities.IAccount),
                                                        pnlData.Id,
                                                        VALNEVIK.Huxley.UI.API.Base.EditMode.Edit,
                                                        arguments);
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // The shared helper check runs first; a false result rejects the cell before the model
            // is cast below.
            if (!ProfitAndLossHelper.IsCellDrilldownEnable(columnName, dataModel))
            {
                return false;
            }

            // not a data cell
            var parentData = dataModel as RFProfitAndLossBaseDataModel;
            // Header rows are never drillable, which agrees with the IsHeader checks in
            // OnReportDrilldown.
            if (parentData.IsHeader)
            {
                return false;
            }

            // Only the three columns that OnReportDrilldown acts on are drillable; a column added
            // to one method also needs adding to the other.
            if (columnName == "PaddedAccountName" || columnName == "ViewCurrentYearBalance" || columnName == "ViewLastYearBalance")
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null)
            {
                // The report header shows the view model's date range.
                this.SetReportDateRangeField(this.PNLDataViewModel.StartDate, this.PNLDataViewModel.EndDate);

                // The period-13 note is shown whenever any period-13 option other than None is
                // selected.
                this.SetPeriod13Note(this.PNLDataViewModel.SelectedPeriod13Option != Period13Options.None);
            }
        }
        
        private void OnPreSeparatePages(object sender, PreSeparatePagesRoutedEventArgs e)
        {
            // Page separation for printing is handed entirely to the shared profit-and-loss
            // helper.
            ProfitAndLossHelper.OnPreSeparatePages(e);
        }
        #endregion
    }
}
