/*
 * Provides the prepaid transactions exceptions ribbon, whose transaction type combo is filled in
 * code with three entries: 0 All, 1 Sales and 2 Purchases. All is selected by default. Each later
 * selection is written into the view model's FilterPropertyProvider.SelectedTxnType, and a reset
 * selects type 0 again. AccountRightBasicsNoVisibility starts Visible in the constructor, and
 * OnInitialized collapses it when the product profile code is ABasics.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public partial class ExceptionsPrepaidTransactionsFilterRibbonView : ReportPrimaryFiltersView
    {
        public ExceptionsPrepaidTransactionsFilterRibbonView()
            : this(null)
        {

        }

        public ExceptionsPrepaidTransactionsFilterRibbonView(ExceptionsPrepaidTransactionsDataViewModel prepaidTransDataViewModel)
            : base(prepaidTransDataViewModel)
        {
            // The Trans Type filter is not applicable to AccountRight Basics
            AccountRightBasicsNoVisibility = Visibility.Visible;
            // The Visible default is set before InitializeComponent, so OnInitialized can still
            // collapse it afterwards.
            InitializeComponent();
            InitialiseFilterItems();
        }

        public ExceptionsPrepaidTransactionsDataViewModel DataViewModel
        {
            get
            {
                return (ExceptionsPrepaidTransactionsDataViewModel)base.DataViewModel;
            }
        }

        /// <summary>
        /// Returns the Type of the selected entry (0, 1 or 2), or null when GetSelectedItem gives
        /// back no TransactionTypeItem.
        /// </summary>
        public int? SelectedTxnType
        {
            get
            {
                var selectedItem = this.cmbTransactionType.GetSelectedItem<TransactionTypeItem>();
                if (selectedItem != null)
                {
                    return selectedItem.Type;
                }
                else
                    return null;
            }
        }

        private void InitialiseFilterItems()
        {
            TransactionTypeItem defaultTransactionTypeItem = null;
            // Builds three entries, for example txnType 1 becomes Type 1 with the label "Sales",
            // and keeps the entry for 0 as the default.
            for (int txnType = 0; txnType < 3; txnType++)
            {
                // The empty default is never kept, because every value from 0 to 2 matches a case.
                string val = string.Empty;
                switch (txnType)
                {
                    case 0:
                        val = "All";
                        break;
                    case 1:
                        val = "Sales";
                        break;
                    case 2:
                        val = "Purchases";
                        break;
                }

                var item = new TransactionTypeItem() { Type = txnType, TypeName = val };
                this.cmbTransactionType.Items.Add(item);

                if (txnType == 0)
                    defaultTransactionTypeItem = item;
            }
            // All is selected before the handler is attached, so this default is not written into
            // the view model.
            this.cmbTransactionType.SelectedItem = defaultTransactionTypeItem;

            this.cmbTransactionType.SelectionChanged += cmbTransactionType_SelectionChanged;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // For ABasics product profiles, any element bound to this visibility is collapsed.
            if (RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.ABasics)
            {
                AccountRightBasicsNoVisibility = Visibility.Collapsed;
            }
        }

        #region ViewModel Events

        public override void OnFiltersReset()
        {
            // Re-selects the type 0 entry; since the handler is attached, a change of selection
            // also resets SelectedTxnType to 0.
            this.cmbTransactionType.SelectedItem = this.cmbTransactionType.GetItems<TransactionTypeItem>().FirstOrDefault(item => item.Type == 0);
        }

        private void cmbTransactionType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Events that only remove items leave the stored transaction type unchanged.
            if (e.AddedItems.Count == 0)
            {
                return;
            }
            // An added item that is not a TransactionTypeItem is ignored.
            var item = e.AddedItems[0] as TransactionTypeItem;
            if (item == null)
            {
                return;
            }
            DataViewModel.FilterPropertyProvider.SelectedTxnType = item.Type;
        }

        #endregion

    }

    /// <summary>
    /// Pairs a numeric transaction type with its label. ToString returns the label, which a combo
    /// shows when no template or display path is set.
    /// </summary>
    public class TransactionTypeItem
    {
        public int Type;
        public string TypeName;

        public override string ToString()
        {
            return TypeName;
        }
    }
}
