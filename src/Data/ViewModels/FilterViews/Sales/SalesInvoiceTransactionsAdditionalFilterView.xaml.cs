namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;

    using Huxley.API.Configuration;
    using Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
    using Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
    using Huxley.RF.Data.Models.DataModelsService;
    using Huxley.Utilities;

    /// <summary>
    /// Interaction logic for SalesInvoiceTransactionsAdditionalFilterView.xaml
    /// </summary>
    public partial class SalesInvoiceTransactionsAdditionalFilterView : CustomControlHost
    {
        /// <summary>
        /// Display Tabs
        /// </summary>
        private enum Tabs
        {
            /// <summary>
            /// Unknown
            /// </summary>
            Unknown = -1,

            /// <summary>
            /// The transactions tab
            /// </summary>
            Transactions = 0,

            /// <summary>
            /// The employees tab
            /// </summary>
            Employees,

            /// <summary>
            /// The referral sources tab
            /// </summary>
            Referrals,

            /// <summary>
            /// The categories tab
            /// </summary>
            Categories,

            /// <summary>
            /// The shipping methods tab
            /// </summary>
            ShipVia,

            /// <summary>
            /// The currency tab
            /// </summary>
            Currency
        }

        /// <summary>
        /// Gets the visibility of the Account Right Basics No
        /// </summary>
        public Visibility AccountRightBasicsNoVisibility { get; internal set; }

        public Visibility CurrencyVisibility { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoiceTransactionsAdditionalFilterView"/> class.
        /// </summary>
        public SalesInvoiceTransactionsAdditionalFilterView()
        {
            // Both visibilities are set before InitializeComponent, so the XAML bindings read the
            // final values when the view is built.
            this.AccountRightBasicsNoVisibility = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.ComputingAccountantsNZ ? Visibility.Collapsed : Visibility.Visible;
            this.CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
            this.InitializeComponent();
            // An empty promised date counts as valid, so the date can be left blank.
            this.promisedDateControl.DateValidator.IsValidEmpty = true;
        }

        /// <summary>
        /// A negative SelectedIndex, meaning no tab is selected, maps to Unknown. Otherwise the
        /// index is cast directly, so the tab order in the XAML must match the Tabs values.
        /// </summary>
        private Tabs SelectedTab => this.uiTabControl.SelectedIndex < 0 ? Tabs.Unknown : (Tabs)this.uiTabControl.SelectedIndex;

        /// <summary>
        /// Method used to validate current settings of the view.
        /// </summary>
        /// <param name="viewIndex">Index of view.</param>
        /// <returns>True if there are no errors, otherwise false.</returns>
        public override bool ValidateView(int viewIndex)
        {
            // This view always passes validation, whatever its field values.
            return true;
        }

        /// <summary>
        /// Each filter property is tied to its report setting through its MappingKeys value. The
        /// getter returns null for blank text, so an empty box means the criterion is not set.
        /// </summary>
        [FieldMapper(MappingKeys.CustomerPOFrom)]
        public string CustomerPOFrom
        {
            get
            {
                return this.txtPOFrom.Text.DefaultWhenBlank(null);
            }

            set
            {
                this.txtPOFrom.Text = value;
            }
        }

        [FieldMapper(MappingKeys.CustomerPOTo)]
        public string CustomerPOTo
        {
            get
            {
                return this.txtPOTo.Text.DefaultWhenBlank(null);
            }

            set
            {
                this.txtPOTo.Text = value;
            }
        }

        [FieldMapper(MappingKeys.Memo)]
        public string Memo
        {
            get
            {
                return this.txtMemo.Text.DefaultWhenBlank(null);
            }

            set
            {
                this.txtMemo.Text = value;
            }
        }

        /// <summary>
        /// Mapping keys
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "Enum value may be used in XAML")]
        public enum MappingKeys
        {
            /// <summary>
            /// These key values identify the mapped fields, so renaming or reordering them can
            /// change which report setting each property maps to.
            /// </summary>
            CustomerPOFrom,
            CustomerPOTo,
            Memo,
        }
    }
}
