/*
 * Combo box for choosing an audit-journal transaction operation type. Items are built in
 * OnInitialized rather than the constructor, and All is then selected with selection events
 * suppressed. SelectedTransactionJournalChangeType reads and sets the selection by operation type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class TransactionJournalChangeComboBox : RFRibbonComboBox
    {

        private static readonly Dictionary<SecurityAuditJournalTransactionOperationType, string>
            TransactionJournalChangeTextMap = new Dictionary<SecurityAuditJournalTransactionOperationType, string>
            {
                {SecurityAuditJournalTransactionOperationType.All, "All"},
                {SecurityAuditJournalTransactionOperationType.Add, "Add"},
                {SecurityAuditJournalTransactionOperationType.Edit, "Edit"},
                {SecurityAuditJournalTransactionOperationType.Delete, "Delete"},
                {SecurityAuditJournalTransactionOperationType.Reversal, "Reverse"},
                {SecurityAuditJournalTransactionOperationType.System, "System"},
            };

        public SecurityAuditJournalTransactionOperationType? SelectedTransactionJournalChangeType
        {
            get
            {
                var selectedItem = GetSelectedItem<TransactionJournalChangeFilterItem>();
                // Yields null when no selected item comes back, otherwise the item's operation
                // type.
                return selectedItem == null ? (SecurityAuditJournalTransactionOperationType?)null : selectedItem.ChangeType;
            }
            set
            {
                // A null value is ignored, leaving the current selection in place.
                if (!value.HasValue)
                    return;

                // When no item carries the given type, FirstOrDefault returns null, which clears
                // the selection.
                SelectedItem = GetItems<TransactionJournalChangeFilterItem>().FirstOrDefault(item => item.ChangeType == value.Value);
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            TransactionJournalChangeFilterItem allItem = null;

            foreach (var changeType in TransactionJournalChangeTextMap)
            {
                var comboItem = new TransactionJournalChangeFilterItem { ChangeType = changeType.Key, ChangeName = changeType.Value};
                Items.Add(comboItem);

                // The All item is remembered so it can become the initial selection once every
                // item is added.
                if (changeType.Key == SecurityAuditJournalTransactionOperationType.All)
                {
                    allItem = comboItem;
                }
            }

            // Suppressing events keeps this default choice from reaching selection-changed
            // handlers.
            ChangeSelectionWithEventSupression(allItem);
        }


    }

    /// <summary>
    /// A plain object rather than a ComboBoxItem, so the combo shows it through ToString, which
    /// returns ChangeName.
    /// </summary>
    public class TransactionJournalChangeFilterItem
    {
        public SecurityAuditJournalTransactionOperationType ChangeType;
        public String ChangeName;

        public override string ToString()
        {
            return this.ChangeName;
        }
    }
}
