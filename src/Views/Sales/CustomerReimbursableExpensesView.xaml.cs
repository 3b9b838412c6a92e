/*
 * Drives the customer reimbursable-expenses report: a grand total, a status-aware title, custom
 * column headers, and drilldown from cells and group headers. The grand-total footer is filled by
 * a Calc handler that sums row costs rounded one by one. SetBaseReportFields uses the typed view
 * model's reimburse-status filter for the title and the customer card's custom labels for six
 * column headers. A cell click reaches OnReportDrilldown. It resolves the column and row, lets
 * IsCellDrilldownEnable veto cells that have no value, then opens the supplier card, the
 * supplier's customize-list view, or the row's business event. Group header clicks open the
 * grouped card.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Views.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
    using VALNEVIK.Huxley.RF.Resources;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Core.Elements.ExceptionHandling;
    using VALNEVIK.Huxley.RF.Documents.Controls.ViewComponents;
    using VALNEVIK.Huxley.RF.Data.Models.Interfaces;
    using VALNEVIK.Huxley.UI.API;
    using VALNEVIK.Huxley.UI.API.ViewModels.Card;
    using VALNEVIK.Huxley.UI.API.Enums;
    using VALNEVIK.Huxley.UI.API.Base;
    using VALNEVIK.Huxley.UI.Decorators;
    using VALNEVIK.Huxley.RF.Reports.Documents;
    using VALNEVIK.Huxley.RF.Reports.Documents.Export;

    public partial class CustomerReimbursableExpensesView : ReportView
    {
        /// <summary>
        /// Typed access to the base DataViewModel; null when the view model is of another type,
        /// which SetBaseReportFields checks before use.
        /// </summary>
        private CustomerReimbursableExpensesDataViewModel ReimbursableExpensesDataViewModel
        {
            get { return this.DataViewModel as CustomerReimbursableExpensesDataViewModel; }
        }

        public CustomerReimbursableExpensesView()
        {
            this.InitializeComponent();
            // The grand-total footer text comes from this handler rather than a built-in
            // aggregate.
            this.grandTotal.Calc += OnGrandTotalCalculate;
        }

        /// <summary>
        /// Rounds each cost to 2 places, midpoint away from zero, before adding. For costs 1.005
        /// and 2.125 this gives 1.01 + 2.13 = 3.14, whereas rounding the raw sum 3.130 would give
        /// 3.13.
        /// </summary>
        void OnGrandTotalCalculate(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal totalItemPurchased = 0.0m;
            // With no group the total stays 0 and is still formatted.
            if (e.Group != null)
                totalItemPurchased = e.Group.Items.Cast<RFCustomerReimbursableExpensesDataModel>()
                    .Sum(p => Math.Round(p.Cost, 2, MidpointRounding.AwayFromZero));

            // The "c" format uses the current culture's currency symbol and decimals.
            e.CalculationOutput = totalItemPurchased.ToString("c");
        }

        protected override void SetBaseReportFields()
        {
            if (this.ReimbursableExpensesDataViewModel == null)
                return;

            // Only Pending counts as "To Be Reimbursed"; every other status value gives the
            // "Reimbursed/Removed" suffix.
            var isToBeReimbursed = this.ReimbursableExpensesDataViewModel.FilterPropertyProvider.ReimburseStatusFilter == ReimburseStatus.Pending;
            // Appends to the title text already set, so a title "X" becomes "X - To Be
            // Reimbursed".
            this.ReportTitleField.Text = string.Format("{0} - {1}", this.ReportTitleField.Text, isToBeReimbursed? "To Be Reimbursed" : "Reimbursed/Removed");

            // Label indexes 0 to 2 on the customer card type map to the columns numbered 1 to 3.
            // The lists take the label's ListName, and the fields take the label text itself.
            this.CustomList1.Header = RFDataViewModelFactory.GetCustomLabel((int)CardType.Customer, 0).ListName;
            this.CustomList2.Header = RFDataViewModelFactory.GetCustomLabel((int)CardType.Customer, 1).ListName;
            this.CustomList3.Header = RFDataViewModelFactory.GetCustomLabel((int)CardType.Customer, 2).ListName;

            this.CustomField1.Header = RFDataViewModelFactory.GetCustomFieldLabel((int)CardType.Customer, 0);
            this.CustomField2.Header = RFDataViewModelFactory.GetCustomFieldLabel((int)CardType.Customer, 1);
            this.CustomField3.Header = RFDataViewModelFactory.GetCustomFieldLabel((int)CardType.Customer, 2);
        }

        /// <summary>
        /// Enables a cell only when it has something to open. A null or wrongly typed model
        /// disables every column. Nested Supplier, Job and Account are null-checked before their
        /// members are read. Job.PercentCompleted and Job.Reimbursable need only a Job. Unlisted
        /// columns are disabled.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            var data = dataModel as RFCustomerReimbursableExpensesDataModel;
            if (data == null)
                return false;

            switch (columnName)
            {
                case "Supplier.CardID":
                    return data.Supplier != null && !string.IsNullOrEmpty(data.Supplier.CardID);
                case "Supplier.CardName":
                    return data.Supplier != null && !string.IsNullOrEmpty(data.Supplier.CardName);
                case "Description":
                    return !string.IsNullOrEmpty(data.Description);
                case "DateInvoice":
                    return data.DateInvoice.HasValue;
                case "JournalMemo":
                    return !string.IsNullOrEmpty(data.JournalMemo);
                case "PurchaseNumber":
                    return !string.IsNullOrEmpty(data.PurchaseNumber);
                case "SupplierInvNumber":
                    return !string.IsNullOrEmpty(data.SupplierInvNumber);
                case "PurchaseStatus":
                    return !string.IsNullOrEmpty(data.PurchaseStatus);
                case "Job.Identifier":
                    return data.Job != null && !string.IsNullOrEmpty(data.Job.Identifier);
                case "Job.SubJobOf":
                    return data.Job != null && !string.IsNullOrEmpty(data.Job.SubJobOf);
                case "Job.Name":
                    return data.Job != null && !string.IsNullOrEmpty(data.Job.Name);
                case "Job.Description":
                    return data.Job != null && !string.IsNullOrEmpty(data.Job.Description);
                case "Job.Contact":
                    return data.Job != null && !string.IsNullOrEmpty(data.Job.Contact);
                case "Job.PercentCompleted":
                    return data.Job != null;
                case "Job.StartDate":
                    return data.Job != null && data.Job.StartDate.HasValue;
                case "Job.EndDate":
                    return data.Job != null && data.Job.EndDate.HasValue;
                case "Job.Manager":
                    return data.Job != null && !string.IsNullOrEmpty(data.Job.Manager);
                case "Job.StatusText":
                    return data.Job != null && !string.IsNullOrEmpty(data.Job.StatusText);
                case "Job.Reimbursable":
                    return data.Job != null;
                case "CustomList1":
                    return !string.IsNullOrEmpty(data.CustomList1);
                case "CustomList2":
                    return !string.IsNullOrEmpty(data.CustomList2);
                case "CustomList3":
                    return !string.IsNullOrEmpty(data.CustomList3);
                case "CustomField1":
                    return !string.IsNullOrEmpty(data.CustomField1);
                case "CustomField2":
                    return !string.IsNullOrEmpty(data.CustomField2);
                case "CustomField3":
                    return !string.IsNullOrEmpty(data.CustomField3);
                case "Account.FormattedAccountNumber":
                    return data.Account != null && !string.IsNullOrEmpty(data.Account.FormattedAccountNumber);
                case "Account.AccountName":
                    return data.Account != null && !string.IsNullOrEmpty(data.Account.AccountName);
                case "ItemNumber":
                    return !string.IsNullOrEmpty(data.ItemNumber);
                case "ItemName":
                    return !string.IsNullOrEmpty(data.ItemName);
                // Cost falls through to the LinkedCustomer.CardName case, so both are always
                // enabled, even without a value.
                case "Cost":
                case "LinkedCustomer.CardName":
                    return true;
                default:
                    return false;
            }
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            // The `as` checks make sure the cast args match the reported drilldown type before the
            // branch uses them.
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs as ReportDataRecordDrilldownEventArgs != null)
            {
                RFCustomerReimbursableExpensesDataModel model;
                string columnName;
                // Resolves the clicked column name and row model; when they cannot be resolved,
                // the click is ignored.
                if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out model))
                    return;

                // Repeats the enable check so that clicks on empty cells do nothing. It also
                // guarantees Supplier is non-null for the Supplier.CardID case below.
                if (!IsCellDrilldownEnable(columnName, model))
                    return;

                switch (columnName)
                {
                    // Only the supplier ID column opens the supplier's card detail.
                    // Supplier.CardName falls to the default branch.
                    case "Supplier.CardID":
                        RFDataViewModelFactory.ShowCardDetailUIView(model.Supplier.Id, model.Supplier.Type, CardDetailType.CustomerUI);
                        break;
                    case "CustomList1":
                    case "CustomList2":
                    case "CustomList3":
                    case "CustomField1":
                    case "CustomField2":
                    case "CustomField3":
                        // Custom list and field cells open the customize list view for the
                        // supplier card. These columns pass the enable check from their own value,
                        // so a row with no supplier is skipped here.
                        if (model.Supplier != null)
                            RFDataViewModelFactory.ShowCardDetailUIView(model.Supplier.Id, model.Supplier.Type, CardDetailType.CustomizeListUI);
                        break;
                    default:
                        // Every other enabled column, including Cost, Job, Account and item
                        // columns, opens the row's business event by its Id.
                        VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(model.Id);
                        break;
                }
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs as ReportGroupHeaderDrilldownEventArgs != null)
            {
                var args = drillDownArgs as ReportGroupHeaderDrilldownEventArgs;
                var tb = args.Sender as RFTextBlock;
                // Only a header rendered as an RFTextBlock with drilldown enabled reacts to
                // clicks.
                if (tb == null || !tb.IsDrillDownEnabled)
                    return;

                // Only card group keys open a window, a card window in update mode; other group
                // keys are ignored.
                if (args.GroupByItem is RFCardDataModel)
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.CardUI, typeof(RFCardDataModel), (args.GroupByItem as RFCardDataModel).Id, EditMode.Update);
            }
        }
    }
}
