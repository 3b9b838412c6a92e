/*
 * Fills an exception-type combo and a transaction-type combo with keyed items and restores their
 * selections and the period 13 option from report parameters. The zero-balance box is restored
 * from FilterPropertyProvider instead. User changes to the combos and the box are written back to
 * FilterPropertyProvider. Period 13 is only announced through Period13OptionChanged and read
 * through Period13Option. Setup runs only when the constructor receives a
 * TaxCodeExceptionsCashDataViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Interaction logic for TaxCodeExceptionsCashFilterRibbonView.xaml
    /// </summary>
    public partial class TaxCodeExceptionsCashFilterRibbonView
    {
        #region Properties

        /// <summary>
        /// Hides the base DataViewModel with a typed view; it is null when the base holds any other
        /// view model type.
        /// </summary>
        public TaxCodeExceptionsCashDataViewModel DataViewModel
        {
            get { return base.DataViewModel as TaxCodeExceptionsCashDataViewModel; }
        }

        public int SelectedExceptionType
        {
            get
            {
                var selectedItem = cmbExceptionType.GetSelectedItem<ReportFilterComboItem>();
                // Returns 0 when nothing is selected, the same key OnFiltersReset selects.
                return selectedItem != null ? selectedItem.Key : 0;
            }
        }

        public int SelectedTxnType
        {
            get
            {
                var selectedItem = cmbTransactionType.GetSelectedItem<ReportFilterComboItem>();
                return selectedItem != null ? selectedItem.Key : 0;
            }
        }

        public Period13Options Period13Option
        {
            get
            {
                return cmbFilterByTransaction.SelectedPeriod13Option;
            }
        }

        /// <summary>
        /// Keys become the combo item keys, are matched against the "TXNTYPE" report parameter and
        /// are stored as SelectedTxnType; key 0 is the reset default.
        /// </summary>
        private static readonly Dictionary<int, string> SourceJournalTextMap = new Dictionary<int, string>
                                                                                {
                                                                                    {0, "All"},
                                                                                    {4, "Spend Money"},
                                                                                    {5, "Receive Money"},
                                                                                    {2, "General Journal Entries"}
                                                                                };
        

        #endregion

        #region Constructors

        public TaxCodeExceptionsCashFilterRibbonView() : this(null)
        {
        }

        public TaxCodeExceptionsCashFilterRibbonView(IReportDataViewModel taxCodeExceptionsCashDataViewModel)
            : base(taxCodeExceptionsCashDataViewModel)
        {
            InitializeComponent();
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }
        #endregion

        #region Event Handlers
        public event EventHandler Period13OptionChanged;

        private void InitialiseFilterItems()
        {
            var taxText = VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
            // The fallback makes the NoCode label read "No Tax Code" when no localised text
            // exists.
            if (string.IsNullOrEmpty(taxText)) { taxText = "Tax"; }

            // Tax Missing - TaxExceptionType.NoCode
            // Incorrect Tax - TaxExceptionType.DifferentCode
            for (int i = 0; i < 3; i++)
            {
                // Each key i from 0 to 2 takes the label of the TaxExceptionType member with that
                // value. The selection handler stores the key, not the label.
                string displayValue = string.Empty;
                switch (i)
                {
                    case (int)TaxExceptionType.All:
                        displayValue = "All";
                        break;
                    case (int)TaxExceptionType.NoCode:
                        displayValue = "No " + taxText + " Code";
                        break;
                    case (int)TaxExceptionType.DifferentCode:
                        displayValue = "Different Default Code";
                        break;
                }

                cmbExceptionType.Items.Add(new ReportFilterComboItem { Key = i, Value = displayValue });
            }

            // General Journal Entries - 2
            // Receive Money - 5
            // Spend Money - 4
            foreach (var journalText in SourceJournalTextMap)
            {
                cmbTransactionType.Items.Add(new ReportFilterComboItem { Key = journalText.Key, Value = journalText.Value });
            }

            // Restored before its handler is attached, so restoring does not raise
            // Period13OptionChanged.
            cmbFilterByTransaction.SelectedPeriod13Option =
               DataViewModel.GetReportParameter<Period13Options>("13OPTION");

            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;

            // Selects the item whose key equals the "EXCEPTTYPE" parameter; if none matches,
            // FirstOrDefault yields null, the combo stays empty and SelectedExceptionType reads 0.
            // The handler is attached afterwards, so this does not write back.
            cmbExceptionType.SelectedItem =
            cmbExceptionType.GetItems<ReportFilterComboItem>().FirstOrDefault(
                item => item.Key == DataViewModel.GetReportParameter<int>("EXCEPTTYPE"));

            cmbExceptionType.SelectionChanged += cmbExceptionType_SelectionChanged;

            // Same lookup for "TXNTYPE". For example, a parameter of 5 selects "Receive Money"
            // from the map.
            cmbTransactionType.SelectedItem =
            cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(
                item => item.Key == DataViewModel.GetReportParameter<int>("TXNTYPE"));

            cmbTransactionType.SelectionChanged += cmbTransactionType_SelectionChanged;

            // Set before subscribing so the restore does not write back. Checked and Unchecked
            // share one handler.
            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
        }

        /// <summary>
        /// The handlers are attached by now, so selecting key 0 in both combos also writes 0 to
        /// SelectedExceptionType and SelectedTxnType. The zero-balance box is re-read from the
        /// provider rather than cleared, and period 13 is left unchanged.
        /// </summary>
        public override void OnFiltersReset()
        {
            cmbExceptionType.SelectedItem =
            cmbExceptionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);

            cmbTransactionType.SelectedItem =
               cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);

            chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
        }
        private void cmbExceptionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems is empty when the selection is cleared, for example when SelectedItem is
            // set to null; the provider then keeps its previous key.
            if (e.AddedItems.Count == 0) return;
            var item = e.AddedItems[0] as ReportFilterComboItem;
            if (item == null) return;
            DataViewModel.FilterPropertyProvider.SelectedExceptionType = item.Key;
        }

        private void cmbTransactionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0) return;
            var item = e.AddedItems[0] as ReportFilterComboItem;
            if (item == null) return;
            DataViewModel.FilterPropertyProvider.SelectedTxnType = item.Key;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) IsChecked is stored as false.
            DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue ? chkIncludeZeroBal.IsChecked.Value : false;
        }
        #endregion
    }
}
