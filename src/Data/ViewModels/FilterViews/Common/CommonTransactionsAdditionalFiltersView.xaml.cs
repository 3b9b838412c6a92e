/*
 * Code-behind for several WPF report filter controls. The transactions filter view works out tab
 * and field visibility from the product profile and the multi-currency setting before its XAML
 * loads, then judges each tab by its index. AmountRangeFilter and AmountFilter wrap amount boxes,
 * check their values when focus leaves or the amount changes, and show errors through an Alerter
 * tied to the bmAmountRange message element. PostcodeRangeFilter turns blank text into null and
 * reports a filter when either bound is set. IdentifierFilterLabel hides itself under the same
 * product rule as the view.
 */
extern alias Huxley_RF_API;

using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Interaction logic for CommonTransactionsAdditionalFiltersView.xaml
    /// </summary>
    public partial class CommonTransactionsAdditionalFiltersView : CustomControlHost, IComponentConnector
    {
        /// <summary>
        /// Key passed to the FieldMapper attribute on MemoPayee.
        /// </summary>
        public enum MappingKeys
        {
            MemoPayee
        }

        /// <summary>
        /// ValidateView casts its integer index to this enum, so member order must follow tab
        /// order. Transactions is 0 and Currencies is 7, and -1 maps to Unknown.
        /// </summary>
        enum Tabs
        {
            Unknown = -1,
            Transactions,
            LinkedCustomers,
            BankCards,
            Cards,
            Jobs,
            Categories,
            UserId,
            Currencies
        }

        public Visibility AccountRightBasicsNoVisibility { get; internal set; }

        public Visibility LinkedCustomersTabVisibility { get; internal set; }

        public Visibility BankCardsTabVisibility { get; internal set; }
        public Visibility CardsTabVisibility { get; internal set; }
        public Visibility JobsTabVisibility { get; internal set; }
        public Visibility CurrencyVisibility { get; internal set; }
        public Visibility IdentifierVisibility { get; internal set; }

        /// <summary>
        ///     Filter view covering transaction details, linked customers, bank cards, cards, jobs,
        ///     categories, users and currencies.
        /// </summary>
        public CommonTransactionsAdditionalFiltersView()
        {
            // These tabs and the identifier filter start hidden and are shown only when something
            // sets their visibility through the internal setters.
            LinkedCustomersTabVisibility = Visibility.Collapsed;
            BankCardsTabVisibility = Visibility.Collapsed;
            CardsTabVisibility = Visibility.Collapsed;
            JobsTabVisibility = Visibility.Collapsed;
            IdentifierVisibility = Visibility.Collapsed;

            // Collapsed only when the product code is AccountRightBasics, and visible for every
            // other product.
            AccountRightBasicsNoVisibility =
                DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode ==
                ProductCode.AccountRightBasics
                    ? Visibility.Collapsed
                    : Visibility.Visible;

            // Follows the factory's multi-currency flag, the same flag that decides whether the
            // Currencies tab passes ValidateView.
            CurrencyVisibility = DataModelsService.RFDataViewModelFactory.UseMultiCurrency
                ? Visibility.Visible
                : Visibility.Collapsed;

            // The visibility properties are set before InitializeComponent, so they already hold
            // their values when the XAML is loaded.
            InitializeComponent();

            // the session date may be left empty
            sessionDateControl.DateValidator.IsValidEmpty = true;
        }

        /// <summary>
        /// Every mapped tab passes except Currencies, which passes only when multi-currency is on.
        /// For example, index 7 with UseMultiCurrency false returns false. Index -1 returns false,
        /// and so does any index outside -1..7, such as 8, through the default branch.
        /// </summary>
        public override bool ValidateView( int viewIndex )
        {
            switch( (Tabs)viewIndex )
            {
                case Tabs.Transactions:
                    return true;

                case Tabs.LinkedCustomers:
                    return true;

                case Tabs.BankCards:
                    return true;

                case Tabs.Cards:
                    return true;

                case Tabs.Jobs:
                    return true;

                case Tabs.Categories:
                    return true;

                case Tabs.UserId:
                    return true;

                case Tabs.Currencies:
                    return DataModelsService.RFDataViewModelFactory.UseMultiCurrency;

                case Tabs.Unknown: //Signals that we didnt map the tab int.  dont care about it.
                    return false;

                default:
                    return false;
            }
        }

        #region Properties

        [FieldMapper( MappingKeys.MemoPayee )]
        public string MemoPayee
        {
            // Blank text goes through DefaultWhenBlank with null as the default instead of being
            // returned as is.
            get { return txtMemoPayee.Text.DefaultWhenBlank<string>( null ); }
            set { txtMemoPayee.Text = value; }
        }

        #endregion
    }

    /// <summary>
    /// Interaction logic for AmountRangeFilter.xaml
    /// </summary>
    public partial class AmountRangeFilter : UserControl, IFilterSetControl, Huxley_RF_API::Microsoft.Windows.Controls.Ribbon.IRibbonControl
    {
        /// <summary>
        /// Shows its messages in bmAmountRange once the constructor assigns BlinkMessage.
        /// </summary>
        private Alerter MsgAlerter = new Alerter();

        public enum MappingKeys
        {
            AmountFrom = 0,
            AmountTo
        }

        public AmountRangeFilter()
        {
            InitializeComponent();

            MsgAlerter.BlinkMessage = bmAmountRange;
            // Both boxes check the range when they are about to lose keyboard focus, so a reversed
            // range is flagged as soon as the user leaves either field. The Validate result is
            // discarded here, so focus is not held back.
            txtAmountFrom.PreviewLostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(txtAmountFrom_PreviewLostKeyboardFocus);
            txtAmountTo.PreviewLostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(txtAmountTo_PreviewLostKeyboardFocus);
        }

        void txtAmountFrom_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            Validate();
        }

        void txtAmountTo_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            Validate();
        }

        /// <summary>
        /// The amount from which to filter.
        /// </summary>
        [FieldMapper( MappingKeys.AmountFrom )]
        public decimal? AmountFrom
        {
            get
            {
                return txtAmountFrom.Value;
            }
            set
            {
                txtAmountFrom.Value = value;
            }
        }

        /// <summary>
        /// The amount to which to filter.
        /// </summary>
        [FieldMapper( MappingKeys.AmountTo )]
        public decimal? AmountTo
        {
            get
            {
                return txtAmountTo.Value;
            }
            set
            {
                txtAmountTo.Value = value;
            }
        }

        public void Focus()
        {
            txtAmountFrom.Focus();
        }

        /// <summary>
        /// The fields are cleared only when both bounds are zero or missing. For example, (0, null)
        /// becomes (null, null), but (0, 50) is kept as 0 and 50, because only one side is zero.
        /// </summary>
        public void SetValues( decimal? amountFrom, decimal? amountTo )
        {
            // reset the values if they are both zero or empty, making 
            // the form control as empty.
            if ((!amountFrom.HasValue || amountFrom.Value == 0 ) &&
                (!amountTo.HasValue || amountTo.Value == 0))
            {
                amountFrom = null;
                amountTo = null;
            }

            AmountFrom = amountFrom;
            AmountTo = amountTo;
        }

        public bool Validate()
        {
            // Clears any earlier message first, so a corrected range no longer shows a stale
            // error.
            MsgAlerter.ResetMessage();
            var amountFrom = AmountFrom;
            var amountTo = AmountTo;

            // Fails only when both bounds are present and the lower one is greater. From 100 and
            // to 50 fails, 50 and 50 passes, and a missing bound always passes.
            if ( amountFrom.HasValue && amountTo.HasValue && amountFrom.Value > amountTo.Value )
            {
                MsgAlerter.ShowErrorMessage( "The starting amount is greater than the ending amount." );
                return false;
            }

            return true;
        }

        public bool HasFilters
        {
            get
            {
                // A bound set to 0 through the property counts as a filter; only SetValues clears
                // a pair of zeros.
                return AmountFrom.HasValue || AmountTo.HasValue;
            }
        }



    }

    /// <summary>
    /// Interaction logic for AmountFilter.xaml
    /// </summary>
    public partial class AmountFilter : UserControl, IFilterSetControl, Huxley_RF_API::Microsoft.Windows.Controls.Ribbon.IRibbonControl
    {
        private readonly Alerter _alerter = new Alerter();

        public AmountFilter()
        {
            InitializeComponent();
            // By default the limits cover the whole decimal range, so the value comparisons in
            // Validate cannot fail until a caller narrows MaxAmount or MinAmount.
            MaxAmount = decimal.MaxValue;
            MinAmount = -decimal.MaxValue;
            _alerter.BlinkMessage = bmAmountRange;
            txtAmount.AmountChanged += OnAmountChanged;
        }

        private void OnAmountChanged( object sender, AmountChangedEventArgs e )
        {
            // The result is written back into the event arguments, so the amount box learns
            // whether the new value was accepted.
            e.IsValidated = Validate();
        }

        /// <summary>
        /// The amount to be filtered.
        /// </summary>
        public decimal? Amount
        {
            get { return txtAmount.Value; }
            set { txtAmount.Value = value; }
        }

        /// <summary>
        /// This represends the same info as the Amount property but in its raw text form.
        /// </summary>
        public string AmountText
        {
            get { return txtAmount.Text; }
            set { txtAmount.Text = value; }
        }

        /// <summary>
        /// If true then auto-zero functionality enabled, otherwise false.
        /// </summary>
        public bool AutoZero
        {
            get { return txtAmount.AutoZeroUponFocus; }
            set { txtAmount.AutoZeroUponFocus = value; }
        }

        public decimal MaxAmount { get; set; }

        public decimal MinAmount { get; set; }

        public bool Validate()
        {
            _alerter.ResetMessage();

            // Text that gave no parsed value and does not start with a minus sign fails here,
            // which includes empty text. So does a value above MaxAmount. The message names a
            // bound one cent above the maximum, so MaxAmount 1000 reports 1000.01 formatted as
            // currency for the current culture.
            if ((!Amount.HasValue && !AmountText.StartsWith("-")) || (Amount > MaxAmount))
            {
                _alerter.ShowErrorMessage($"Value must be less than {MaxAmount + 0.01m:C2}");
                return false;
            }

            // Unparsed text with a leading minus counts as too low, as does any value under
            // MinAmount. This check runs only after the upper check has passed.
            if ((!Amount.HasValue && AmountText.StartsWith("-")) || (Amount < MinAmount))
            {
                _alerter.ShowErrorMessage($"Value must not be less than {MinAmount:C2}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only a parsed value counts; text that did not parse gives no filter.
        /// </summary>
        public bool HasFilters => Amount.HasValue;

        public void Focus()
        {
	        // Puts keyboard focus in the single amount box.
	        txtAmount.Focus();
        }




    }
    /// <summary>
    /// Interaction logic for IdentifierFilterLabel.xaml
    /// </summary>
    public partial class IdentifierFilterLabel : UserControl
    {
        public IdentifierFilterLabel()
        {
            InitializeComponent();
            // Same product rule as AccountRightBasicsNoVisibility in the transactions view,
            // applied to the label's own Visibility after its XAML loads.
            Visibility =
                 DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode ==
                 ProductCode.AccountRightBasics
                     ? Visibility.Collapsed
                     : Visibility.Visible;
        }
    }


    /// <summary>
    /// Interaction logic for PostcodeRangeFilter.xaml
    /// </summary>
    public partial class PostcodeRangeFilter : UserControl, IFilterSetControl
    {
        public PostcodeRangeFilter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The postcode from which to filter.
        /// </summary>
        public string PostcodeFrom
        {
            // Blank text goes through DefaultWhenBlank with null as the default, so callers can
            // test for null.
            get { return txtPostCodeFrom.Text.DefaultWhenBlank( null ); }
            set { txtPostCodeFrom.Text = value; }
        }

        /// <summary>
        /// The postcode to which to filter.
        /// </summary>
        public string PostcodeTo
        {
            get { return txtPostCodeTo.Text.DefaultWhenBlank( null ); }
            set { txtPostCodeTo.Text = value; }
        }

        /// <summary>
        /// The two postcodes are not compared with each other, so any pair, including a reversed
        /// one, passes.
        /// </summary>
        public bool Validate()
        {
            return true;
        }

        public bool HasFilters
        {
            get
            {
                // True when at least one bound holds non-blank text.
                return ( !PostcodeFrom.IsBlank() || !PostcodeTo.IsBlank() );
            }
        }
    }
}
