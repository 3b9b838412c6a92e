/*
 * Ribbon filter view for the recurring sales and purchases report, with two linked combo boxes: a
 * transaction type (All, Sales, Purchases) and a status list whose wording follows that type. The
 * constructor fills both lists, selects their defaults and only then attaches the selection
 * handlers, so the startup selections are not pushed to the view model. Changing the transaction
 * type rebuilds the status list, resets it to its first entry and writes the type to the data view
 * model's filter property provider. Changing the status writes its key to the same provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Recurring
{
    /// <summary>
    /// Interaction logic for RecurringSalesPurchasesFilterRibbonView.xaml
    /// </summary>
    public partial class RecurringSalesPurchasesFilterRibbonView
    {
        public RecurringSalesPurchasesFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// The model may be null, as the parameterless constructor passes; both selection handlers
        /// then return without writing anything.
        /// </summary>
        public RecurringSalesPurchasesFilterRibbonView(RecurringSalesPurchasesDataViewModel recurringTransactionsDataViewModel)
            : base(recurringTransactionsDataViewModel)
        {
            // Set before InitializeComponent; OnInitialized collapses it again when the product is
            // Basics.
            AccountRightBasicsNoVisibility = Visibility.Visible;

            InitializeComponent();
            // Must follow InitializeComponent, because it fills the combo boxes that the markup
            // creates.
            InitialiseFilterItems();            
        }

        /// <summary>
        /// Null when no model was passed or when the base model is of another type.
        /// </summary>
        public RecurringSalesPurchasesDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel as RecurringSalesPurchasesDataViewModel;
            }
        }

        /// <summary>
        /// The key of the chosen item (-2 All, 5 Sales, 6 Purchases), or -2 when nothing is
        /// selected. Setting a key that is not in the list leaves the combo with no selection.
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

                return -2;
            }
            set
            {
                cmbTransactionType.SelectedItem = cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == value);
            }
        }

        /// <summary>
        /// The key of the chosen status item, or 0 (the "All" entry) when nothing is selected.
        /// </summary>
        public int SelectedStatusType
        {
            get
            {
                ReportFilterComboItem selectedItem = cmbSalePurchaseStatusType.GetSelectedItem<ReportFilterComboItem>();
                if (selectedItem != null)
                {
                    return selectedItem.Key;
                }

                return 0;
            }
            set
            {
                cmbSalePurchaseStatusType.SelectedItem = cmbSalePurchaseStatusType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == value);
            }
        }

        /// <summary>
        /// Key -2 is the "All" value that SelectedTxnType returns and that the selection handler
        /// maps to SalesAndPurchases.
        /// </summary>
        private static readonly Dictionary<int, string> TransactionTypeMap = new Dictionary<int, string>
        {              
            { -2, "All" },
            { 5, "Sales" },
            { 6, "Purchases" }
        };

        private void InitialiseFilterItems()
        {
            foreach (KeyValuePair<int, string> entry in TransactionTypeMap)
            {
                cmbTransactionType.Items.Add(new ReportFilterComboItem() { Key = entry.Key, Value = entry.Value });
            }
            // Selected before the handler is attached, so this default does not reach the filter
            // property provider.
            cmbTransactionType.SelectedItem = cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == -2);
            cmbTransactionType.SelectionChanged += cmbTransactionType_SelectionChanged;

            // Fills the status list with its default selection before its handler is attached, for
            // the same reason.
            SetSalesPurchaseStatusType(TransType.SalesAndPurchases);
            cmbSalePurchaseStatusType.SelectionChanged += cmbSalePurchaseStatusType_SelectionChanged;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);            
            if (RFDataViewModelFactory.ProductProfile.ProductCode ==
                Huxley.API.Configuration.ProductCode.Basics)
            {
                AccountRightBasicsNoVisibility = Visibility.Collapsed;
            }
        }
        private enum TransType
        {
            SalesAndPurchases = 0,
            SalesOnly = 1,
            PurchasesOnly = 2
        }

        /// <summary>
        /// Clears and refills the status combo with keys 0 to 3 and selects key 0. Index 2 (Orders)
        /// is skipped for the Basics product, so there the keys are 0, 1 and 3 and do not match
        /// item positions. For example, PurchasesOnly on a non-Basics product gives "All
        /// Purchases", "Quotes", "Orders", "Bills".
        /// </summary>
        private void SetSalesPurchaseStatusType(TransType tranType)
        {
            cmbSalePurchaseStatusType.Items.Clear();
            ReportFilterComboItem defaultItem = null;
            for (int i = 0; i < 4; i++)
            {
                string displayText = string.Empty;
                switch (i)
                {
                    case 0:
                        switch (tranType)
                        {
                            case TransType.SalesAndPurchases:
                                displayText = "All Sales and Purchases";
                                break;
                            case TransType.SalesOnly:
                                displayText = "All Sales";
                                break;
                            case TransType.PurchasesOnly:
                            default:
                                displayText = "All Purchases";
                                break;
                        }
                        break;
                    case 1:
                        displayText = "Quotes";
                        break;
                    case 2:
                        // The continue skips the Add below, so no Orders item is created.
                        if (RFDataViewModelFactory.ProductProfile.ProductCode == Huxley.API.Configuration.ProductCode.Basics)
                        {
                            continue;
                        }
                        displayText = "Orders";
                        break;
                    case 3:
                        switch (tranType)
                        {
                            case TransType.SalesAndPurchases:
                                displayText = "Invoices and Bills";
                                break;
                            case TransType.SalesOnly:
                                displayText = "Invoices";
                                break;
                            case TransType.PurchasesOnly:
                            default:
                                displayText = "Bills";
                                break;
                        }
                        break;
                }
                cmbSalePurchaseStatusType.SelectedValuePath = "Content";
                var comboItem = new ReportFilterComboItem() { Key = i, Value = displayText };
                cmbSalePurchaseStatusType.Items.Add(comboItem);
                // Index 0 always passes the skip check above, so the default is always the "All"
                // entry.
                if (i == 0)
                {
                    defaultItem = comboItem;
                }
            }

            if (defaultItem != null)
            {
                // Once the handler is attached, this selection raises it, so the provider's status
                // goes back to 0 after each rebuild.
                cmbSalePurchaseStatusType.SelectedItem = defaultItem;
            }
        }

        public override void OnFiltersReset()
        {            
            // Resets only the status combo to key 0; the transaction type combo keeps its
            // selection.
            cmbSalePurchaseStatusType.SelectedItem = cmbSalePurchaseStatusType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);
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

            int selectedTransType = comboItem.Key;
            // Rebuilding the status list here resets the status, which writes 0 to the provider
            // through the status handler before the type is written below. Unknown keys fall back
            // to the combined wording.
            switch (selectedTransType)
            {
                case -2:
                    SetSalesPurchaseStatusType(TransType.SalesAndPurchases);
                    break;
                case 5:
                    SetSalesPurchaseStatusType(TransType.SalesOnly);
                    break;
                case 6:
                    SetSalesPurchaseStatusType(TransType.PurchasesOnly);
                    break;
                default:
                    SetSalesPurchaseStatusType(TransType.SalesAndPurchases);
                    break;
            }

            // The status list is rebuilt even without a model, so the display stays consistent.
            if (this.DataViewModel == null) return;
            this.DataViewModel.FilterPropertyProvider.SelectedTxnType = selectedTransType;
        }

        private void cmbSalePurchaseStatusType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores events with no model and events from a cleared selection, such as the
            // Items.Clear in SetSalesPurchaseStatusType.
            if (DataViewModel == null || e.AddedItems.Count == 0) return;

            var comboItem = e.AddedItems[0] as ReportFilterComboItem;
            if (comboItem == null) return;

            DataViewModel.FilterPropertyProvider.SelectedStatusType = comboItem.Key;
        }        
    }
}
