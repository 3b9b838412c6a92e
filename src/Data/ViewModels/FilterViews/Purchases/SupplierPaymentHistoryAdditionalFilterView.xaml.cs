/*
 * Code-behind for the supplier payment history additional filter panel. It exposes the purchase
 * order range, supplier invoice number range and memo text boxes as string properties, each tagged
 * with a FieldMapper key so filter values can be read from and written to the controls by key. The
 * constructor builds the XAML controls, then shows the currency tab only when multi-currency is on
 * and lets the session date be left empty. ValidateView returns true for any view index.
 */
using System.Diagnostics.CodeAnalysis;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    /// <summary>
    /// Interaction logic for SupplierPaymentHistoryAdditionalFilterView.xaml
    /// </summary>
    public partial class SupplierPaymentHistoryAdditionalFilterView
    {
        #region Nested Types

        /// <summary>
        /// Keys used by the FieldMapper attributes below to pair a property with a filter field.
        /// </summary>
        public enum MappingKeys
        {
            POFrom,
            POTo,
            SupplierInvoiceNoFrom,
            SupplierInvoiceNoTo,
            Memo,
            CustomList1,
            CustomList2,
            CustomList3,
        }

        /// <summary>
        /// Values from 0 upward follow the tab order of uiTabControl, so SelectedTab can cast the
        /// index directly; Unknown (-1) stands for no selection.
        /// </summary>
        private enum Tabs
        {
            Unknown    = -1,
            Transactions,
            Categories,
            Users,
            Currency
        }

        #endregion

        #region Constructors

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SupplierPaymentHistoryAdditionalFilterView()
        {
            // Must run first, because the next lines use controls defined in the XAML.
            InitializeComponent();
            // Hidden rather than Collapsed, so the tab still takes up its space in the layout.
            tabCurrency.Visibility = DataModelsService.RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            // An empty session date counts as valid.
            sessionDateControl.DateValidator.IsValidEmpty = true;
        }

        #endregion

        #region Overrides

        public override bool ValidateView(int viewIndex)
        {
            return true;
        }

        #endregion

        #region Properties

        private Tabs SelectedTab
        {
            get
            {
                // A negative index, such as -1 when no tab is selected, maps to Unknown; otherwise
                // index 2 gives Users, and so on.
                if (uiTabControl.SelectedIndex < 0)
                {
                    return Tabs.Unknown;
                }
                return (Tabs) uiTabControl.SelectedIndex;
            }
        }

        [FieldMapper(MappingKeys.POFrom)]
        public string POFrom
        {
            // Null is passed as the default for blank text, so an empty box yields null rather
            // than an empty string.
            get { return (txtPOFrom.Text).DefaultWhenBlank(null); }
            set { txtPOFrom.Text = value; }
        }

        [FieldMapper(MappingKeys.POTo)]
        public string POTo
        {
            get { return (txtPOTo.Text).DefaultWhenBlank(null); }
            set { txtPOTo.Text = value; }
        }

        [FieldMapper(MappingKeys.SupplierInvoiceNoFrom)]
        public string SupplierInvoiceNoFrom
        {
            get { return (txtSupplierInvoiceNoFrom.Text).DefaultWhenBlank(null); }
            set { txtSupplierInvoiceNoFrom.Text = value;}
        }

        [FieldMapper(MappingKeys.SupplierInvoiceNoTo)]
        public string SupplierInvoiceNoTo
        {
            get { return (txtSupplierInvoiceNoTo.Text).DefaultWhenBlank(null); }
            set { txtSupplierInvoiceNoTo.Text = value; }
        }

        [FieldMapper(MappingKeys.Memo)]
        public string Memo
        {
            get { return (txtMemo.Text).DefaultWhenBlank(null); }
            set { txtMemo.Text = value; }
        }

        #endregion
    }
}
