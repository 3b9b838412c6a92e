/*
 * Drives the code-behind for a plain balance sheet report whose amounts sit in four level balance
 * columns. The constructor hooks row styling and two group footers, both of which write only under
 * the Asset group. After data loads, the four level columns are sized from the largest absolute
 * balance. Drilldown from the account name or a level balance cell opens an account window or a
 * transaction search. IsCellDrilldownEnable applies the same exclusions that OnReportDrilldown
 * checks before opening a window. The header shows a month-and-year "As of" line when the as-of
 * date is a month end, and the exact date otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using System.Linq;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.UI.Model.Entities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for BalanceSheetView.xaml
    /// </summary>
    public partial class BalanceSheetView : ReportView
    {
        /// <summary>
        /// Typed view of the base view model. It yields null when no view model is bound or when it
        /// is of another type.
        /// </summary>
        private BalanceSheetDataViewModel BSDataViewModel
        {
            get { return this.DataViewModel as BalanceSheetDataViewModel; }
        }

        #region "Designer and Class Initialisation"

        public BalanceSheetView()
            : base()
        {
            this.InitializeComponent();
            this.ReportDataListView.LoadingRow += new System.EventHandler<DataGridRowEventArgs>(this.ReportDataListView_LoadingRow);
            this.BSTextFooter.Calc += new GroupFooterTextCalcEventHandler(this.BSTextFooter_Calc);
            this.BSFooter.Calc += new GroupFooterTextCalcEventHandler(this.BSFooter_Calc);
        }

        /// <summary>
        /// Subtotal rows are recognised through the ISubTotal interface, and that test runs before
        /// the level test, so a level-1 subtotal gets a line rather than a gap.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            var dataModel = e.Row.Item as RFBalanceSheetDataModel;
            if (dataModel == null)
                return;

            if (dataModel is ISubTotal)
            {
                StyleHelper.Instance.DrawSubTotalLine(e.Row, dataModel.Level);
                return;
            }

            if (dataModel.Level == 1)
            {
                StyleHelper.Instance.InsertGroupGap(e.Row);
                return;
            }
        }

        #endregion

        protected override void OnReportDataLoadCompleted()
        {
            // The fallback of 0.1 gives column sizing a small non-zero amount when no rows were
            // loaded.
            decimal maximumAmount = 0.1m;
            if (this.BSDataViewModel.DataModels.Any())
            {
                // Uses the absolute value, so large negative balances widen the columns too. For
                // balances of -5000 and 1200 the maximum is 5000.
                maximumAmount = this.BSDataViewModel.DataModels.Max(model => Math.Abs(((RFBalanceSheetDataModel)model).Balance));
            }
            // All four level columns are sized from the same maximum, so they share one width.
            var reportColumns = new List<ReportColumn>() { this.Level1, this.Level2, this.Level3, this.Level4 };
            this.SizeColumnsToDataSize(maximumAmount, reportColumns, false);
        }

        #region IReportDataItemPrintingHandler

        /// <summary>
        /// Print-preview counterpart of the row styling. It is applied only to
        /// RFBalanceSheetSubTotalModel items printed into a Border container.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            if (pe.ReportDataItemType == ReportDataItemType.SubTotal)
            {
                if (pe.ReportDataItem is RFBalanceSheetSubTotalModel)
                {
                    var subTotal = pe.ReportDataItem as RFBalanceSheetSubTotalModel;
                    var border = pe.Container as System.Windows.Controls.Border;
                    if (border != null)
                    {
                        StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(border, subTotal.Level);
                    }
                }
            }
        }

        #endregion

        #region "Footers Event Call-backs"

        private void BSTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if ((BalanceSheetType)e.Group.Name == BalanceSheetType.Asset)
            {
                // The literal label is set only for the Asset group; other group footers stay
                // unset.
                e.CalculationOutput = "Net Assets";
            }
        }

        private void BSFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group == null)
                return;

            if ((BalanceSheetType)e.Group.Name == BalanceSheetType.Asset)
            {
                // The rounding flag is read from DataViewProperties each time the footer is
                // calculated rather than cached in a field.
                e.CalculationOutput = this.BSDataViewModel.NetAssets.FormatCurrency(this.BSDataViewModel.DataViewProperties.RoundToWholeDollar);
            }
        }

        #endregion

        #region ViewDrilldown

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            RFBalanceSheetDataModel balanceSheetDataModel = null;
            string columnName = string.Empty;

            // Unlike the budget analysis report, every account type is accepted here. A false
            // result cancels the drilldown.
            if (!BalanceSheetHelper.GetDrilldownCellDetails<RFBalanceSheetDataModel>
                    (this, drillDownArgs, AcceptableType.All,out columnName, out balanceSheetDataModel))
            {
                return;
            }

            UIViewType uiViewType = UIViewType.NONE;//default
            object[] createParams = null;

            var selectedId = balanceSheetDataModel.Id;
            var modelType = balanceSheetDataModel.GetType();
            if (columnName == "PaddedAccountName")
            {
                uiViewType = UIViewType.Account;
                if (balanceSheetDataModel is ISubTotal)
                {
                    // Subtotal rows pass a negated Id to the account window. For example, a
                    // subtotal with Id 42 opens with -42.
                    selectedId = selectedId * (-1);
                }
            }
            else if (columnName == "Level4Balance" || columnName == "Level3Balance" ||
                     columnName == "Level2Balance" || columnName == "Level1Balance")
            {
                // Subtotals, header rows and the default current-earnings account have no balance
                // drilldown.
                if (balanceSheetDataModel is ISubTotal ||
                    balanceSheetDataModel.IsHeader ||
                    RFDataViewModelFactory.DefaultCurrentEarningAccountId == balanceSheetDataModel.Id)
                {
                    return;
                }

                // A blank value in the clicked level column means there is nothing to drill into,
                // so the click is ignored.
                if (columnName == "Level4Balance" && string.IsNullOrEmpty(balanceSheetDataModel.Level4Balance))
                {
                    return;
                }

                if (columnName == "Level3Balance" && string.IsNullOrEmpty(balanceSheetDataModel.Level3Balance))
                {
                    return;
                }

                if (columnName == "Level2Balance" && string.IsNullOrEmpty(balanceSheetDataModel.Level2Balance))
                {
                    return;
                }

                if (columnName == "Level1Balance" && string.IsNullOrEmpty(balanceSheetDataModel.Level1Balance))
                {
                    return;
                }

                if (balanceSheetDataModel.IsHeader && balanceSheetDataModel.Level != BSDataViewModel.Level)
                {
                    return;
                }

                // For last year's figures the account window opens with the SystemAccount load
                // type instead of a transaction search.
                if (BSDataViewModel.DateFilter.SelectedFinancialYearType == FinancialYearTypes.LastYear)
                {
                    uiViewType = UIViewType.Account;
                    createParams = new object[] { AccountFormLoadType.SystemAccount};
                }
                else
                {
                    uiViewType = UIViewType.FindTransactionsEx;
                    // Searches from the first day of the as-of month through the as-of date. An
                    // as-of date on the 20th searches from the 1st through the 20th.
                    createParams = new object[] { new FindTransactionsSearchFilter()
                                                            {
                                                                AccountID = balanceSheetDataModel.Id,
                                                                FromDate = BSDataViewModel.AsOf.GetFirstDayOfThisMonth(),
                                                                ToDate = BSDataViewModel.AsOf,
                                                            }, FindTransactionsType.ByDateRange
                                                    };
                }
            }
            else
            {
                // Columns other than the account name and the four level balances open nothing.
                return;
            }

            RFDataViewModelFactory.ShowUIWindow(uiViewType,
                                                modelType,
                                                selectedId,
                                                EditMode.None,
                                                createParams);
        }

        /// <summary>
        /// Decides which cells are shown as clickable. The balance-column conditions repeat the
        /// exclusions in OnReportDrilldown, so a change to one should be made in the other as well.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var model = dataModel as RFBalanceSheetDataModel;
            if (model == null)
                return false;

            if (columnName == "PaddedAccountName")
            {
                // The account name is clickable on every balance sheet row, subtotals and headers
                // included.
                return true;
            }

            if (columnName == "Level4Balance" && !model.IsHeader && !string.IsNullOrEmpty(model.Level4Balance)
                && !(model is ISubTotal) &&
                    RFDataViewModelFactory.DefaultCurrentEarningAccountId != model.Id)
            {
                return true;
            }

            if (columnName == "Level3Balance" && !model.IsHeader && !string.IsNullOrEmpty(model.Level3Balance)
                && !(model is ISubTotal) &&
                    RFDataViewModelFactory.DefaultCurrentEarningAccountId != model.Id)
            {
                return true;
            }

            if (columnName == "Level2Balance" && !model.IsHeader && !string.IsNullOrEmpty(model.Level2Balance)
                && !(model is ISubTotal) &&
                    RFDataViewModelFactory.DefaultCurrentEarningAccountId != model.Id)
            {
                return true;
            }

            if (columnName == "Level1Balance" && !model.IsHeader && !string.IsNullOrEmpty(model.Level1Balance)
                && !(model is ISubTotal) &&
                    RFDataViewModelFactory.DefaultCurrentEarningAccountId != model.Id)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region "Protected"

        protected override void SetBaseReportFields()
        {
            if (this.BSDataViewModel != null)
            {
                // A month-end as-of date is shown as a month and year only. Any other date goes
                // through SetReportDateField.
                if (DateUtility.IsLastDayInMonth(this.BSDataViewModel.AsOf))
                {
                    ReportDateRangeField.Text = string.Format("As of {0:MMMM yyyy}", this.BSDataViewModel.AsOf);
                    ReportDateRangeField.Visibility = Visibility.Visible;
                }
                else
                {
                    this.SetReportDateField(this.BSDataViewModel.AsOf);
                }

                // The period 13 note shows whenever any period 13 option other than NoSelect is
                // selected.
                this.SetPeriod13Note(BSDataViewModel.SelectedPeriod13Option != Period13Options.NoSelect);
            }
        }
        
        #endregion
    }
}
