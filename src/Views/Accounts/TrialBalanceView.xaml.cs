/*
 * Builds the trial balance report view on a shared report base, hiding placeholder rows and
 * computing group footer totals for period and year-to-date debit and credit. The constructor
 * wires the grid's row-loading event and the four footer calculations, and each calculation reads
 * the rounding flag from the typed data view model. Drilldown opens either an account window or a
 * transaction journal search, and IsCellDrilldownEnable repeats the same column and empty-value
 * checks so that only cells that can open something are offered.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Report.API.Layout.Decorators;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Report.API.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.UI.Model.Decorators.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.IAPI;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for TrialBalanceView.xaml
    /// </summary>
    public partial class TrialBalanceView : ReportView
    {
        /// <summary>
        /// Typed view of the base DataViewModel; the as-cast yields null when another view model
        /// type is bound, which SetBaseReportFields checks before use.
        /// </summary>
        TrialBalanceDataViewModel TBDataViewModel
        {
            get { return DataViewModel as TrialBalanceDataViewModel; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrialBalanceView"/> class.
        /// </summary>
        public TrialBalanceView()
        {
            // The named grid and footer elements exist only after InitializeComponent runs, so the
            // event wiring below must follow it.
            InitializeComponent();
            // Hides placeholder rows on screen; OnReportDataItemPrinting does the same for printed
            // output, so both need to change together.
            ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(ReportDataListView_LoadingRow);

            //group footer total line event handlers
            this.DebitFooter.Calc += new GroupFooterTextCalcEventHandler(DebitFooter_Calc);
            // Each footer gets its own handler, differing only in which amount (Debit, Credit,
            // YTDDebit or YTDCredit) it sums.
            this.CreditFooter.Calc += new GroupFooterTextCalcEventHandler(CreditFooter_Calc);

            this.YTDDebitFooter.Calc += new GroupFooterTextCalcEventHandler(YTDDebitFooter_Calc);
            this.YTDCreditFooter.Calc += new GroupFooterTextCalcEventHandler(YTDCreditFooter_Calc);
        }

        #region Data Binding

        /// <summary>
        /// Handles the LoadingRow event of the ReportDataListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.DataGridRowEventArgs"/> 
        /// instance containing the event data.</param>
        void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Only the placeholder type is collapsed; every other row keeps the visibility the
            // grid gives it.
            if (e.Row.Item is RFTrialBalanceEmptyDataModel)
            {
                e.Row.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Called when a report data item is being printed.
        /// </summary>
        /// <param name="pe">The <see cref="VALNEVIK.Huxley.RF.API.Reports.ViewModels.PrintingReportItemEventArgs"/> instance containing the event data.</param>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            // Collapsing the print container keeps placeholder items out of the printed page the
            // same way LoadingRow keeps them off the screen.
            if (pe.ReportDataItem is RFTrialBalanceEmptyDataModel)
            {
                pe.Container.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        void DebitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Stays null when the footer has no group, which selects the literal zero text below
            // instead of a formatted sum.
            decimal? total = null;
            if (e.Group != null)
            {
                // Every item in the group is cast to RFTrialBalanceDataModel before summing; for
                // example, debits of 100.25 and 50.50 give 150.75, which is then passed to
                // FormatCurrency.
                total = e.Group.Items.Cast<RFTrialBalanceDataModel>().Sum(a => a.Debit);
            }
            
            // The rounding flag chooses the zero fallback: "0" when rounding to whole dollars,
            // "0.00" otherwise, so a footer with no group matches the precision of the other
            // totals.
            if (this.TBDataViewModel.DataViewProperties.RoundToWholeDollar)
            {
                e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(
                    this.TBDataViewModel.DataViewProperties.RoundToWholeDollar) : "0";
            }
            else
            {
                e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(
                    this.TBDataViewModel.DataViewProperties.RoundToWholeDollar) : "0.00";
            }      
        }

        void CreditFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                // Same pattern as the debit footer, summing the Credit amounts of the group.
                total = e.Group.Items.Cast<RFTrialBalanceDataModel>().Sum(a => a.Credit);
            }

            if (this.TBDataViewModel.DataViewProperties.RoundToWholeDollar)
            {
                e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(
                    this.TBDataViewModel.DataViewProperties.RoundToWholeDollar) : "0";
            }
            else
            {
                e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(
                    this.TBDataViewModel.DataViewProperties.RoundToWholeDollar) : "0.00";
            }
        }

        void YTDDebitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                // Year-to-date debit total, summed from YTDDebit with the same null-group and
                // rounding handling.
                total = e.Group.Items.Cast<RFTrialBalanceDataModel>().Sum(a => a.YTDDebit);
            }

            if (this.TBDataViewModel.DataViewProperties.RoundToWholeDollar)
            {
                e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(
                    this.TBDataViewModel.DataViewProperties.RoundToWholeDollar) : "0";
            }
            else
            {
                e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(
                    this.TBDataViewModel.DataViewProperties.RoundToWholeDollar) : "0.00";
            }
        }

        void YTDCreditFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal? total = null;
            if (e.Group != null)
            {
                // Year-to-date credit total, summed from YTDCredit with the same null-group and
                // rounding handling.
                total = e.Group.Items.Cast<RFTrialBalanceDataModel>().Sum(a => a.YTDCredit);
            }

            if (this.TBDataViewModel.DataViewProperties.RoundToWholeDollar)
            {
                e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(
                    this.TBDataViewModel.DataViewProperties.RoundToWholeDollar) : "0";
            }
            else
            {
                e.CalculationOutput = total.HasValue ? total.Value.FormatCurrency(
                    this.TBDataViewModel.DataViewProperties.RoundToWholeDollar) : "0.00";
            }
        }

        /// <summary>
        /// Sets the base report fields.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (this.TBDataViewModel != null)
            {
                // The month-year date range field is set only when a fiscal period date is
                // selected; otherwise it is left as the base report set it.
                if (this.TBDataViewModel.FilterFiscalPeriod.SelectedDate.HasValue)
                {
                    SetReportDateRangeFieldMonthYear(
                       this.TBDataViewModel.FilterFiscalPeriod.SelectedDate.Value);
                }

                // The period 13 note is turned on for every P13Option except NotDisplayPL13.
                SetPeriod13Note(this.TBDataViewModel.P13Option != Period13Options.NotDisplayPL13);
            }
        }

        #endregion

        #region Drilldown

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string columnName;
            RFTrialBalanceDataModel dataModel;
            // Drilldown stops when the cell details cannot be resolved into a column name and a
            // trial balance row.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
            {
                return;
            }

            //show ui
            UIViewType uiType = UIViewType.None;
            object itemId = null;
            object[] additionalArgs = null;
            Type modelType = dataModel.GetType();

            // Account number and name cells open the account window for the row's Id, with no
            // extra arguments.
            if (columnName == "DisplayAccountNumber" || columnName == "AccountName")
            {
                uiType = UIViewType.Account;
                itemId = dataModel.Id;
            }
            else if (columnName == "DisplayDebit" || columnName == "DisplayCredit"
                || columnName == "DisplayYTDDebit" || columnName == "DisplayYTDCredit")
            {
                // An amount cell whose display text is empty has nothing to drill into, so it is
                // ignored; these checks match IsCellDrilldownEnable.
                if (columnName == "DisplayDebit" && string.IsNullOrEmpty(dataModel.DisplayDebit))
                {
                    return;
                }
                else if (columnName == "DisplayCredit" && string.IsNullOrEmpty(dataModel.DisplayCredit))
                {
                    return;
                }
                else if (columnName == "DisplayYTDDebit" && string.IsNullOrEmpty(dataModel.DisplayYTDDebit))
                {
                    return;
                }
                else if (columnName == "DisplayYTDCredit" && string.IsNullOrEmpty(dataModel.DisplayYTDCredit))
                {
                    return;
                }

                // For last-year figures the account window is opened in its LastYear load mode
                // instead of a journal search.
                if (this.TBDataViewModel.FilterFiscalPeriod.SelectedFinancialYearType
                    == FinancialYearTypes.LastYear)
                {
                    uiType = UIViewType.Account;
                    itemId = dataModel.Id;
                    additionalArgs = new object[] { AccountFormLoadType.LastYear };
                }
                else
                {
                    // For other years the amount opens a transaction journal search limited to
                    // this account.
                    uiType = UIViewType.TransactionJournal;
                    itemId = dataModel.Id;
                    // With no selected date there is no range to search, so the drilldown is cancelled.
                    if (!this.TBDataViewModel.FilterFiscalPeriod.SelectedDate.HasValue)
                    {
                        return;
                    }
                    DateTime date = this.TBDataViewModel.FilterFiscalPeriod.SelectedDate.Value;
                    FindTransactionsSearchFilter searchFilter =
                        new FindTransactionsSearchFilter();
                    searchFilter.AccountID = dataModel.Id;
                    // The search covers the month of the selected date up to that date; for
                    // example, a selected date of the 20th of a month searches from the 1st to the
                    // 20th of that month.
                    searchFilter.FromDate =
                        DateUtility.GetFirstDayOfThisMonth(date);
                    searchFilter.ToDate = date;
                    FindTransactionsType searchType =
                        FindTransactionsType.Journal;
                    // The filter and search type are passed in this order as the additional
                    // arguments for the journal window.
                    additionalArgs = new object[] { searchFilter, searchType };
                }
            }
            else
            {
                // Columns other than the account and four amount columns do not drill down.
                return;
            }

            // Every path that reaches this point has set uiType and itemId; the model type is
            // taken from the row's runtime type.
            RFDataViewModelFactory.ShowUIWindow(uiType, modelType,
                itemId, EditMode.View, additionalArgs);
        }

        /// <summary>
        /// Decides which cells are offered for drilldown, and must stay in step with the columns
        /// and empty-value checks in OnReportDrilldown.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Rows that are not RFTrialBalanceDataModel, including a null model, fall through to
            // false.
            RFTrialBalanceDataModel model = dataModel as RFTrialBalanceDataModel;
            if (model != null)
            {
                // Account number and name cells are always drillable for a trial balance row.
                if (columnName == "DisplayAccountNumber" || columnName == "AccountName")
                {
                    return true;
                }
                else if (columnName == "DisplayDebit")
                {
                    // Amount cells are drillable only when their formatted display text is not
                    // empty.
                    return !string.IsNullOrEmpty(model.DisplayDebit);
                }
                else if (columnName == "DisplayCredit")
                {
                    return !string.IsNullOrEmpty(model.DisplayCredit);
                }
                else if (columnName == "DisplayYTDDebit")
                {
                    return !string.IsNullOrEmpty(model.DisplayYTDDebit);
                }
                else if (columnName == "DisplayYTDCredit")
                {
                    return !string.IsNullOrEmpty(model.DisplayYTDCredit);
                }
            }

            // Any other column, or a row of another type, is not drillable.
            return false;
        }
        #endregion
    }
}
