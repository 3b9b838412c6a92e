/*
 * Code-behind for a general ledger detail report view. It hides records whose Id is negative,
 * fills group footer totals and routes cell drilldowns. The constructor wires grid row loading and
 * six footer Calc events to handlers here, and records with negative Id are collapsed both on
 * screen and in print. Debit and credit footers share a recursive Sum over a CollectionViewGroup.
 * Net activity and ending balance footers are filled only when the group's Name is an
 * IRptAccountCustom. A drilldown is checked with IsCellDrilldownEnable before it opens the row's
 * business event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.ViewModels.Reports.ReportEvents;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
    /// <summary>
    /// Interaction logic for GeneralLedgerDetailView.xaml
    /// </summary>
    public partial class GeneralLedgerDetailView : ReportView
    {
        /// <summary>
        /// Yields null when the base DataViewModel is missing or of another type;
        /// SetBaseReportFields checks for that before reading dates.
        /// </summary>
        private GeneralLedgerDetailDataViewModel GLDataViewModel
        {
            get { return this.DataViewModel as GeneralLedgerDetailDataViewModel; }
        }

        #region Constructor

        public GeneralLedgerDetailView()
        {
            InitializeComponent();

            // Rows are checked as they load so records with negative Id never show in the grid;
            // OnReportDataItemPrinting applies the same rule to printed output.
            this.ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(ReportDataListView_LoadingRow);

            this.totalDebitFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalDebit);

            this.totalCreditFooter.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalCredit);

            this.netActivity.Calc += new GroupFooterTextCalcEventHandler(OnNetActivity);

            this.totalEndingBalance.Calc += new GroupFooterTextCalcEventHandler(OnSumEndingBalance);

            // The grand total footers reuse the group debit and credit handlers; because Sum
            // recurses into nested groups, a footer whose group holds sub-groups still totals
            // every record beneath it.
            this.GT_Ftr_Debit.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalDebit);

            this.GT_Ftr_Credit.Calc += new GroupFooterTextCalcEventHandler(OnSumTotalCredit);
        }

        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            RFGeneralLedgerDetailDataModel ledgerRecord =
                    e.Row.Item as RFGeneralLedgerDetailDataModel;
            if (ledgerRecord == null)
                return;

            // Only the row's visibility changes; the record stays in its group, so Sum still adds
            // its Debit and Credit into the footer totals.
            if (ledgerRecord.Id < 0 )
                e.Row.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Called for each item as the report prints; items that are not general ledger records are
        /// left as they are, and records with negative Id have their printed container collapsed.
        /// </summary>
        public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
        {
            RFGeneralLedgerDetailDataModel ledgerRecord =
                    pe.ReportDataItem as RFGeneralLedgerDetailDataModel;

            if (ledgerRecord == null)
                return;

            if (ledgerRecord.Id < 0 )
                pe.Container.Visibility = System.Windows.Visibility.Collapsed;
        }
        #region Costomization Group Footer Calculatotion

        /// <summary>
        /// Formats the recursive debit total with CurrencyConverter; a null or empty group gives 0.
        /// </summary>
        private void OnSumTotalDebit(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalDebits = Sum(e.Group, "Debit");
            e.CalculationOutput = CurrencyConverter.Convert(totalDebits);
        }

        private void OnSumTotalCredit(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalCredits = Sum(e.Group, "Credit");
            e.CalculationOutput = CurrencyConverter.Convert(totalCredits);
        }

        /// <summary>
        /// Fills the footer only for groups keyed by an IRptAccountCustom, leaving
        /// CalculationOutput untouched otherwise; the result is debits minus credits with nulls as
        /// 0, e.g. 500 debits and 200 credits give 300, formatted by CrCurrencyConverter.
        /// </summary>
        private void OnNetActivity(object sender, GroupFooterTextCalcEventArgs e)
        {           
            if (e.Group.Name is IRptAccountCustom)
            {
                // Unlike Sum, this reads only the group's direct Items and casts each one, so
                // every item is expected to be a ledger record rather than a nested group.
                decimal? totalDebits = e.Group.Items.Cast<RFGeneralLedgerDetailDataModel>().Sum(a => a.Debit.GetValueOrDefault(0));
                decimal? totalCredits = e.Group.Items.Cast<RFGeneralLedgerDetailDataModel>().Sum(a => a.Credit.GetValueOrDefault(0));

                decimal netActivity = (totalDebits - totalCredits).GetValueOrDefault(0);
                e.CalculationOutput = CrCurrencyConverter.Convert(netActivity);
            }
        }

        /// <summary>
        /// Ending balance is the account's Amount02 plus the group's debits minus credits, each
        /// null taken as 0: Amount02 100, debits 50 and credits 30 give 120.
        /// </summary>
        private void OnSumEndingBalance(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group.Name is IRptAccountCustom)
            {
                decimal? debitBalance = (e.Group.Name as IRptAccountCustom).Amount02;
                decimal? debit = e.Group.Items.Cast<RFGeneralLedgerDetailDataModel>().Sum(a => a.Debit.GetValueOrDefault(0));
                decimal? credit = e.Group.Items.Cast<RFGeneralLedgerDetailDataModel>().Sum(a => a.Credit.GetValueOrDefault(0));
                
                var totalEndingBalance = (debitBalance.GetValueOrDefault() + debit - credit).GetValueOrDefault();

                e.CalculationOutput = CrCurrencyConverter.Convert(totalEndingBalance);
            }
        }

        /// <summary>
        /// Totals the named field over a group, descending into nested CollectionViewGroups; items
        /// that are neither groups nor ledger records add nothing, and a fieldName other than Debit
        /// or Credit yields 0.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            // A null group or one with no items totals 0.
            if (group == null || group.Items.Count == 0)
                return 0;

            decimal value = 0;
            foreach (var obj in group.Items)
            {
                if (obj is CollectionViewGroup)
                {
                    value += Sum(obj as CollectionViewGroup, fieldName);
                    continue;
                }


                RFGeneralLedgerDetailDataModel rec = obj as RFGeneralLedgerDetailDataModel;
                if (rec != null)
                {
                    switch (fieldName)
                    {
                        case "Debit":
                            value += (rec.Debit ?? 0);
                            break;

                        case "Credit":
                            value += (rec.Credit ?? 0);
                            break;
                    }
                }
            }

            return value;
        }
        #endregion

        #endregion

        #region Drilldown Methods
        /// <summary>
        /// Decides per column whether a ledger record's cell can be drilled into: text columns need
        /// a non-empty value, Debit and Credit need a value, and Job or Category columns need the
        /// related object present; non-record models and unlisted columns return false.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            if (dataModel is RFGeneralLedgerDetailDataModel)
            {
                RFGeneralLedgerDetailDataModel dataRow = (RFGeneralLedgerDetailDataModel)dataModel;

                switch (columnName)
                {
                    case "IdNumber":
                        return !string.IsNullOrEmpty(dataRow.IdNumber);

                    case "Source":
                        return !string.IsNullOrEmpty(dataRow.Source);

                    case "Payee":
                        return !string.IsNullOrEmpty(dataRow.Payee);

                    case "Debit":
                        return dataRow.Debit.HasValue;

                    case "Credit":
                        return dataRow.Credit.HasValue;

                    case "CardName":
                        return !string.IsNullOrEmpty(dataRow.CardName);

                    case "AllocationMemo":
                        return !string.IsNullOrEmpty(dataRow.AllocationMemo);

                    case "JournalTransaction_ForeignCurrencyCode":
                        return !string.IsNullOrEmpty(dataRow.JournalTransaction_ForeignCurrencyCode);

                    //job section 

                    case "Job.Identifier":
                        return dataRow.Job != null && !string.IsNullOrEmpty(dataRow.Job.Identifier);

                    case "Job.SubJobOf":
                        return dataRow.Job != null && !string.IsNullOrEmpty(dataRow.Job.SubJobOf);

                    case "Job.Name":
                        return dataRow.Job != null && !string.IsNullOrEmpty(dataRow.Job.Name);

                    case "Job.Description":
                        return dataRow.Job != null && !string.IsNullOrEmpty(dataRow.Job.Description);

                    case "Job.Contact":
                        return dataRow.Job != null && !string.IsNullOrEmpty(dataRow.Job.Contact);

                    case "Job.StartDate":
                        return dataRow.Job != null && dataRow.Job.StartDate.HasValue;

                    case "Job.EndDate":
                        return dataRow.Job != null && dataRow.Job.EndDate.HasValue;

                    case "Job.Manager":
                        return dataRow.Job != null && (!string.IsNullOrEmpty(dataRow.Job.Manager));

                    case "Job.LinkedCustomerName":
                        return dataRow.Job != null && (!string.IsNullOrEmpty(dataRow.Job.LinkedCustomerName));

                    case "Job.StatusText":
                        return dataRow.Job != null && (!string.IsNullOrEmpty(dataRow.Job.StatusText));

                    // These two need only a Job, whatever their own values.
                    case "Job.PercentCompleted":
                    case "Job.Reimbursable":
                        return dataRow.Job != null;


                    //category section

                    case "Category.Identifier":
                        return dataRow.Category != null && !string.IsNullOrEmpty(dataRow.Category.Identifier);

                    case "Category.Name":
                        return dataRow.Category != null && !string.IsNullOrEmpty(dataRow.Category.Name);

                    case "Category.Description":
                        return dataRow.Category != null && !string.IsNullOrEmpty(dataRow.Category.Description);

                    //General Ledger Summary columns

                    case "EndingBalance":
                    case "Date":
                        // EndingBalance and Date cells are enabled on every ledger record
                        // regardless of their values.
                        return true;


                    //Columns not supported
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Handles only data-record drilldowns that carry ReportDataRecordDrilldownEventArgs; any
        /// other drilldown is ignored.
        /// </summary>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
                    (!(drillDownArgs is ReportDataRecordDrilldownEventArgs)))
            {
                return;
            }

            RFGeneralLedgerDetailDataModel dataRow = null;
            string columnName = string.Empty;
            // Resolves the clicked column and record, and stops if they can't be found.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataRow))
                return;

            // Repeats the enable check, so a cell the view reports as not drillable opens nothing
            // even if the event arrives.
            if (!IsCellDrilldownEnable(columnName, dataRow))
                return;

            // Every enabled column opens the same target, the business event behind the row,
            // chosen by BusinessEventId.
            RFDataViewModelFactory.ShowBusinessEventUIView(dataRow.BusinessEventId);
        }
        #endregion

        /// <summary>
        /// Sets the header date range and period-13 note from the view model; nothing happens when
        /// it is absent.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            if (GLDataViewModel == null)
                return;
            
            // StartDate and EndDate are read with .Value, so both must hold a value here or an
            // InvalidOperationException is thrown.
            SetReportDateRangeField(GLDataViewModel.StartDate.Value, GLDataViewModel.EndDate.Value);

            // The asterisk note is shown for every P13Option except Hide.
            SetPeriod13AsteriskNote(GLDataViewModel.P13Option != Period13Options.Hide);
        }
    }
}
