/*
 * Code-behind for the job exceptions invoice filter ribbon. It copies the current filter values
 * from the data view model's FilterPropertyProvider into a card selector, a transaction-type
 * combo, a sale/purchase status combo and a balance-sheet checkbox, and then writes each user
 * change back to the provider. Each handler is attached after its control has been seeded, so
 * those first assignments do not echo back into the provider. The status combo's options depend on
 * the transaction type, so the combo is reloaded before its value is restored and again whenever
 * the type changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    public partial class JobExceptionsInvoiceFilterRibbonView
    {
        /// <summary>
        /// Yields null when the base view holds no data view model or one of another type; filter
        /// setup is skipped then, and every other caller below dereferences it without a check.
        /// </summary>
        private JobExceptionsInvoiceDataViewModel JobExceptionsInvoiceDataViewModel
        {
            get { return DataViewModel as JobExceptionsInvoiceDataViewModel; }
        }

        /// <summary>
        /// Chains with a null data view model.
        /// </summary>
        public JobExceptionsInvoiceFilterRibbonView()
            : this(null)
        {
        }

        public JobExceptionsInvoiceFilterRibbonView(IReportDataViewModel jobExceptionsInvoiceDataViewModel)
            : base(jobExceptionsInvoiceDataViewModel)
        {
            InitializeComponent();
            if (JobExceptionsInvoiceDataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        private void InitialiseFilterItems()
        {
            cardsSelControl.PreSelectedIds = JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.CardFilters;
            // The inactive-card visibility and the select-all state come from report parameters
            // rather than from the filter provider.
            cardsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVECARDS", true));
            cardsSelControl.SetInitiallySelectedAll(DataViewModel.GetReportParameter("SELECTEDALLJOBS", false));

            cardsSelControl.EntitySelectionBrowseButtonClicked += OnCardSelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += OnCardSelectionChanged;
            cmbTransactionType.SelectedValue = JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.SelectedJournalType;
            cmbTransactionType.SelectionChanged += OnTransactionTypeChanged;

            // Reloading first restricts the status options to the saved journal type, and only
            // then is the saved status assigned.
            ReloadSalePurchaseStatusComboBox(JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.SelectedJournalType);
            cmbFilterBySalePurchaseStatus.SelectedValue = JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.SelectedStatusType;
            cmbFilterBySalePurchaseStatus.SelectionChanged += OnSalePurchaseStatusChanged;

            chkIncludeBSAccounts.IsChecked = JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.IncludeBSAccounts;
            chkIncludeBSAccounts.Checked += OnIncludeBsAccountsChanged;
            chkIncludeBSAccounts.Unchecked += OnIncludeBsAccountsChanged;
        }

        /// <summary>
        /// Unlike the constructor, these assignments run with the handlers attached, so selection
        /// changes can reach the provider through them.
        /// </summary>
        public override void OnFiltersReset()
        {
            cardsSelControl.ResetControl();
            cardsSelControl.DisplayText = string.Empty;
            cmbTransactionType.SelectedValue = SourceJournalTypes.All;
            cmbFilterBySalePurchaseStatus.SelectedValue = SalePurchaseReportStatus.AllPaymentStatus;
            chkIncludeBSAccounts.IsChecked = false;
        }

        /// <summary>
        /// Stores the selector's show-inactive flag in ShowActiveCards. A null flag is stored as
        /// false.
        /// </summary>
        private void OnCardSelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.ShowActiveCards = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault();
        }

        /// <summary>
        /// On browse, the selector is re-seeded from the card filters and the inactive flag held by
        /// the provider, so it reflects the last stored selection.
        /// </summary>
        private void OnCardSelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            cardsSelControl.PreSelectedIds = JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.CardFilters;
            SetCardsSelectionIncludeInactiveItems();
        }

        /// <summary>
        /// The status combo is reloaded for the new type before its value is read, so the provider
        /// receives the status as it stands after the reload. For example, choosing All forces
        /// AllPaymentStatus, and that value is what gets stored.
        /// </summary>
        private void OnTransactionTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            var sourceType = cmbTransactionType.SelectedValue;
            ReloadSalePurchaseStatusComboBox(sourceType);

            JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.SelectedJournalType = sourceType;
            JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.SelectedStatusType = cmbFilterBySalePurchaseStatus.SelectedValue;
        }

        private void OnSalePurchaseStatusChanged(object sender, SelectionChangedEventArgs e)
        {
            JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.SelectedStatusType = cmbFilterBySalePurchaseStatus.SelectedValue;
        }

        private void OnIncludeBsAccountsChanged(object sender, RoutedEventArgs e)
        {
            JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.IncludeBSAccounts = chkIncludeBSAccounts.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Only All also forces the status to AllPaymentStatus. SaleInvoice and PurchaseInvoice
        /// keep whatever selection their Set call leaves, and any other journal type leaves the
        /// combo unchanged.
        /// </summary>
        private void ReloadSalePurchaseStatusComboBox(SourceJournalTypes sourceType)
        {
            switch (sourceType)
            {
                case SourceJournalTypes.SaleInvoice:
                    cmbFilterBySalePurchaseStatus.SetToSalesOnly();
                    break;
                case SourceJournalTypes.PurchaseInvoice:
                    cmbFilterBySalePurchaseStatus.SetToPurchasesOnly();
                    break;
                case SourceJournalTypes.All:
                    cmbFilterBySalePurchaseStatus.SetToSalesAndPurchases();
                    cmbFilterBySalePurchaseStatus.SelectedValue = SalePurchaseReportStatus.AllPaymentStatus;
                    break;
            }
        }

        /// <summary>
        /// Pushes the stored ShowActiveCards flag back into the selector's inactive-items setting,
        /// reversing the copy made in the card-selection handler.
        /// </summary>
        private void SetCardsSelectionIncludeInactiveItems()
        {
            cardsSelControl.SetIsShowInactiveItems(JobExceptionsInvoiceDataViewModel.FilterPropertyProvider.ShowActiveCards);
        }
    }
}
