/*
 * Code-behind for a statement of cash flow report. Rows with an Id below 1 are hidden on screen
 * and in print, and footers show net income, section captions and totals, and beginning and ending
 * cash. Account cells open account transaction or account detail windows. Footer handlers read the
 * grouping key in args.Group.Name to tell a net-income row model from a CashFlowClassification.
 * Totals come from the recursive Sum over Balance. The beginning and ending cash footers read
 * CashFlowDataViewModel and stay empty while it is null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;

namespace VALNEVIK.Huxley.RF.Reports.Views.Banking
{
    public partial class StatementOfCashFlowView : ReportView
    {
        private StatementOfCashFlowDataViewModel CashFlowDataViewModel
        {
            get { return (DataViewModel as StatementOfCashFlowDataViewModel); }
        }

        public StatementOfCashFlowView()
        {
            InitializeComponent();

            // Rows with an Id below 1 stay in the data but are collapsed. OnReportDataItemPrinting
            // applies the same rule to printed items, and IsCellDrilldownEnable refuses them.
            ReportDataListView.LoadingRow += (sender, args) =>
            {
                var data = (args.Row.Item as RFStatementOfCashFlowDataModel);
                if (data == null)
                    return;

                args.Row.Visibility = data.Id < 1 ? Visibility.Collapsed : Visibility.Visible;
            };

            // The net income footers become visible only for groups keyed by a cash flow row
            // model, showing its AccountName and its Balance, with a null balance shown as 0 in
            // currency format.
            NetIncomeTextFooter.Calc += (sender, args) =>
            {
                if (args.Group != null && args.Group.Name is RFStatementOfCashFlowDataModel)
                {
                    args.CalculationOutput = ((RFStatementOfCashFlowDataModel) args.Group.Name).AccountName;
                    ((FooterItem) sender).Visibility = Visibility.Visible;
                }
            };
            NetIncomeBalanceFooter.Calc += (sender, args) =>
            {
                if (args.Group != null && args.Group.Name is RFStatementOfCashFlowDataModel)
                {
                    args.CalculationOutput =
                        ((RFStatementOfCashFlowDataModel) args.Group.Name).Balance.GetValueOrDefault().ToString("c");
                    ((FooterItem)sender).Visibility = Visibility.Visible;
                }
            };
            NetIncomeLineFooter.Calc += (sender, args) =>
            {
                if (args.Group != null && args.Group.Name is RFStatementOfCashFlowDataModel)
                {
                    ((FooterItem)sender).Visibility = Visibility.Visible;
                }
            };

            // Example: an Operational group gets "Net Cash Flow from Operating Activities".
            CashFlowTextFooter.Calc += (sender, args) =>
            {
                if (args.Group != null && args.Group.Name is CashFlowClassification)
                {
                    args.CalculationOutput = StatementOfCashFlowConverter.Convert(args.Group.Name, "footer");
                }
            };

            // Both totals add Balance over every item under the group, including collapsed rows
            // with an Id below 1.
            CashFlowTotalFooter.Calc += (sender, args) =>
            {
                args.CalculationOutput = Sum(args.Group).ToString("c");
            };

            NetAmountFooter.Calc += (sender, args) =>
            {
                args.CalculationOutput = Sum(args.Group).ToString("c");
            };
            BeginningCashFooter.Calc += (sender, args) =>
            {
                if (CashFlowDataViewModel == null)
                    return;
                args.CalculationOutput = CashFlowDataViewModel.CashBeginningBalance.ToString("c");
            };

            EndCashFooter.Calc += (sender, args) =>
            {
                if (CashFlowDataViewModel == null)
                    return;

                // Ending cash is the group total plus the beginning balance. Example: a total of
                // -200 and a beginning balance of 1,000 give 800 in currency format.
                args.CalculationOutput = (Sum(args.Group) + CashFlowDataViewModel.CashBeginningBalance).ToString("c");
            };
        }


        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            var dataItem = pe.ReportDataItem as RFStatementOfCashFlowDataModel;

            if (dataItem != null)
                pe.Container.Visibility = dataItem.Id < 1 ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Recursively sums Balance through nested groups, counting a null balance as zero and
        /// skipping items of other types. A null or empty group gives 0.
        /// </summary>
        private decimal Sum(CollectionViewGroup group)
        {
            if (group == null || group.Items.Count == 0)
                return 0;

            var sum = default(decimal);

            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum += Sum(item as CollectionViewGroup);
                }
                else if (item is RFStatementOfCashFlowDataModel)
                {
                    var paymentItem = (item as RFStatementOfCashFlowDataModel);
                    sum += paymentItem.Balance.GetValueOrDefault();
                }
            }

            return sum;
        }

        /// <summary>
        /// Handles only data record clicks, and repeats the enable check so that hidden rows and
        /// unlisted columns do nothing.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord)
                return;

            string columnName;
            RFStatementOfCashFlowDataModel dataModel;
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
                return;

            if (!IsCellDrilldownEnable(columnName, dataModel))
                return;
            switch (columnName)
            {
                case "Balance":
                    // The transactions window is limited to this account and to the report's start
                    // and end dates, searched as a balance sheet account.
                    var tSearchFilter = new FindTransactionsSearchFilter()
                    {
                        AccountID = dataModel.Id,
                        FromDate = CashFlowDataViewModel.StartDate,
                        ToDate = CashFlowDataViewModel.EndDate,
                    };

                    RFDataViewModelFactory.ShowUIWindow(UIViewType.ViewAccountTransaction, typeof(IAccount), dataModel.Id, EditMode.View, new object[] { tSearchFilter, FindTransactionsType.BalanceSheetAccount});

                    break;
                case "FormattedAccountNumber":
                case "AccountName":
                RFDataViewModelFactory.ShowUIWindow(UIViewType.AccountDetail, typeof(IAccount),
                dataModel.Id, EditMode.View, null);
                break;
            }
        }

        /// <summary>
        /// Clickable cells are Balance, FormattedAccountNumber and AccountName on rows whose Id is
        /// 1 or more.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var data = dataModel as RFStatementOfCashFlowDataModel;
            if (data == null || data.Id < 1)
                return false;

            if (columnName == "Balance" || columnName == "FormattedAccountNumber" || columnName == "AccountName")
                return true;

            return false;
        }

        protected override void SetBaseReportFields()
        {
            if (CashFlowDataViewModel == null)
                return;
            // Both dates come from the view model, so the range field is left unchanged while the
            // model is missing.
            SetReportDateRangeField(CashFlowDataViewModel.StartDate, CashFlowDataViewModel.EndDate);
        }
    }
}
