/*
 * Code-behind for a general ledger summary report grouped by category. It shows the date range,
 * fills a debit and a credit net activity footer, and opens account, transaction or category
 * windows on drilldown. The two footer handlers share _totalDebit and _totalCredit, but only the
 * debit handler computes them. The debit footer must therefore be calculated before the credit
 * footer, or the credit text will not match the same group.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.API.Implementation.API;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.API.BOL.ProfitEstimating;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Details.Summary;

namespace VALNEVIK.Huxley.RF.Reports.Views.Categories
{
    /// <summary>
    /// Interaction logic for CategoriesGeneralLedgerSummaryView.xaml
    /// </summary>
    public partial class CategoriesGeneralLedgerSummaryView : ReportView
    {
        /// <summary>
        /// Both totals are rebuilt by totalNetActivityDebit_Calc and read by
        /// totalNetActivityCredit_Calc.
        /// </summary>
        private decimal _totalDebit = 0;
        private decimal _totalCredit = 0;

        /// <summary>
        /// Returns null when the base view model is of another type, which makes
        /// SetBaseReportFields skip all of its work.
        /// </summary>
        protected CategoriesGeneralLedgerSummaryDataViewModel DataViewModel
        {
            get { return base.DataViewModel as CategoriesGeneralLedgerSummaryDataViewModel; }
        }

        public CategoriesGeneralLedgerSummaryView()
            : base()
        {
            InitializeComponent();
            this.totalNetActivityDebit.Calc += new GroupFooterTextCalcEventHandler(totalNetActivityDebit_Calc);
            this.totalNetActivityCredit.Calc += new GroupFooterTextCalcEventHandler(totalNetActivityCredit_Calc);
        }

        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel == null) return;
            
            this.ReportDateRangeField.Visibility = Visibility.Visible;
            string strFrom = DataViewModel.DateRangeFilter.From.HasValue ? DataViewModel.DateRangeFilter.From.Value.ToShortDateString() : string.Empty;
            string strTo = DataViewModel.DateRangeFilter.To.HasValue ? DataViewModel.DateRangeFilter.To.Value.ToShortDateString() : string.Empty;
            this.ReportDateRangeField.Text = string.Format("{0} To {1}", strFrom, strTo);

            SetPeriod13Note(DataViewModel.Has13PeriodTransaction);
        }

        /// <summary>
        /// Prints whatever credit total the last debit footer call left, or zero formatted as
        /// currency if none has run yet.
        /// </summary>
        void totalNetActivityCredit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = _totalCredit.ToString("c");
        }

        /// <summary>
        /// Walks two levels: each item of e.Group is a CollectionViewGroup whose items are summary
        /// rows, and every row's debit and credit are summed without rounding. For example, rows
        /// with debits of 100 and 40 and a credit of 25 give 140.00 and 25.00.
        /// </summary>
        void totalNetActivityDebit_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var testGroup = e.Group;
            // Both totals are cleared first so that a footer call does not add onto an earlier
            // group.
            _totalDebit = 0;
            _totalCredit = 0;
            foreach (var item in testGroup.Items)
            {
                foreach (var group in ((CollectionViewGroup)item).Items)
                {
                    _totalDebit += ((RFCategoriesGeneralLedgerSummaryDataModel)group).debit;
                    _totalCredit += ((RFCategoriesGeneralLedgerSummaryDataModel)group).credit;
                }
                
            }
            e.CalculationOutput = _totalDebit.ToString("c");
        }
     
        /// <summary>
        /// Account number and name cells are clickable only when they have text, and the five
        /// amount columns are clickable for any summary row. Every other column, and any row that
        /// is not a summary row, is not clickable.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var generalLedgerSummaryModel = dataModel as RFCategoriesGeneralLedgerSummaryDataModel;
            if (generalLedgerSummaryModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "DisplayAccountNumber":
                case "AccountName":
                case "netActivity":
                case "beginningBalance":
                case "debit":
                case "credit":
                case "endingBalance":
                    if (
                     (columnName == "DisplayAccountNumber" && string.IsNullOrEmpty(generalLedgerSummaryModel.DisplayAccountNumber)) ||
                     (columnName == "AccountName" && string.IsNullOrEmpty(generalLedgerSummaryModel.AccountName))
                )
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            return true;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            RFCategoriesGeneralLedgerSummaryDataModel dataModel = null;
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord)
            {
                var dataRecordDrilldownArgs = drillDownArgs as ReportDataRecordDrilldownEventArgs;
                if (dataRecordDrilldownArgs != null)
                {
                    string hitCell = string.Empty;
                    if (!GetDrilldownCellDetails<RFCategoriesGeneralLedgerSummaryDataModel>(drillDownArgs, out hitCell, out dataModel))
                    {
                        return;
                    }

                    // accountId comes from the row's Id and is used only by the amount columns.
                    // The account columns pass AccountId instead.
                    int accountId = dataModel.Id;

                    var openWindowParam = UIViewType.None;
                    object[] modelData = null;
                    switch (hitCell)
                    {
                        case "DisplayAccountNumber":
                        case "AccountName":
                            {
                                if (
                                   (hitCell == "DisplayAccountNumber" && string.IsNullOrEmpty(dataModel.DisplayAccountNumber)) ||
                                   (hitCell == "AccountName" && string.IsNullOrEmpty(dataModel.AccountName))
                               )
                                {
                                    return;
                                }

                                // The GL account detail window receives AccountDetailType.Modal as
                                // its only extra parameter.
                                object[] param = new object[] { AccountDetailType.Modal };
                                RFDataViewModelFactory.ShowUIWindow((UIViewType.GLAccountDetail), typeof(VALNEVIK.Huxley.API.Entities.IAccount), dataModel.AccountId, Huxley.UI.API.Base.EditMode.Edit, param);
                            }
                            break;
                        case "netActivity":
                        case "beginningBalance":
                        case "debit":
                        case "credit":
                        case "endingBalance":
                            // Amount cells open the categories transaction drilldown, with a
                            // search filter limited to the row's CategoryId passed alongside the
                            // report type.
                            openWindowParam = UIViewType.CategoriesTransactionDrilldown;

                            FindTransactionsSearchFilter searchFilter = new FindTransactionsSearchFilter();
                            modelData = new object[] { searchFilter, FindTransactionsType.CategoriesTransactionReport };
                            searchFilter.CategoryID = dataModel.CategoryId;           
                            // The row's runtime type and its Id are passed as the entity type and
                            // key.
                            Type accountType = dataModel.GetType();

                            RFDataViewModelFactory.ShowUIWindow(openWindowParam, accountType, accountId, Huxley.UI.API.Base.EditMode.Edit, modelData);
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader)
            {
                var groupDrilldownArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                // Only headers whose grouped item is the category grouping model are handled. The
                // window opens for the CategoryId of the summary row that GetDrilldownGroupHeader
                // returns.
                if (groupDrilldownArgs != null && groupDrilldownArgs.GroupByItem is RFCategoriesGeneralLedgerSummaryCategoriesGroupingDataModel)
                {
                    if (!GetDrilldownGroupHeader<RFCategoriesGeneralLedgerSummaryDataModel>(drillDownArgs, out dataModel))
                    {
                        return;
                    }

                    RFDataViewModelFactory.ShowUIWindow((global::VALNEVIK.Huxley.UI.API.Base.UIViewType.CategoryDetail), dataModel.GetType(), dataModel.CategoryId.Value, Huxley.UI.API.Base.EditMode.Edit, null);
                }
            }
        }
    }
}
