/*
 * Hosts extra GST paid report filters for a card identifier, a postcode range, contact dates and
 * how purchase values are shown. Each filter is exposed through a FieldMapper-tagged property that
 * reads or writes its control. ValidateView checks only the card filters tab, and the constructor
 * sets currency visibility and localised labels.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    public partial class GstPaidAdditionalFiltersView : CustomControlHost
    {
        /// <summary>
        /// Visible only when multi-currency is on; set in the constructor before
        /// InitializeComponent.
        /// </summary>
        public Visibility CurrencyVisibility { get; internal set; }
        public enum MappingKeys
        {
            Identifier,
            PostcodeFrom,
            PostcodeTo,
            LastContactBefore,
            RecontactBy,
            CollectPaid,
            DisplaySaleValues,
            DisplayPurchaseValues
        }

        /// <summary>
        /// Order matches the viewIndex passed to ValidateView: 0 Transactions, 1 CardFilters, 2
        /// Currencies.
        /// </summary>
        private enum Tabs
        {
            Transactions,
            CardFilters,
            Currencies
        }

        public GstPaidAdditionalFiltersView()
        {
            CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;

            InitializeComponent();

            // The label is the fixed word Display followed by the localised purchase value text.
            lblPurchaseValue.Text = "Display " + RFLocalisationUtil.GetRFLocalisedText("GST_PurchaseValue");

            selShowPurchaseVal_TaxInc.Content = RFLocalisationUtil.GetRFLocalisedText("GST_TaxInclusive");
            selShowPurchaseVal_TaxEx.Content = RFLocalisationUtil.GetRFLocalisedText("GST_TaxExclusive");
        }

        public override bool ValidateView(int viewIndex)
        {
            // An index outside 0 to 2 falls to the default case and fails. For index 1 the
            // identifier is validated first, and since && short-circuits, the postcode check runs
            // only if it passes.
            switch ((Tabs)viewIndex)
            {
                case Tabs.Transactions:
                    return true;
                case Tabs.CardFilters:
                    return ctlIdentifier.Validate() && ctlPostcode.Validate();
                case Tabs.Currencies:
                    return true;
                default:
                    return false;
            }
        }

        [FieldMapper(MappingKeys.Identifier)]
        public string Identifier
        {
            get { return ctlIdentifier.Identifier; }
            set { ctlIdentifier.Identifier = value; }
        }

        [FieldMapper(MappingKeys.PostcodeFrom)]
        public string PostcodeFrom
        {
            get { return ctlPostcode.PostcodeFrom; }
            set { ctlPostcode.PostcodeFrom = value; }
        }

        [FieldMapper(MappingKeys.PostcodeTo)]
        public string PostcodeTo
        {
            get { return ctlPostcode.PostcodeTo; }
            set { ctlPostcode.PostcodeTo = value; }
        }

        [FieldMapper(MappingKeys.LastContactBefore)]
        public DateTime? LastContactBefore
        {
            get { return dtLastContactB4.SelectedDate; }
            set { dtLastContactB4.SelectedDate = value; }
        }

        [FieldMapper(MappingKeys.RecontactBy)]
        public DateTime? RecontactBy
        {
            get { return dtRecontactBy.SelectedDate; }
            set { dtRecontactBy.SelectedDate = value; }
        }

        [FieldMapper(MappingKeys.DisplayPurchaseValues)]
        public bool DisplayPurchaseValuesIncludeTax
        {
            // An unchecked or null tax-inclusive option reads as false, that is, tax exclusive.
            get { return selShowPurchaseVal_TaxInc.IsChecked.GetValueOrDefault(false); }
            set
            {
                // False checks the tax-exclusive option instead of clearing the inclusive one.
                if (value)
                    selShowPurchaseVal_TaxInc.IsChecked = true;
                else
                    selShowPurchaseVal_TaxEx.IsChecked = true;
            }
        }
    }
}
