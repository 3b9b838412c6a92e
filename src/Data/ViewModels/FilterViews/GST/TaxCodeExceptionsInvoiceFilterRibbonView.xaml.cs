/*
 * Drives the ribbon filters for the tax code exceptions invoice report, but only when the view
 * model is a TaxCodeExceptionsInvoiceDataViewModel. It then fills the exception type, default tax
 * code and source journal combos and loads each control's current value from the view model's
 * FilterPropertyProvider. Next it attaches handlers that write each later change back to that
 * provider. Choosing a source journal also narrows the sale/purchase status combo and copies its
 * resulting selection to the provider. Trial product profiles restrict the status combo to sales
 * at initialisation, and OnFiltersReset returns every control to its default, so the handlers push
 * the defaults to the provider.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    public partial class TaxCodeExceptionsInvoiceFilterRibbonView
    {
        /// <summary>
        /// Keys are the source journal values stored as SelectedTxnType; 0, 6 and 7 are the same
        /// keys the transaction type handler switches on, and OnFiltersReset selects 0.
        /// </summary>
        private static readonly Dictionary<int, string>
            SourceJournalTextMap = new Dictionary<int, string>
            {
                {0, "All"},
                {6, "Sales"},
                {7, "Purchases"}
            };

        public TaxExceptionType SelectedExceptionType
        {
            get
            {
                // SelectedValuePath is set to "Value" in InitialiseFilterItems, so SelectedValue
                // is the chosen item's TaxExceptionType.
                return (TaxExceptionType) cmbExceptionType.SelectedValue;
            }
        }

        public int SelectedTxnType
        {
            get
            {
                // Falls back to 0, the key used for All, when no item comes back.
                var item = cmbTransactionType.GetSelectedItem<ReportFilterComboItem>();
                if (item != null)
                {
                    return item.Key;
                }

                return 0;
            }
        }

        public VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus SelectedStatus
        {
            get
            {
                return cmbFilterBySalePurchaseStatus.SelectedValue;
            }
        }

        /// <summary>
        /// Null when DataViewModel is not a TaxCodeExceptionsInvoiceDataViewModel; the filter
        /// items and handlers are then not set up.
        /// </summary>
        public TaxCodeExceptionsInvoiceDataViewModel TCExceptionDataViewModel
        {
            get
            {
                return DataViewModel as TaxCodeExceptionsInvoiceDataViewModel;
            }
        }

        public DefaultCodeType SelectedDefaultTaxCodeType
        {
            get
            {
                // Like SelectedExceptionType, this relies on SelectedValuePath "Value"; the setter
                // selects the item whose DefaultCodeType matches.
                return (DefaultCodeType) cmbDefaultTaxCodeType.SelectedValue;
            }

            set
            {
                cmbDefaultTaxCodeType.SelectedValue = value;
            }
        }

        public TaxCodeExceptionsInvoiceFilterRibbonView()
            :this(null)
        { }

        public TaxCodeExceptionsInvoiceFilterRibbonView(IReportDataViewModel taxCodeExceptionsInvoiceDataViewModel)
            : base(taxCodeExceptionsInvoiceDataViewModel)
        {
            InitializeComponent();

            // Handlers are only attached inside InitialiseFilterItems, so they can use
            // TCExceptionDataViewModel without a null check.
            if (TCExceptionDataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        private void InitialiseFilterItems()
        {
            TaxCodeTypeText.Text = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeException_DefaultTaxCode");
            string taxCodeText = RFLocalisationUtil.GetRFLocalisedText("Report_Common_Tax_Text");
            // Falls back when the localised text is missing, so the second exception item then
            // reads "No Tax Code".
            if (string.IsNullOrEmpty(taxCodeText))
            {
                taxCodeText = "Tax";
            }

            cmbExceptionType.SelectedValuePath = "Value";
            cmbExceptionType.Items.Add(new ExceptionTypeComboBoxItem("All", TaxExceptionType.All));
            cmbExceptionType.Items.Add(new ExceptionTypeComboBoxItem("No " + taxCodeText + " Code", TaxExceptionType.NoCode));
            cmbExceptionType.Items.Add(new ExceptionTypeComboBoxItem("Different Default Code", TaxExceptionType.DifferentCode));

            cmbDefaultTaxCodeType.SelectedValuePath = "Value";
            cmbDefaultTaxCodeType.Items.Add(new DefaultTaxCodeComboBoxItem("Use Account Code", DefaultCodeType.AccountCode));
            cmbDefaultTaxCodeType.Items.Add(new DefaultTaxCodeComboBoxItem("Use Card or Item Code", DefaultCodeType.CardOrItemCode));

            // Initialise Source Journal Combo
            foreach (var kvp in SourceJournalTextMap)
            {
                cmbTransactionType.Items.Add(new ReportFilterComboItem {Key = kvp.Key, Value = kvp.Value});
            }

            // Each control takes its value from the provider before its handler is attached, so
            // loading the stored filters neither writes them back nor runs the status narrowing in
            // the transaction type handler.
            cmbExceptionType.SelectedValue = TCExceptionDataViewModel.FilterPropertyProvider.SelectedExceptionType;
            cmbExceptionType.SelectionChanged += cmbExceptionType_SelectionChanged;

            // FirstOrDefault leaves nothing selected if the stored key is not 0, 6 or 7.
            cmbTransactionType.SelectedItem = cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == TCExceptionDataViewModel.FilterPropertyProvider.SelectedTxnType);
            cmbTransactionType.SelectionChanged += cmbTransactionType_SelectionChanged;

            cmbFilterBySalePurchaseStatus.SelectedValue = TCExceptionDataViewModel.FilterPropertyProvider.SelectedStatusType;
            cmbFilterBySalePurchaseStatus.SelectionChanged += cmbFilterBySalePurchaseStatus_SelectionChanged;
            
            cmbDefaultTaxCodeType.SelectedValue = TCExceptionDataViewModel.FilterPropertyProvider.SelectedDefaultCodeType;
            cmbDefaultTaxCodeType.SelectionChanged += cmbDefaultTaxCodeType_SelectionChanged;

            // Setup display zero balance accounts option
            chkIncludeZeroBal.IsChecked = TCExceptionDataViewModel.FilterPropertyProvider.IncludeZeroBalance;
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
            chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // Account Right Basics No Not Allow Change Who Buy Who Sell.
            if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode ==
                ProductCode.ApplicationTrial)
            {
                AccountRightBasicsNoVisibility = Visibility.Collapsed;
                cmbFilterBySalePurchaseStatus.SetToSalesOnly();
            }
        }

        public override void OnFiltersReset()
        {
            // Because the handlers are attached, each change here reaches the provider; a control
            // that already shows its default raises no SelectionChanged.
            cmbExceptionType.SelectedItem = cmbExceptionType.GetItems<ExceptionTypeComboBoxItem>().FirstOrDefault(item => item.Value == TaxExceptionType.All);
            // Transaction type is reset before the status: selecting key 0 widens the status combo
            // to sales and purchases, and the next line then sets All on it.
            cmbTransactionType.SelectedItem = cmbTransactionType.GetItems<ReportFilterComboItem>().FirstOrDefault(item => item.Key == 0);
            cmbFilterBySalePurchaseStatus.SelectedValue = global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.All;
            cmbDefaultTaxCodeType.SelectedItem = cmbDefaultTaxCodeType.GetItems<DefaultTaxCodeComboBoxItem>().FirstOrDefault(item => item.Value == DefaultCodeType.AccountCode);
            chkIncludeZeroBal.IsChecked = false;
        }

        private void cmbExceptionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty AddedItems means the selection was cleared; returning here keeps a null
            // SelectedValue out of the cast.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            TCExceptionDataViewModel.FilterPropertyProvider.SelectedExceptionType = (TaxExceptionType) cmbExceptionType.SelectedValue;
        }

        private void cmbTransactionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            var item = e.AddedItems[0] as ReportFilterComboItem;
            if (item == null)
            {
                return;
            }

            // Example: choosing Purchases gives key 7, which is stored as SelectedTxnType and
            // limits the status combo to purchases; the handler then copies whatever status that
            // combo holds to the provider. A key outside 0, 6 and 7 leaves the combo unchanged.
            int selectedValue = item.Key;
            TCExceptionDataViewModel.FilterPropertyProvider.SelectedTxnType = selectedValue;

            // Update status filter based on SelectedTxnType
            switch (selectedValue)
            {
                case 0: // 0:All
                    cmbFilterBySalePurchaseStatus.SetToSalesAndPurchases();
                    break;
                case 6: // 6:Sales
                    cmbFilterBySalePurchaseStatus.SetToSalesOnly();
                    break;
                case 7: // 7:Purchases
                    cmbFilterBySalePurchaseStatus.SetToPurchasesOnly();
                    break;
            }
            // Read after the switch so the provider receives the status as it stands once the
            // combo has been narrowed.
            TCExceptionDataViewModel.FilterPropertyProvider.SelectedStatusType = cmbFilterBySalePurchaseStatus.SelectedValue;
        }

        private void cmbFilterBySalePurchaseStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            TCExceptionDataViewModel.FilterPropertyProvider.SelectedStatusType = cmbFilterBySalePurchaseStatus.SelectedValue;
        }

        private void cmbDefaultTaxCodeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            TCExceptionDataViewModel.FilterPropertyProvider.SelectedDefaultCodeType = (DefaultCodeType) cmbDefaultTaxCodeType.SelectedValue;
        }

        private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, and an indeterminate state is stored as false; both Checked
            // and Unchecked route here.
            TCExceptionDataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.GetValueOrDefault(false);
        }
    }

    /// <summary>
    /// Combo item carrying a TaxExceptionType; its Value property is what SelectedValuePath "Value"
    /// reads.
    /// </summary>
    public class ExceptionTypeComboBoxItem : ComboBoxItem
    {
        public TaxExceptionType Value { get; private set; }

        public ExceptionTypeComboBoxItem(string text, TaxExceptionType value)
        {
            Content = text;
            Value = value;
        }

        public override string ToString()
        {
            // Content is set from the string argument, so the cast holds for items built by this
            // constructor.
            return (string) Content;
        }
    }

    /// <summary>
    /// Same pattern as ExceptionTypeComboBoxItem, but for DefaultCodeType.
    /// </summary>
    public class DefaultTaxCodeComboBoxItem : ComboBoxItem
    {
        public DefaultCodeType Value { get; private set; }

        public DefaultTaxCodeComboBoxItem(string text, DefaultCodeType value)
        {
            Content = text;
            Value = value;
        }

        public override string ToString()
        {
            return (string)Content;
        }
    }
}
