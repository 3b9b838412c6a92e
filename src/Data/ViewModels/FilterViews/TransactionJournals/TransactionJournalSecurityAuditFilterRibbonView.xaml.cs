/*
 * Primary filter ribbon for the security audit transaction journal report, with a source journal
 * combo and a transaction change combo. When built with a view model, it selects the source
 * journal stored in the view model's FilterProperties and then hooks up the combos. Picking a
 * source journal writes that item's Source back to FilterProperties. For product We1, the stored
 * value is mapped to a combo index through a switch; other products use it as the index directly.
 * OnFiltersReset repeats that selection and clears the transaction change choice.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API;
using VALNEVIK.Huxley.Collections;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.Utilities.General;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TransactionJournals
{
    /// <summary>
    /// Interaction logic for TransactionJournalSecurityAuditFilterRibbonView.xaml
    /// </summary>
    public partial class TransactionJournalSecurityAuditFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Chains with a null view model, so the next constructor skips InitialiseFilterItems.
        /// </summary>
        public TransactionJournalSecurityAuditFilterRibbonView()
            : this(null)
        {
        }

        public TransactionJournalSecurityAuditFilterRibbonView(TransactionJournalSecurityAuditDataViewModel transactionJournalDataViewModel)
            : base(transactionJournalDataViewModel)
        {
            InitializeComponent();

            // With a null view model, no initial selection is made and no selection handlers are
            // attached.
            if (DataViewModel != null)
                InitialiseFilterItems(transactionJournalDataViewModel.InitialSource);
        }

        #region Properties

        public TransactionJournalSecurityAuditDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as TransactionJournalSecurityAuditDataViewModel;
            }
        }

        /// <summary>
        /// Read from the combo on demand rather than kept in FilterProperties.
        /// </summary>
        public SecurityAuditJournalTransactionOperationType SelectedTransactionOperationType
        {
            get
            {
                // An unset combo reports NoOperationType rather than null.
                return cmbFilterByTransactionChange.SelectedTransactionJournalChangeType ?? SecurityAuditJournalTransactionOperationType.NoOperationType;
            }
        }

        public int SelectedSourceJournal
        {
            get
            {
                var selectedItem = cmbFilterSourceJournal.GetSelectedItem<SourceJournalFilterItem>();

                // -1 stands for no selection.
                if (selectedItem == null)
                    return -1;
                else
                    return selectedItem.Source;
            }
        }

        #endregion

        #region Events

        private void InitialiseFilterItems(int source)
        {
            // Index 0 is kept when the view model has no source journal, or under We1 when the
            // value matches none of the listed cases.
            var sourceIndex = 0;

            if (DataViewModel.FilterProperties.SourceJournal.HasValue && DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.We1)
            {
                //using switch here to ignore value of purchase invoice
                switch ((SourceJournalType)DataViewModel.FilterProperties.SourceJournal.Value)
                {
                    case SourceJournalType.SalesInvoice:
                        sourceIndex = 0;
                        break;
                    case SourceJournalType.CashReceipt:
                        sourceIndex = 1;
                        break;
                    case SourceJournalType.Processing:
                        sourceIndex = 2;
                        break;
                    case SourceJournalType.EFT:
                        sourceIndex = 3;
                        break;
                    case SourceJournalType.AccountingFormsAndSystemSetup:
                        sourceIndex = 4;
                        break;
                }
            }
            else if (DataViewModel.FilterProperties.SourceJournal.HasValue)
            {
                // Outside We1, the stored value is used directly as the combo index.
                sourceIndex = DataViewModel.FilterProperties.SourceJournal.Value;
            }

            cmbFilterSourceJournal.SelectedIndex = sourceIndex;
            cmbFilterByTransactionChange.SelectedTransactionJournalChangeType = SecurityAuditJournalTransactionOperationType.NoOperationType;

            // The handlers are attached only after the initial selection is set, so that
            // assignment does not write back into FilterProperties.
            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
            cmbFilterByTransactionChange.SelectionChanged += cmbFilterByTransactionChange_SelectionChanged;
        }

        /// <summary>
        /// The stored value is turned into the combo index with the same We1 mapping as
        /// InitialiseFilterItems.
        /// </summary>
        public override void OnFiltersReset()
        {
            cmbFilterByTransactionChange.SelectedTransactionJournalChangeType = SecurityAuditJournalTransactionOperationType.NoOperationType;

            // With no stored source journal, the current source journal selection is left
            // unchanged.
            if (DataViewModel.FilterProperties.SourceJournal.HasValue)
            {
                var sourceIndex = DataViewModel.FilterProperties.SourceJournal.Value;

                if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.We1)
                {
                    switch ((SourceJournalType)sourceIndex)
                    {
                        case SourceJournalType.CashReceipt:
                            sourceIndex = 1;
                            break;
                        case SourceJournalType.Processing:
                            sourceIndex = 2;
                            break;
                        case SourceJournalType.EFT:
                            sourceIndex = 3;
                            break;
                        case SourceJournalType.AccountingFormsAndSystemSetup:
                            sourceIndex = 4;
                            break;
                        case SourceJournalType.SalesInvoice:
                        default:
                            sourceIndex = 0;
                            break;
                    }
                }

                cmbFilterSourceJournal.SelectedIndex = sourceIndex;
            }
        }

        #region ComboBox
        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores changes when there is no view model or when the selection was only cleared.
            if (DataViewModel == null || e.AddedItems.Count == 0)
                return;

            var selectedItem = e.AddedItems[0] as SourceJournalFilterItem;

            if (selectedItem == null)
                return;

            // Stores the item's Source, not the combo index. Under We1 the two differ, and the
            // switches map the value back, so a stored CashReceipt is shown at index 1.
            DataViewModel.FilterProperties.SourceJournal = selectedItem.Source;
        }

        private void cmbFilterByTransactionChange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion
        #endregion
    }
}
