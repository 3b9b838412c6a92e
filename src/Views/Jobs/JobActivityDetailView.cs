using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Xps.Packaging;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
    /// <summary>
    /// The class to control the way views defined with XAML markup are loaded for user control JobActivityDetailView
    /// </summary>
    public partial class JobActivityDetailView : ReportView
    {
        /// <summary>
        /// Gets the job activity data view model.
        /// </summary>
        /// <value>The job activity data view model.</value>
        private JobActivityDetailDataViewModel JobActivityDataViewModel
        {
            get
            {
                return DataViewModel as JobActivityDetailDataViewModel;
            }
        }

        /// <summary>
        /// Constructor for JobActivityDetailView class.
        /// </summary>
        public JobActivityDetailView()
        {
            // Footer handlers are attached after InitializeComponent, because the footer elements
            // exist only once the markup is loaded.
            InitializeComponent();

            //Register the events for watermark item to calculate balance and amount.
            JobRender.Calc += OnJobRender;
            // Job-level footers total rows within one job group; the account-level footers further
            // down total across that account's job groups.
            totalDebit.Calc += OnTotalDebitCalcByJob;
            totalCredit.Calc += OnTotalCreditCalcByJob;
            AccountRender.Calc += OnAccountRender;
            totalNetActivityDebit.Calc += OnTotalDebitCalcByAccount;
            totalNetActivityCredit.Calc += OnTotalCreditCalcByAccount;
        }

        /// <summary>
        /// Called when the page need to show account number and account name.
        /// </summary>
        /// <param name="sender">The caller of the event.</param>
        /// <param name="e">The arguments that carry the account information.</param>
        private void OnAccountRender(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The label is written only when the group key is an account summary; for other groups
            // the footer output is left unchanged.
            if (e.Group.Name is RFAccountSummaryDataModel)
            {
                RFAccountSummaryDataModel account = e.Group.Name as RFAccountSummaryDataModel;
                e.CalculationOutput = string.Format("{0} {1}  Net Activity :", account.FormattedAccountNumber, account.AccountName);
            }
        }

        /// <summary>
        /// Called when the page need to show total amount.
        /// </summary>
        /// <param name="sender">The caller of the event.</param>
        /// <param name="e">The arguments that carry the total amount.</param>
        private void OnTotalCreditCalcByAccount(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Account groups hold job subgroups, not rows, so each subgroup is summed and added to
            // the total. Missing credits count as zero.
            decimal totalAmt = 0;

            e.Group.Items.Cast<CollectionViewGroup>().ForEach(jobs => totalAmt += jobs.Items.Cast<RFJobActivityDetailDataModel>().Sum(a => a.Credit.GetValueOrDefault()));
            e.CalculationOutput = totalAmt.FormatCurrency(false);
        }

        /// <summary>
        /// Called when the page need to show total amount.
        /// </summary>
        /// <param name="sender">The caller of the event.</param>
        /// <param name="e">The arguments that carry the total amount.</param>
        private void OnTotalDebitCalcByAccount(object sender, GroupFooterTextCalcEventArgs e)
        {
            // Same two-level sum as the credit total, using Debit; null debits count as zero.
            decimal totalAmt = 0;

            e.Group.Items.Cast<CollectionViewGroup>().ForEach(jobs => totalAmt += jobs.Items.Cast<RFJobActivityDetailDataModel>().Sum(a => a.Debit.GetValueOrDefault()));
            e.CalculationOutput = totalAmt.FormatCurrency(false);
        }

        /// <summary>
        /// Called when the page need to show job identifier and job name.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs"/> instance containing the event data.</param>
        private void OnJobRender(object sender, GroupFooterTextCalcEventArgs e)
        {
            // The label is written only when the group key is a job model.
            if (e.Group.Name is RFJobDataModel)
            {
                RFJobDataModel job = e.Group.Name as RFJobDataModel;
                e.CalculationOutput = string.Format("{0} {1}  Total :", job.Identifier, job.Name);
            }
        }

        /// <summary>
        /// Called when the page need to show total amount.
        /// </summary>
        /// <param name="sender">The caller of the event.</param>
        /// <param name="e">The arguments that carry the total amount.</param>
        private void OnTotalCreditCalcByJob(object sender, GroupFooterTextCalcEventArgs e)
        {
            // With no group, the output is left unchanged rather than set to zero.
            if (e.Group != null)
            {
                decimal totalAmt = e.Group.Items.Cast<RFJobActivityDetailDataModel>().Sum(a => a.Credit.GetValueOrDefault());

                e.CalculationOutput = totalAmt.FormatCurrency(false);
            }
        }

        /// <summary>
        /// Called when the page need to show total amount.
        /// </summary>
        /// <param name="sender">The caller of the event.</param>
        /// <param name="e">The arguments that carry the total amount.</param>
        private void OnTotalDebitCalcByJob(object sender, GroupFooterTextCalcEventArgs e)
        {
            if (e.Group != null)
            {
                // Null debits add zero, so a job with no debit rows shows a zero amount.
                decimal totalAmt = e.Group.Items.Cast<RFJobActivityDetailDataModel>().Sum(a => a.Debit.GetValueOrDefault());

                e.CalculationOutput = totalAmt.FormatCurrency(false);
            }
        }

        #region Base report members override
        /// <summary>
        /// Sets the view's base fields.
        /// </summary>
        protected override void SetBaseReportFields()
        {
            // Open-ended ranges use an empty string for the missing end. Dates use the current
            // culture's short date pattern.
            ReportDateRangeFilter jobActivityDetailDateRangeFilter = JobActivityDataViewModel.DateRangeFilter;
            string fromDate = jobActivityDetailDateRangeFilter.From.HasValue ? jobActivityDetailDateRangeFilter.From.Value.ToString("d") : string.Empty;
            string toDate = jobActivityDetailDateRangeFilter.To.HasValue ? jobActivityDetailDateRangeFilter.To.Value.ToString("d") : string.Empty;
            this.SetReportYearRangeField(fromDate, toDate);

            // The note shows or hides depending on whether any period-13 transaction is present.
            this.SetPeriod13Note(this.JobActivityDataViewModel.Has13PeriodTransaction);
        }

        /// <summary>
        /// Determines whether the celllink on the cell for the specified column is enable.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="dataModel">The data model.</param>
        /// <returns>
        /// 	<c>true</c> if [is cell drilldown enable] [the specified column name]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var activityDetails = dataModel as RFJobActivityDetailDataModel;
            if (activityDetails == null)
            {
                return false;
            }

            // Job columns read through Job and assume it is non-null. Only a column with a value
            // becomes a link; unlisted columns are never links.
            switch (columnName)
            {
                case "Job.Identifier":
                    return !string.IsNullOrEmpty(activityDetails.Job.Identifier);
                case "Job.Name":
                    return !string.IsNullOrEmpty(activityDetails.Job.Name);
                case "Identifier":
                    return !string.IsNullOrEmpty(activityDetails.Identifier);
                case "Date":
                    return activityDetails.Date.HasValue;
                case "Memo":
                    return !string.IsNullOrEmpty(activityDetails.Memo);
                case "Debit":
                    return activityDetails.Debit.HasValue;
                case "Credit":
                    return activityDetails.Credit.HasValue;
                case "Job.SubJobOf":
                    return !string.IsNullOrEmpty(activityDetails.Job.SubJobOf);
                case "Job.Description":
                    return !string.IsNullOrEmpty(activityDetails.Job.Description);
                case "Job.StartDate":
                    return activityDetails.Job.StartDate.HasValue;
                case "Job.FinishDate":
                    // The column is named Job.FinishDate, but the value checked is Job.EndDate.
                    return activityDetails.Job.EndDate.HasValue;                
                case "Job.Manager":
                    return !string.IsNullOrEmpty(activityDetails.Job.Manager);
                case "Job.Contact":
                    return !string.IsNullOrEmpty(activityDetails.Job.Contact);
                case "Job.LinkedCustomerName":
                    return !string.IsNullOrEmpty(activityDetails.Job.LinkedCustomerName);
                case "CardName":
                    return !string.IsNullOrEmpty(activityDetails.CardName);
                case "Address":
                    return !string.IsNullOrEmpty(activityDetails.Address);
                case "ShippingAddress":
                    return !string.IsNullOrEmpty(activityDetails.ShippingAddress);
                case "Phone":
                    return !string.IsNullOrEmpty(activityDetails.Phone);
                case "Fax":
                    return !string.IsNullOrEmpty(activityDetails.Fax);
                case "Notes":
                    return !string.IsNullOrEmpty(activityDetails.Notes);
                case "InvoicesOrPO":
                    return !string.IsNullOrEmpty(activityDetails.InvoicesOrPO);
                case "AllocationMemo":
                    return !string.IsNullOrEmpty(activityDetails.AllocationMemo);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Called when report data row drill down.
        /// </summary>
        /// <param name="drillDownArgs">The drill down event args.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {            
            if (drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                RFJobActivityDetailDataModel rfJobActivityDetailDataModel;
                string bindingName;
                // The drilldown stops when the clicked cell cannot be resolved to a row and
                // column, and when the cell is not a link. That keeps clicks on empty cells from
                // opening windows.
                if (!this.GetDrilldownCellDetails(drillDownArgs, out bindingName, out rfJobActivityDetailDataModel)) return;

                if (!this.IsCellDrilldownEnable(bindingName, rfJobActivityDetailDataModel)) return;

                switch (bindingName)
                {
                    case "Job.Identifier":
                    // Every job column opens the row's job read-only as a job list view.
                    case "Job.StatusText":      
                    case "Job.Name":                 
                    case "Job.SubJobOf":
                    case "Job.Description":                   
                    case "Job.PercentCompleted":
                    case "Job.Reimbursable":
                    case "Job.StartDate":  
                    case "Job.EndDate":
                    case "Job.Manager":
                    case "Job.Contact":
                    case "Job.LinkedCustomerName":
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.ListJob, typeof(IJob), rfJobActivityDetailDataModel.Job.Id, EditMode.ReadOnly);
                        break;                    
                    // Transaction columns open the originating business event, but only when the
                    // row carries an id for one.
                    case "AllocationMemo":                        
                    case "CardName":
                    case "InvoicesOrPO":
                    case "ShippingAddress":
                    case "JournalType":
                    case "Identifier":
                    case "Date":
                    case "Memo":
                    case "Debit":
                    case "Phone":
                    case "Notes":
                    case "Credit":
                    case "Address":
                    case "Fax": 
                        if (rfJobActivityDetailDataModel.BusinessEventId.HasValue)
                        {
                            App.RFDataViewModelFactory.ShowBusinessEventUIView(rfJobActivityDetailDataModel.BusinessEventId.Value);
                        }
                        break;                    
                }                
            }

            else if (drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                var groupHeader = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                var senderRFTextBox = groupHeader.Sender as RFTextBlock;
                // A header click acts only when the source text block has drilldown enabled; then
                // an account header opens that account read-only.
                if (senderRFTextBox == null || !senderRFTextBox.IsDrillDownEnabled) return;

                var account = groupHeader.GroupByItem as RFAccountSummaryDataModel;
                if (account != null)
                {
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.EditAccount, typeof(IAccount), account.Id, EditMode.ReadOnly);
                }
            }
        }

        /// <summary>
        ///  Called when export report to a text based format.
        /// </summary>
        /// <param name="args">The args.</param>
        public override void OnExportTextRow(TextExportEventArgs args)
        {
            if (args.Type == ContentTypes.ColumnHeader)
            {
                // Collapses blank lines inside exported column headers, for example those left by
                // multi-line header text.
                args.TextBuilder.Replace("\r\n\r\n", "\r\n");
            }
            else if (args.Type == ContentTypes.GroupFooter)
            {
                // A footer row gets a line break inserted at its start. An account footer also
                // gets two trailing line breaks to separate the account blocks; the check uses the
                // first cell's group property name.
                args.TextBuilder.InsertLine(0);
                if (args.Cells.Cast<GroupFooterMatrixCell>().First().GroupPropertyName == "Account")
                {
                    args.TextBuilder.AppendLine();
                    args.TextBuilder.AppendLine();
                }
            }
        }
        #endregion
    }
}
