/*
 * Ribbon filter view for the recurring transactions-by-type report, with one transaction type
 * combo (All, General Journal, Transfer Money, Cheques, Deposits). The constructor fills the combo
 * and selects "All" (-1) before attaching its handler, so only later user changes are written to
 * the data view model's filter property provider. HasFilters compares the current selection with
 * the provider's default type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Recurring
{
    /// <summary>
    /// Interaction logic for RecurringTransactionsByTypeFilterRibbonView.xaml
    /// </summary>
    public partial class RecurringTransactionsByTypeFilterRibbonView
    {
        public RecurringTransactionsByTypeFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// A null model is allowed: the selection handler then writes nothing.
        /// </summary>
        public RecurringTransactionsByTypeFilterRibbonView(RecurringTransactionsByTypeDataViewModel recurringTransactionsDataViewModel)
            : base(recurringTransactionsDataViewModel)
        {
            InitializeComponent();            
            InitialiseFilterItems();            
        }

        public RecurringTransactionsByTypeDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as RecurringTransactionsByTypeDataViewModel;
            }
        }

        /// <summary>
        /// Returns -1, the "All" key, when nothing is selected. Setting an unknown key clears the
        /// selection.
        /// </summary>
        public int SelectedTxnType
        {
            get
            {
                ReportFilterComboItem selectedItem = cmbTransactionType.GetSelectedItem<ReportFilterComboItem>();
                if (selectedItem != null)
                {
                    return selectedItem.Key;
                }
                return -1;
            }
            set
            {
                cmbTransactionType.SelectedItem = cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == value);
            }
        }

        /// <summary>
        /// Dictionary enumeration gives the item order of the combo, and -1 is the default that
        /// InitialiseFilterItems selects.
        /// </summary>
        private static readonly Dictionary<int, string> TransactionTypeTextMap = new Dictionary<int, string>
        {              
            { -1, "All" },
            { 1, "General Journal" },
            { 2, "Transfer Money" },
            { 3, "Cheques" },
            { 4, "Deposits" }
        };

        private void InitialiseFilterItems()
        {
            foreach (KeyValuePair<int, string> entry in TransactionTypeTextMap)
            {
                cmbTransactionType.Items.Add(new ReportFilterComboItem() { Key = entry.Key, Value = entry.Value });
            }

            // Selected before the handler is attached, so this default is not written to the
            // provider.
            cmbTransactionType.SelectedItem = cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == -1);
            cmbTransactionType.SelectionChanged += cmbTransactionType_SelectionChanged;
        }

        /// <summary>
        /// True when the selected key differs from the provider's DefaultTxnType. It reads
        /// DataViewModel directly, so it needs a model of this view's type.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return SelectedTxnType != DataViewModel.FilterPropertyProvider.DefaultTxnType;
            }
        }

        /// <summary>
        /// Returns the HasFilters result and does not change the combo selection.
        /// </summary>
        public override bool ResetFilters()
        {
            return HasFilters;
        }

        private void cmbTransactionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing a selection raises this event with no added items, so that case is ignored.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            var comboItem = e.AddedItems[0] as ReportFilterComboItem;
            if (comboItem == null)
            {
                return;
            }

            if (this.DataViewModel == null) return;
            this.DataViewModel.FilterPropertyProvider.SelectedTxnType = comboItem.Key;
        }        
    }
}
