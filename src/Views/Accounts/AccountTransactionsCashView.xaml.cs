/*
 * Shows a report of cash account transactions grouped by account, with per-group debit and credit
 * totals in the group footers. The report grid raises footer Calc events, which the two summing
 * handlers answer, and drilldown requests, which open either the business event behind a
 * transaction row or the account behind a group header. IsCellDrilldownEnable decides which cells
 * act as drilldown targets, and OnReportDrilldown checks it again before opening anything.
 * SetBaseReportFields reads the date range and period 13 option from the cash data view model.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
using VALNEVIK.Huxley.RF.Core.App.Factories.BusinessEventUIViewFactory;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.Model.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for AccountTransactionsCashView.xaml
    /// </summary>
    public partial class AccountTransactionsCashView : ReportView
    {
        #region constructors / destructor

        public AccountTransactionsCashView()
        {
            InitializeComponent();

            // The footers only know how to ask; these handlers supply the debit and credit totals
            // for each group as it is rendered.
            totalDebitFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalDebit);
            totalCreditFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalCredit);
        }

        #endregion

        #region private properties

        /// <summary>
        /// Returns null when the current DataViewModel is some other type, which
        /// SetBaseReportFields checks for before using it.
        /// </summary>
        private AccountTransactionsCashDataViewModel CashDataViewModel
        {
            get { return this.DataViewModel as AccountTransactionsCashDataViewModel; }
        }

        #endregion

        #region private methods

        private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Only account groups get a total; for any other group CalculationOutput is left
            // untouched, so that footer shows nothing computed here.
            if (e.Group.Name is IRptAccountCustom)
            {
                // Blank debits count as zero, so a group with debits 10, none and 5.5 totals 15.5;
                // Cast will throw if a group holds items of another type.
                decimal total = e.Group.Items.Cast<RFAccountTransactionsCash>().Sum(a => a.Debit.GetValueOrDefault(0));
                e.CalculationOutput = CurrencyConverter.Convert(total);
            }
        }
        private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group.Name is IRptAccountCustom)
            {
                decimal total = e.Group.Items.Cast<RFAccountTransactionsCash>().Sum(a => a.Credit.GetValueOrDefault(0));
                e.CalculationOutput = CurrencyConverter.Convert(total);
            }
        }
        

        #endregion

        #region interface functions

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Rows that are not cash transaction models, such as group or footer rows, are never
            // drilldown targets.
            RFAccountTransactionsCash searchResultDataModel = dataModel as RFAccountTransactionsCash;
            if (searchResultDataModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                // Date is always clickable; the other columns are clickable only when the row has
                // a value in that cell.
                case "Date":
                    return true;
                case "IDNumber":
                    return string.IsNullOrEmpty(searchResultDataModel.IDNumber) == false;
                case "Source":
                    return string.IsNullOrEmpty(searchResultDataModel.Source) == false;
                case "MemoPayee":
                    return string.IsNullOrEmpty(searchResultDataModel.MemoPayee) == false;
                case "Debit":
                    return searchResultDataModel.Debit.HasValue;
                case "Credit":
                    return searchResultDataModel.Credit.HasValue;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Data record clicks open the transaction's business event; group header clicks open the
        /// account itself in a modal view window.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord &&
                drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFAccountTransactionsCash dataModel = null;
                string clmName = string.Empty;

                // Resolves the clicked column name and row model; stop when the click cannot be
                // mapped to a cell.
                if (GetDrilldownCellDetails(drillDownArgs, out clmName, out dataModel) == false)
                {
                    return;
                }

                // Repeats the enable check so a click on an empty or unsupported cell opens
                // nothing.
                if (IsCellDrilldownEnable(clmName,dataModel) == false)
                {
                    return;
                }

                VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.EventId);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader &&
                     drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                RFAccountTransactionsCash dataModel = null;
                if (this.GetDrilldownGroupHeader(drillDownArgs, out dataModel) == false)
                {
                    return;
                }


                // Raw material accounts get no account window from the header.
                if (dataModel.IsRawMaterialAccount == true)
                {
                    return;
                }

                UIViewType huxleyViewType = UIViewType.ShowUIWindowWithModal;
                Type dataModelType = dataModel.GetType();
                int accountID = dataModel.AccountId;
                object[] parameters = null;

                // Opens the account record, keyed by its AccountId, read-only in a modal window
                // with no extra parameters.
                RFDataViewModelFactory.ShowUIWindow(huxleyViewType, dataModelType, accountID, EditMode.View, parameters);
            }
        }
                
        protected override void SetBaseReportFields()
        {
            // No header fields are set until a cash data view model is attached.
            if (CashDataViewModel == null)
            {
                return;
            }

            this.SetReportDateRangeField(CashDataViewModel.StartDate, CashDataViewModel.EndDate);
            // The period 13 note appears for every P13 option except Exclude.
            this.SetPeriod13Note(CashDataViewModel.P13 != VALNEVIK.Huxley.API.Enums.Period13Options.Exclude);

        }

        #endregion

    }
}
