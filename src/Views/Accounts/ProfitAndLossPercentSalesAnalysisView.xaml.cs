/*
 * Runs a WPF report view that lists profit-and-loss rows and shows gross, operating and net profit
 * figures against sales, building on a ReportView base. The constructor wires the data grid's
 * LoadingRow event and the Calc events of seven footer controls to handlers in this class. Every
 * handler reads its figures through the typed ProfitAndLossPercentSalesAnalysisDataViewModel
 * accessor, which casts the base DataViewModel. Footer handlers switch on the group's Name, cast
 * to ProfitAndLossType, to pick which profit figure and sales total to pass on. Row hiding and
 * drill-down cell checks go through ProfitAndLossHelper, so the on-screen grid and the print path
 * hide the same rows.
 */
#region UsingDirectives

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for ProfitAndLossPercentSalesAnalysisView.xaml
    /// </summary>
    public partial class ProfitAndLossPercentSalesAnalysisView : ReportView
    {
        #region Properties

        /// <summary>
        /// Gets the profit and loss percent sales analysis data view model.
        /// </summary>
        /// <value>
        /// The profit and loss percent sales analysis data view model.
        /// </value>
        private ProfitAndLossPercentSalesAnalysisDataViewModel ProfitAndLossPercentSalesAnalysisDataViewModel
        {
            // The as-cast gives null when DataViewModel is unset or of another type. The footer
            // handlers below use the result without a null check, so a
            // ProfitAndLossPercentSalesAnalysisDataViewModel must be assigned before any footer is
            // calculated.
            get { return DataViewModel as ProfitAndLossPercentSalesAnalysisDataViewModel; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="ProfitAndLossPercentSalesAnalysisView"/> class.
        /// </summary>
        public ProfitAndLossPercentSalesAnalysisView()
        {
            // InitializeComponent has to run first because it creates the named XAML elements used
            // below; before this call ReportDataListView and the footer fields are null, and
            // subscribing would throw.
            this.InitializeComponent();

            this.ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // ProfitTextFooter gives the text label for each group footer, while the remaining
            // footers give the matching percentage columns for that same group.
            this.ProfitTextFooter.Calc += ProfitTextFooter_Calc;
            this.ProfiAndLostFooter_SelectedPeriod.Calc += ProfiAndLostFooter_SelectedPeriod_Calc;
            this.ProfiAndLostFooter_Budgeted.Calc += ProfiAndLostFooter_Budgeted_Calc;
            this.ProfiAndLostFooter_ThisYearDiff.Calc += ProfiAndLostFooter_ThisYearDiff_Calc;
            // SelPeriod is wired to the same handler as SelectedPeriod, so both footers show the
            // identical selected-period result; give it its own handler if the two columns must
            // differ.
            this.ProfiAndLostFooter_SelPeriod.Calc += ProfiAndLostFooter_SelectedPeriod_Calc;
            this.ProfiAndLostFooter_LastYear.Calc += ProfiAndLostFooter_LastYear_Calc;
            this.ProfiAndLostFooter_LastYearDiff.Calc += ProfiAndLostFooter_LastYearDiff_Calc;
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// Handles the LoadingRow event of the ReportDataListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DataGridRowEventArgs"/> instance containing the event data.</param>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows bound to items of any other type fail the cast and are left with default
            // styling.
            RFProfitAndLossPercentSalesAnalysisDataModel dataModel = e.Row.Item as RFProfitAndLossPercentSalesAnalysisDataModel;

            if (dataModel == null)
            {
                return;
            }

            // The helper decides from the view model and the row whether this is a header or
            // footer row that must be hidden; a collapsed row returns at once and gets no further
            // styling.
            if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(ProfitAndLossPercentSalesAnalysisDataViewModel, dataModel))
            {
                e.Row.Visibility = Visibility.Collapsed;
                return;
            }

            // The subtotal test comes before the level test, so a level-1 subtotal row gets a
            // subtotal line drawn for its level and never a group gap.
            if (dataModel is RFProfitAndLossPercentSalesAnalysisSubTotalModel)
            {
                StyleHelper.Instance.DrawSubTotalLine(e.Row, dataModel.Level);
            }

            else if (dataModel.Level == 1)
            {
                // Only plain level-1 rows get a gap, which separates the top-level groups in the
                // grid.
                StyleHelper.Instance.InsertGroupGap(e.Row);
            }
        }

        /// <summary>
        /// Called when report data item printing.
        /// </summary>
        /// <param name="pe">The pe.</param>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            // Mirrors the grid's LoadingRow logic for printing so print preview hides and styles
            // the same rows; items of any other ReportDataItemType are printed without changes.
            if ((pe.ReportDataItemType == ReportDataItemType.ROW))
            {
                RFProfitAndLossPercentSalesAnalysisDataModel dataModel = pe.ReportDataItem as RFProfitAndLossPercentSalesAnalysisDataModel;

                // The null check sits inside the condition because a non-matching item must still
                // reach the subtotal test below rather than returning early.
                if (dataModel != null && ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(ProfitAndLossPercentSalesAnalysisDataViewModel, dataModel))
                {
                    pe.Container.Visibility = System.Windows.Visibility.Collapsed;
                    return;
                }

                if (pe.ReportDataItem is RFProfitAndLossPercentSalesAnalysisSubTotalModel)
                {
                    RFProfitAndLossPercentSalesAnalysisSubTotalModel subTotalModel = pe.ReportDataItem as RFProfitAndLossPercentSalesAnalysisSubTotalModel;
                    // The subtotal line is drawn only when the print container is a Border; any
                    // other container kind prints the subtotal row without the line.
                    var border = pe.Container as System.Windows.Controls.Border;
                    if (border != null)
                    {
                        StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(border, subTotalModel.Level);
                    }
                }
            }
        }

        #endregion 

        #region Calc

        /// <summary>
        /// Handles the Calc event of the ProfitTextFooter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void ProfitTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Calc can fire with no group; returning leaves CalculationOutput untouched, so the
            // footer shows whatever the control defaults to.
            if (e.Group == null)
            {
                return;
            }

            // The group Name is cast straight to ProfitAndLossType; groups that map to any other
            // member fall through to default and get no text.
            ProfitAndLossType profitAndLossType = (ProfitAndLossType)e.Group.Name;
            switch (profitAndLossType)
            {
                case ProfitAndLossType.GrossProfit:
                    // Labels come from the localized resource strings, so the footer text follows
                    // the current UI language.
                    e.CalculationOutput = VALNEVIK.Huxley.RF.Resources.Languages.RFStrings.GrossProfit;
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = VALNEVIK.Huxley.RF.Resources.Languages.RFStrings.OperatingProfit;
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = VALNEVIK.Huxley.RF.Resources.Languages.RFStrings.NetProfit_Loss;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Calc event of the ProfiAndLostFooter_SelectedPeriod control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void ProfiAndLostFooter_SelectedPeriod_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            ProfitAndLossType profitAndLossType = (ProfitAndLossType)e.Group.Name;
            switch (profitAndLossType)
            {
                case ProfitAndLossType.GrossProfit:
                    // Selected-period footers use CalcNormalPercentage, while the budget and
                    // last-year footers use CalcPercentage; keep that split when adding cases. For
                    // a GrossProfit group, GrossProfit is passed with SelectedPeriodTotalSales.
                    e.CalculationOutput = CalculationUtility.CalcNormalPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.GrossProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = CalculationUtility.CalcNormalPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.OperatingProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales);
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = CalculationUtility.CalcNormalPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.NetProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Calc event of the ProfiAndLostFooter_Budgeted control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void ProfiAndLostFooter_Budgeted_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            ProfitAndLossType profitAndLossType = (ProfitAndLossType)e.Group.Name;
            switch (profitAndLossType)
            {
                case ProfitAndLossType.GrossProfit:
                    // Each budgeted case pairs the budgeted profit of the group's type with
                    // BudgetedTotalSales, so the three rows share the same sales figure.
                    e.CalculationOutput = CalculationUtility.CalcPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedGrossProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedTotalSales);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedOperatingProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedTotalSales);
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedNetProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedTotalSales);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Calc event of the ProfiAndLostFooter_ThisYearDiff control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void ProfiAndLostFooter_ThisYearDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            ProfitAndLossType profitAndLossType = (ProfitAndLossType)e.Group.Name;
            switch (profitAndLossType)
            {
                case ProfitAndLossType.GrossProfit:
                    // Four figures go in as two pairs: the actual profit with selected-period
                    // sales, then the budgeted profit with budgeted sales. Swapping the pairs
                    // would reverse the comparison.
                    e.CalculationOutput = CalculationUtility.CalcPercentageByGroup(ProfitAndLossPercentSalesAnalysisDataViewModel.GrossProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedGrossProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedTotalSales);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    // Same pairing as the gross case, with operating profit in place of gross
                    // profit in both pairs.
                    e.CalculationOutput = CalculationUtility.CalcPercentageByGroup(ProfitAndLossPercentSalesAnalysisDataViewModel.OperatingProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedOperatingProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedTotalSales); 
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentageByGroup(ProfitAndLossPercentSalesAnalysisDataViewModel.NetProfit,
                    ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales,
                    ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedNetProfit,
                    ProfitAndLossPercentSalesAnalysisDataViewModel.BudgetedTotalSales); 
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Calc event of the ProfiAndLostFooter_LastYear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void ProfiAndLostFooter_LastYear_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            ProfitAndLossType profitAndLossType = (ProfitAndLossType)e.Group.Name;
            switch (profitAndLossType)
            {
                case ProfitAndLossType.GrossProfit:
                    // Last-year footers pair each last-year profit with LastYearTotalSales, using
                    // the same CalcPercentage as the budget column.
                    e.CalculationOutput = CalculationUtility.CalcPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearGrossProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearTotalSales);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearOperatingProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearTotalSales);
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentage(ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearNetProfit, ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearTotalSales);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Calc event of the ProfiAndLostFooter_LastYearDiff control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void ProfiAndLostFooter_LastYearDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
            {
                return;
            }

            // This is the only footer handler that consults AutoHandleHideFooterGroup; when it
            // returns true the handler stops and sets no output of its own.
            if (ProfitAndLossHelper.AutoHandleHideFooterGroup(ProfitAndLossPercentSalesAnalysisDataViewModel, e))
            {
                return;
            }

            ProfitAndLossType profitAndLossType = (ProfitAndLossType)e.Group.Name;
            switch (profitAndLossType)
            {
                case ProfitAndLossType.GrossProfit:
                    // Same shape as the this-year comparison, but the second pair is last year's
                    // profit and sales instead of the budget, so the result compares the selected
                    // period with last year.
                    e.CalculationOutput = CalculationUtility.CalcPercentageByGroup(ProfitAndLossPercentSalesAnalysisDataViewModel.GrossProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearGrossProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearTotalSales);
                    break;
                case ProfitAndLossType.OperatingProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentageByGroup(ProfitAndLossPercentSalesAnalysisDataViewModel.OperatingProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearOperatingProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearTotalSales);
                
                    break;
                case ProfitAndLossType.NetProfit:
                    e.CalculationOutput = CalculationUtility.CalcPercentageByGroup(ProfitAndLossPercentSalesAnalysisDataViewModel.NetProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriodTotalSales,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearNetProfit,
                     ProfitAndLossPercentSalesAnalysisDataViewModel.LastYearTotalSales);
                
                    break;
                default:
                    break;
            }
        }
        #endregion


        #region Drill-down
        /// <summary>
        /// Called when report drilldown.
        /// </summary>
        /// <param name="drillDownArgs">The <see cref="ReportDrilldownEventArgs"/> instance containing the event data.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // Only data-record drill-downs whose arguments are the record-specific type are
            // handled; column or group drill-downs are ignored.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFProfitAndLossPercentSalesAnalysisDataModel profitAndLossPercentSalesAnalysisDataModel = null;

                // The helper checks that the clicked cell belongs to a header or detail account
                // row, then returns the cell's column key and its row model; a false result ends
                // the drill-down with nothing opened.
                string drilldownCellKey = string.Empty;
                //Judge whether the drilled down cell is a valid cell, if it is, get its name.
                if (!ProfitAndLossHelper.GetDrilldownCellDetails(this, drillDownArgs, AcceptableType.HeaderAccount | AcceptableType.DetailAccount, out drilldownCellKey, out profitAndLossPercentSalesAnalysisDataModel))
                {
                    return;
                }

                //Get the UI type according to the drilled down cell.
                VALNEVIK.Huxley.UI.API.Base.UIViewType uiType = Huxley.UI.API.Base.UIViewType.AccountEntry;

                object[] paras = null;
                // Only the PaddedAccountName column opens a window, and it opens AccountList;
                // every other key returns, so no window is ever opened with the AccountEntry
                // default, and paras stays null.
                if (drilldownCellKey == "PaddedAccountName")
                {
                    uiType = Huxley.UI.API.Base.UIViewType.AccountList;
                }
                else
                {
                    return;
                }

                // Opens the chosen window read-only in View mode for the IAccount whose Id comes
                // from the clicked row.
                RFDataViewModelFactory.ShowUIWindow(uiType, typeof(IAccount), profitAndLossPercentSalesAnalysisDataModel.Id, Huxley.UI.API.Base.EditMode.View, paras);
            }
        }
        #endregion

        #region cell drill-down.
        /// <summary>
        /// Determines whether [is cell drilldown enable] [the specified column name].
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="dataModel">The data model.</param>
        /// <returns>
        ///   <c>true</c> if [is cell drilldown enable] [the specified column name]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // The shared helper check runs first; a column passes only if the helper allows it and
            // it is PaddedAccountName. This must stay in step with OnReportDrilldown, which acts
            // on that column alone.
            if (!ProfitAndLossHelper.IsCellDrilldownEnable(columnName, dataModel))
            {
                return false;
            }

            if (columnName == "PaddedAccountName")
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Sets the base report fields.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // With no data view model the date range and period-13 note are left as they are.
            if (DataViewModel != null)
            {
                //Set the Date Ranges.
                SetReportDateRangeField(ProfitAndLossPercentSalesAnalysisDataViewModel.StartDate, ProfitAndLossPercentSalesAnalysisDataViewModel.EndDate);

                //Set the period13.
                if (ProfitAndLossPercentSalesAnalysisDataViewModel.SelectedPeriod13Option == VALNEVIK.Huxley.API.Enums.Period13Options.IncrementedInFirstPeriod)
                {
                    // IncrementedInFirstPeriod passes false to SetPeriod13Note; every other
                    // period-13 option passes true.
                    SetPeriod13Note(false);
                }
                else
                {
                    SetPeriod13Note(true);
                }
            }
        }

        /// <summary>
        /// Forwards the pre-page-separation event to the shared profit-and-loss helper, which
        /// handles page splitting the same way for all the profit-and-loss reports that call it.
        /// </summary>
        private void OnPreSeparatePages(object sender, PreSeparatePagesRoutedEventArgs e)
        {
            ProfitAndLossHelper.OnPreSeparatePages(e);
        }
    }
}
