/*
 * Code-behind for a narrower GST filter panel with the same identifier, postcode and date filters
 * as the full view, but only a sale-value tax toggle. The constructor sets currency visibility,
 * builds the XAML controls, then applies the localised label and radio-button texts. Properties
 * carry FieldMapper keys and forward directly to child controls, which hold all state.
 * ValidateView checks only the card-filter tab.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Interaction logic for GstCollectedAdditionalFiltersView.xaml
    /// </summary>
    public partial class GstCollectedAdditionalFiltersView : CustomControlHost
    {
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
        /// With no explicit values, Transactions is 0, CardFilters 1 and Currencies 2, so any other
        /// viewIndex reaches the final return false.
        /// </summary>
        private enum Tabs
        {
            Transactions,      // Tab 1
            CardFilters,        // Tab 2
            Currencies
        }

        /// <summary>
        /// CurrencyVisibility is set before InitializeComponent, so anything reading it during XAML
        /// load sees the final value, since the property raises no change notification.
        /// </summary>
        public GstCollectedAdditionalFiltersView()
        {
            //hide Multi Currency Filter option if multi-currency not enabled
            CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency ?
              System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // Named controls exist only after this call, so the label and button setup comes after
            // it.
            InitializeComponent();

            // Unlike the full view, this label gets no trailing colon.
            this.lblSaleValue.Text = "Display " + RFLocalisationUtil.GetRFLocalisedText("GST_SaleValue");
            var taxIncludeString = RFLocalisationUtil.GetRFLocalisedText("GST_TaxInclusive");
            var taxExcludeString = RFLocalisationUtil.GetRFLocalisedText("GST_TaxExclusive");
            selShowSaleVal_TaxInc.Content = taxIncludeString;
            selShowSaleVal_TaxEx.Content = taxExcludeString;
        }

        public override bool ValidateView(int viewIndex)
        {
            switch ((Tabs)viewIndex)
            {
                case Tabs.Transactions:
                    return true;
                case Tabs.CardFilters:
                    // The postcode check runs only if the identifier check passes, and both must
                    // pass for the tab to validate.
                    return this.ctlIdentifier.Validate() &&
                           this.ctlPostcode.Validate();
                case Tabs.Currencies:
                    return true;
            }

            return false;
        }

        [FieldMapper(MappingKeys.Identifier)]
        public string Identifier
        {
            get { return this.ctlIdentifier.Identifier; }
            set { this.ctlIdentifier.Identifier = value; }
        }

        [FieldMapper(MappingKeys.PostcodeFrom)]
        public string PostcodeFrom
        {
            get { return this.ctlPostcode.PostcodeFrom; }
            set { this.ctlPostcode.PostcodeFrom = value; }
        }

        [FieldMapper(MappingKeys.PostcodeTo)]
        public string PostcodeTo
        {
            get { return this.ctlPostcode.PostcodeTo; }
            set { this.ctlPostcode.PostcodeTo = value; }
        }

        [FieldMapper(MappingKeys.LastContactBefore)]
        public DateTime? LastContactBefore
        {
            // A null SelectedDate means no date chosen and passes through unchanged in both
            // directions.
            get { return this.dtLastContactB4.SelectedDate; }
            set { this.dtLastContactB4.SelectedDate = value; }
        }
        [FieldMapper(MappingKeys.RecontactBy)]
        public DateTime? RecontactBy
        {
            get { return this.dtRecontactBy.SelectedDate; }
            set { this.dtRecontactBy.SelectedDate = value; }
        }

        [FieldMapper(MappingKeys.DisplaySaleValues)]
        public bool DisplaySaleValuesIncludeTax
        {
            // Only the tax-inclusive button is read, so unchecked or a null IsChecked gives false.
            get { return this.selShowSaleVal_TaxInc.IsChecked.GetValueOrDefault(false); }
            set
            {
                // Checks only the button matching the value and leaves the other button untouched
                // here.
                if(value)
                    this.selShowSaleVal_TaxInc.IsChecked = true;
                else
                    this.selShowSaleVal_TaxEx.IsChecked = true;
            }
        }

        public System.Windows.Visibility CurrencyVisibility { get; internal set; }
    }
}
