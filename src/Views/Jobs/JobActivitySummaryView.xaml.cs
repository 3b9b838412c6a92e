/*
 * Drives a WPF report view of job activity rows, grouped, with debit, credit and net activity
 * footers. The constructor hooks six footer text blocks to Calc handlers. Each handler walks the
 * CollectionViewGroup it receives and writes a formatted string back into the event args.
 * Drilldown opens a job window from a job identifier or name cell, or an account window from an
 * account group header. Report header fields come from the data view model's date range and period
 * 13 flag, and text export reshapes line breaks by row type.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media.Animation;

    using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Data.ViewModels.FilterViews.Job;
    using VALNEVIK.Huxley.RF.Data.ViewModels.Jobs;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
    using VALNEVIK.Huxley.RF.Reports.Documents.Export;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.UI.API.Base;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.Core.Services.Data;
    using VALNEVIK.Huxley.Utilities;

    /// <summary>
    /// Interaction logic for JobActivitySummaryView.xaml
    /// </summary>
    public partial class JobActivitySummaryView : ReportView
    {
        /// <summary>
        /// Yields null when DataViewModel is some other type, because it uses an as cast.
        /// </summary>
        private JobActivitySummaryDataViewModel JobActivityDataViewModel
        {
            get
            {
                return this.DataViewModel as JobActivitySummaryDataViewModel;
            }
        }

        public JobActivitySummaryView()
        {
            this.InitializeComponent();
            // The three total* footers are per group and the three grandTotal* footers cover the
            // whole report. Debit and credit use the same summing code at both levels, while net
            // activity is computed differently for each.
            this.totalDebit.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnTotalDebitCalc);
            this.totalCredit.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnTotalCreditCalc);
            this.totalNetActivity.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnTotalNetActivityCalc);
            this.grandTotalDebit.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnGrandTotalDebitCalc);
            this.grandTotalCredit.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnGrandTotalCreditCalc);
            this.grandTotalNetActivity.Calc += new Base.ViewComponents.GroupFooterTextCalcEventHandler(OnGrandTotalNetActivityCalc);
        }

        /// <summary>
        /// Sums recursively the credit totals fo the group and sub groups.
        /// </summary>
        /// <param name="group">Group to sum.</param>
        /// <returns>Total amount</returns>
        private decimal SumCredit(CollectionViewGroup group)
        {
            // A null or empty group contributes zero, which also ends the recursion on empty
            // subgroups.
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal sum = 0;
            // Items are nested groups when several grouping levels exist, or data rows at the
            // lowest level. Groups recurse, and any other item type is ignored. For example,
            // subgroups with credits 10 + 5 and 20 give 35.
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum += this.SumCredit(item as CollectionViewGroup);
                    continue;
                }

                if (item is RFJobActivitySummaryDataModel)
                {
                    var detail = item as RFJobActivitySummaryDataModel;
                    sum += detail.Credit;
                }
            }

            return sum;
        }

        /// <summary>
        /// Sums recursively the debit totals fo the group and sub groups.
        /// </summary>
        /// <param name="group">Group to sum.</param>
        /// <returns>Total amount</returns>
        private decimal SumDebit(CollectionViewGroup group)
        {
            // Same walk as SumCredit but adds Debit. Keep the two in step if the grouping rules
            // change.
            if (group == null || group.Items.Count == 0)
            {
                return 0;
            }

            decimal sum = 0;
            foreach (object item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    sum += this.SumDebit(item as CollectionViewGroup);
                    continue;
                }

                if (item is RFJobActivitySummaryDataModel)
                {
                    var detail = item as RFJobActivitySummaryDataModel;
                    sum += detail.Debit;
                }
            }

            return sum;
        }

        private void OnGrandTotalCreditCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this.SumCredit(e.Group).FormatCurrency();
        }

        private void OnGrandTotalDebitCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this.SumDebit(e.Group).FormatCurrency();
        }

        private void OnGrandTotalNetActivityCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Net is debit minus credit, so debit 150 and credit 40 give 110. It goes through
            // CrCurrencyConverter rather than FormatCurrency, unlike the debit and credit cells.
            decimal totalNetActivity = this.SumDebit(e.Group) - this.SumCredit(e.Group);
            e.CalculationOutput = CrCurrencyConverter.Convert(totalNetActivity);
        }

        private void OnTotalCreditCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this.SumCredit(e.Group).FormatCurrency();
        }

        private void OnTotalDebitCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            e.CalculationOutput = this.SumDebit(e.Group).FormatCurrency();
        }

        private void OnTotalNetActivityCalc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Unlike the grand total, this rounds each row's NetActivity to two places (midpoint
            // away from zero) before summing. For example, rows 1.005 and 2.335 give 1.01 + 2.34 =
            // 3.35, where the raw sum would be 3.34. Every item is cast straight to
            // RFJobActivitySummaryDataModel, so this expects a group whose items are data rows,
            // not subgroups.
            decimal totalNetActivity = e.Group.Items.Cast<RFJobActivitySummaryDataModel>().Sum(a => Math.Round(a.NetActivity, 2, MidpointRounding.AwayFromZero));
            e.CalculationOutput = CrCurrencyConverter.Convert(totalNetActivity);
           
        }

        /// <summary>
        /// Only the Job.Identifier and Job.Name columns drill down, and only when that value is
        /// non-empty. Other columns and other model types return false. OnReportDrilldown repeats
        /// this check before opening a window.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var jobActivity = dataModel as RFJobActivitySummaryDataModel;

            if (jobActivity == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "Job.Identifier":
                    return !string.IsNullOrEmpty(jobActivity.Job.Identifier);
                case "Job.Name":
                    return !string.IsNullOrEmpty(jobActivity.Job.Name);
                default:
                    return false;
            }
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                // Drilldown by report data item
                RFJobActivitySummaryDataModel jobActivity;
                string field;

                // Supplies the clicked column name and row. A false result ends the drilldown
                // silently.
                if (!this.GetDrilldownCellDetails<RFJobActivitySummaryDataModel>(drillDownArgs, out field, out jobActivity))
                {
                    return;
                }

                if (this.IsCellDrilldownEnable(field, jobActivity))
                {
                    // Both enabled columns open the same job window, keyed by the job's Id.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Job, typeof(IJob), jobActivity.Job.Id);
                }
            }
            else if (drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // Drilldown by group header
                var headerArgs = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;

                // Header drilldown needs the sender to be an RFTextBlock with IsDrillDownEnabled
                // set.
                var textblock = headerArgs.Sender as RFTextBlock;
                if (textblock == null || !textblock.IsDrillDownEnabled)
                {
                    return;
                }

                // Only account groups open a window. Any other group key does nothing.
                var account = headerArgs.GroupByItem as RFAccountSummaryDataModel;
                if (account != null)
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Account, typeof(IAccount), account.Id);    
                }
            }
        }

        protected override void SetBaseReportFields()
        {
            // Date Range
            ReportDateRangeFilter rangeFilter = this.JobActivityDataViewModel.DateRangeFilter;
            // Missing bounds become empty strings. Present ones use the current culture's short
            // date pattern "d".
            var dateFrom = rangeFilter.From.HasValue ? rangeFilter.From.Value.ToString("d") : string.Empty;
            var dateTo = rangeFilter.To.HasValue ? rangeFilter.To.Value.ToString("d") : string.Empty;
            this.SetReportYearRangeField(dateFrom, dateTo);
            // Passes Has13PeriodRecords to the base view to decide on the period 13 note.
            this.SetPeriod13Note(JobActivityDataViewModel.Has13PeriodRecords);
        }

        #region Export Overried Methods

        public override void OnExportTextRow(TextExportEventArgs args)
        {
            if (args.Type == ContentTypes.ColumnHeader)
            {
                // Removes CRLF pairs so a multi-line column header exports as a single line.
                args.TextBuilder.Replace("\r\n", string.Empty);
            }
            else if (args.Type == ContentTypes.GroupHeader)
            {
                // Appends a line break after each group header.
                args.TextBuilder.AppendLine();
            }
            else if (args.Type == ContentTypes.GroupFooter)
            {
                // The first cell's GroupPropertyName marks the grand total footer. First throws if
                // the row has no cells.
                if (args.Cells.Cast<GroupFooterMatrixCell>().First().GroupPropertyName == "GrandTotal")
                {
                    //Text export orders: grandToalDebit(left); grandTotalCredit(right); grandTotalNetActivity(left).
                    args.TextBuilder.InsertLine(0);
                    args.TextBuilder.InsertLine(0);
                    args.TextBuilder.InsertLine(0);
                }
                else
                {
                    // Other group footers are flattened to one line, then get one InsertLine(0)
                    // call, against three for the grand total.
                    args.TextBuilder.Replace("\r\n", string.Empty);
                    args.TextBuilder.InsertLine(0);
                }
            }
        }

        #endregion


    }
}
