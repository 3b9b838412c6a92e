/*
 * Code-behind for a profit and loss budget report view that compares actual amounts against
 * budgeted ones. Grid rows are collapsed or styled as they load, and the print path applies the
 * same hide and subtotal-border rules through ProfitAndLossHelper. Footers for the Income,
 * MoreIncome and Tax groups are filled by per-cell calculation handlers. These read the gross,
 * operating and net totals from the report's data view model and format them with a
 * round-to-whole-dollar flag, which is refreshed whenever the model's filters change. Drilldown on
 * a detail account cell opens an account, register or budget window depending on the column.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Utilities;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for ProfitAndLossBudgetView.xaml
    /// </summary>
    public partial class ProfitAndLossBudgetView : ReportView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProfitAndLossBudgetView"/> class.
        /// </summary>
        public ProfitAndLossBudgetView()
        {
            // Handlers are attached after InitializeComponent because the named grid and footer
            // elements are only assigned once the XAML has loaded.
            InitializeComponent();

            ReportDataListView.LoadingRow += ReportDataListView_LoadingRow;

            // The group footers have five cells: a label plus four amount cells, and each amount
            // cell is routed to ShowSubTotalItem with its own column code.
            PLTextFooter.Calc += PLTextFooter_Calc;
            PLFooter_Bal.Calc += PLFooter_Bal_Calc;
            PLFooter_Bgt.Calc += PLFooter_Bgt_Calc;
            PLFooter_AmtDiff.Calc += PLFooter_AmtDiff_Calc;
            PLFooter_PctDiff.Calc += PLFooter_PctDiff_Calc;
        }

        #region -Fields

        /// <summary>
        /// Passed to every currency format in the footers; it stays false until the data view model
        /// raises DataFiltersChanged.
        /// </summary>
        private bool roundToWholeDollar;

        #endregion

        #region -Private Properties

        /// <summary>
        /// Casts the base view model and yields null for any other view model type, which
        /// SetBaseReportFields checks for.
        /// </summary>
        private ProfitAndLossBudgetDataViewModel RptDataViewModel
        {
            get { return DataViewModel as ProfitAndLossBudgetDataViewModel; }
        }
        #endregion

        #region -Private Methods

        /// <summary>
        /// Supplies the footer label for the three summary groups. Any other defined group gets a
        /// null label, and groups that are not profit and loss types are left untouched.
        /// </summary>
        private void PLTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (!IsProfitAndLossType(e.Group)) return;
            string totalName = null;
            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.Income:
                    totalName = RFStrings.GrossProfit;
                    break;
                case ProfitAndLossType.MoreIncome:
                    totalName = RFStrings.OperatingProfit;
                    break;
                case ProfitAndLossType.Tax:
                    totalName = RFStrings.NetProfit_Loss;
                    break;
            }
            e.CalculationOutput = totalName;
        }


        private void PLFooter_Bal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            ShowSubTotalItem(2, e);
        }

        private void PLFooter_Bgt_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            ShowSubTotalItem(3, e);
        }

        private void PLFooter_AmtDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            ShowSubTotalItem(4, e);
        }

        private void PLFooter_PctDiff_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            ShowSubTotalItem(5, e);
        }


        /// <summary>
        /// Computes one amount cell of a summary footer. The group picks the actual and budget
        /// pair, and displaying picks the column: 2 actual, 3 budget, 4 actual minus budget, 5
        /// percentage difference. For example, in the Income footer with GrossProfit 1200 and
        /// GrossBudgeted 1000, code 4 outputs 200 formatted as currency. Codes outside 2 to 5
        /// output null.
        /// </summary>
        private void ShowSubTotalItem(int displaying, GroupFooterTextCalcEventArgs e)
        {
            if (!IsProfitAndLossType(e.Group)) return;
            // When the helper has collapsed the footer's grid it returns true, and no amount is
            // written.
            if (ProfitAndLossHelper.AutoHandleHideFooterGroup(RptDataViewModel, e)) return;

            // A defined group other than the three listed leaves both amounts at zero.
            decimal actualAmount = 0;
            decimal budgetAmount = 0;
            switch ((ProfitAndLossType)e.Group.Name)
            {
                case ProfitAndLossType.Income:
                    actualAmount = RptDataViewModel.GrossProfit;
                    budgetAmount = RptDataViewModel.GrossBudgeted;
                    break;
                case ProfitAndLossType.MoreIncome:
                    actualAmount = RptDataViewModel.OperatingProfit;
                    budgetAmount = RptDataViewModel.OperatingBudgeted;
                    break;
                case ProfitAndLossType.Tax:
                    actualAmount = RptDataViewModel.NetProfit;
                    budgetAmount = RptDataViewModel.NetBudgeted;
                    break;
            }

            object calcResult = null;
            switch (displaying)
            {
                case 2:
                    calcResult = actualAmount.FormatCurrency(roundToWholeDollar);
                    break;
                case 3:
                    calcResult = budgetAmount.FormatCurrency(roundToWholeDollar);
                    break;
                case 4:
                    calcResult = (actualAmount - budgetAmount).FormatCurrency(roundToWholeDollar);
                    break;
                case 5:
                    // The percentage column does not go through the currency formatter, so the
                    // rounding flag does not apply to it.
                    calcResult = CalculationUtility.CalcPercentageDifference(actualAmount, budgetAmount);
                    break;
            }

            e.CalculationOutput = calcResult;
        }

        /// <summary>
        /// True only for a non-null group whose Name is a defined ProfitAndLossType value, which
        /// guards the casts in the footer handlers.
        /// </summary>
        private bool IsProfitAndLossType(CollectionViewGroup @group)
        {
            return @group != null && Enum.IsDefined(typeof(ProfitAndLossType), @group.Name);
        }

        /// <summary>
        /// Styles each grid row as it is created. Rows the helper marks as hidden are collapsed and
        /// get no further styling. Level-1 headers get a gap above the group, and subtotal rows get
        /// a line drawn for their level.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var dataRecord = e.Row.Item as RFProfitAndLossBudgetDataModel;
            if (dataRecord != null)
            {
                if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(RptDataViewModel, dataRecord))
                {
                    e.Row.Visibility = Visibility.Collapsed;
                    return;
                }

                // A subtotal record also passes the cast to the budget data model, so it is told
                // apart here.
                bool isSubTotal = dataRecord is RFProfitAndLossBudgetSubTotalModel;
                if (dataRecord.IsHeader && !isSubTotal && dataRecord.Level == 1)
                {
                    StyleHelper.Instance.InsertGroupGap(e.Row);                    
                }

                if (isSubTotal)
                {
                    StyleHelper.Instance.DrawSubTotalLine(e.Row, dataRecord.Level);
                }
            }
        }
           
        #endregion

        #region -Public Methods

        /// <summary>
        /// Print-preview counterpart to ReportDataListView_LoadingRow: it applies the same hide
        /// rule to row containers and draws the subtotal border only when the container is a
        /// Border. Items that are not rows are left as they are.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            if (pe.ReportDataItemType == ReportDataItemType.Row)
            {
                // Collapsed header or footer which is not required by business rule
                var dataRecord = pe.ReportDataItem as RFProfitAndLossBudgetDataModel;
                if (dataRecord != null)
                {
                    if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(RptDataViewModel, dataRecord))
                    {
                        pe.Container.Visibility = Visibility.Collapsed;
                        return;
                    }
                }

                // Draw border line at sub total amount cell
                var subTotalModel = pe.ReportDataItem as RFProfitAndLossBudgetSubTotalModel;
                if (subTotalModel != null)
                {
                    var container = pe.Container as Border;
                    if (container != null)
                    {
                        StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(container, subTotalModel.Level);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the base handler first, then subscribes to the view model's filter changes so that
        /// roundToWholeDollar follows its RoundToWholeDollar setting.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnViewDataContextChanged(e);
            RptDataViewModel.DataFiltersChanged += (sender, fe) =>
            {
                roundToWholeDollar = RptDataViewModel.DataViewProperties.RoundToWholeDollar;
            };
        }

        /// <summary>
        /// Fills the report's date range header from the view model's start and end dates, and
        /// skips this when there is no matching view model.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (RptDataViewModel == null) return;
            SetReportDateRangeField(RptDataViewModel.StartDate, RptDataViewModel.EndDate);
        }

        /// <summary>
        /// Opens a window for a drilled-down detail account cell. Header, subtotal and non-record
        /// drilldowns are rejected by the helper because only DetailAccount is accepted. The column
        /// name chooses the window, and any other column opens nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string clmNm;
            RFProfitAndLossBudgetDataModel dataRecord;
            
            if (!ProfitAndLossHelper.GetDrilldownCellDetails<RFProfitAndLossBudgetDataModel>(this, drillDownArgs, AcceptableType.DetailAccount,
                out clmNm, out dataRecord)) return;

            UIViewType viewType = UIViewType.None;
            object paramOfID = null;
            object[] paramArray = null;
            var givenObjectType = dataRecord.GetType();
            switch (clmNm)
            {
                case "PaddedAccountName":
                    viewType = UIViewType.AccountView;
                    paramOfID = dataRecord.Id;
                    break;
                // The register opens on the account's transactions, limited to the report's start
                // and end dates.
                case "ViewSelectedPeriodBalance":
                    viewType = UIViewType.RegisterView;
                    paramOfID = dataRecord.Id;
                    FindTransactionsSearchFilter filter = new FindTransactionsSearchFilter
                    {
                        AccountID = dataRecord.Id,
                        FromDate = RptDataViewModel.StartDate,
                        ToDate = RptDataViewModel.EndDate
                    };
                    FindTransactionsType accountTransaction = FindTransactionsType.AccountTransactions;
                    paramArray = new object[] { filter, accountTransaction };
                    break;
                // The budget view needs a financial year; a year type other than this year or next
                // year returns without opening anything.
                case "ViewBudgeted":
                    viewType = UIViewType.BudgetView;
                    paramOfID = dataRecord.Id;
                    BudgetFinancialYear selectedBudget;
                    switch (RptDataViewModel.FinancialYearType)
                    {
                        case FinancialYearTypes.ThisYear:
                            selectedBudget = BudgetFinancialYear.ThisFinancialYear;
                            break;
                        case FinancialYearTypes.NextYear:
                            selectedBudget = BudgetFinancialYear.NextFinancialYear;
                            break;
                        default:
                            return;
                    }
                        
                    var allBudgetPassingData = new Dictionary<string, object>();
                    allBudgetPassingData.Add("sender", this.GetType().Name);//To be Sure that drilldowned page can pass "Back To" Navigation to Report Viewer
                    allBudgetPassingData.Add("BudgetFinancialYear", selectedBudget);
                    allBudgetPassingData.Add("SystemAccountType", SystemAccountType.ProfitAndLoss);

                    paramArray = new object[] { allBudgetPassingData };
                    break;
                default:
                    return;
            }

            // The object type passed is the record's runtime type, together with the account Id
            // and Edit mode.
            RFDataViewModelFactory.ShowUIWindow(viewType, givenObjectType, paramOfID, EditMode.Edit, paramArray);
        }

        /// <summary>
        /// A cell is drillable only when the record is a profit and loss record that is neither a
        /// subtotal nor a header, and the column is one of the three that OnReportDrilldown
        /// handles.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            //Common rule
            if (!ProfitAndLossHelper.IsCellDrilldownEnable(columnName, dataModel)) return false;

            //Business rule
            var destinationRecord = dataModel as RFProfitAndLossBaseDataModel;
            if (destinationRecord != null)
            {
                if (destinationRecord.IsHeader)
                    return false;
            }

            if (columnName == "PaddedAccountName" || columnName == "ViewSelectedPeriodBalance" || columnName == "ViewBudgeted")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Page-separation handler that defers to the helper, which cancels separation when the
        /// page's data context is the Tax group.
        /// </summary>
        private void OnPreSeparatePages(object sender, PreSeparatePagesRoutedEventArgs e)
        {
            ProfitAndLossHelper.OnPreSeparatePages(e);    
        }

        #endregion

    }
}
