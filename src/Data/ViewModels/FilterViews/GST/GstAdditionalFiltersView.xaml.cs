/*
 * Code-behind for a GST report filter panel that exposes its controls' values as typed properties,
 * each tagged with a MappingKeys value through FieldMapper. The constructor sets currency
 * visibility, builds the XAML controls, then fills the collected/paid selector and sets the
 * localised label and radio-button texts. Getters and setters forward straight to the child
 * controls, so those controls hold all state. The only defaults applied here are Collected when
 * nothing is selected and false when the tax-inclusive button is not checked. ValidateView takes a
 * tab index, and only the card-filter tab runs real checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Interaction logic for GstAdditionalFiltersView.xaml
    /// </summary>
    public partial class GstAdditionalFiltersView : CustomControlHost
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
        /// Values follow declaration order after the explicit -1, so Transactions is 0, CardFilters
        /// 1 and Currencies 2, matching the viewIndex passed to ValidateView.
        /// </summary>
        private enum Tabs
        {
            Unknown = -1,
            Transactions,      // Tab 1
            CardFilters,        // Tab 2
            Currencies
        }

        /// <summary>
        /// CurrencyVisibility is assigned before InitializeComponent, so anything reading it while
        /// the XAML loads already sees the final value, since the auto-property raises no change
        /// notification later.
        /// </summary>
        public GstAdditionalFiltersView()
        {
            //hide Multi Currency Filter option if multi-currency not enabled
            CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency ? 
              System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            
            // Named controls such as selCollPaid exist only after this call, so all item and text
            // setup has to follow it.
            InitializeComponent();

            // Each item carries the enum value plus a label, and the item's ToString returns that
            // label, so a plain display of the item shows the text.
            selCollPaid.Items.Add(new GstCollectedTypeItem { CollectedPaidType = GstCollectedPaidTypes.Collected, DisplayName = RFLocalisationUtil.GetRFLocalisedText("GST_TaxCollected") });
            selCollPaid.Items.Add(new GstCollectedTypeItem { CollectedPaidType = GstCollectedPaidTypes.Paid, DisplayName = RFLocalisationUtil.GetRFLocalisedText("GST_TaxPaid") });
            selCollPaid.Items.Add(new GstCollectedTypeItem { CollectedPaidType = GstCollectedPaidTypes.Both, DisplayName = "Both Collected and Paid" });
         
            this.lblSaleValue.Text = "Display " + RFLocalisationUtil.GetRFLocalisedText("GST_SaleValue") + ":";
            this.lblPurchaseValue.Text = "Display " + RFLocalisationUtil.GetRFLocalisedText("GST_PurchaseValue") + ":";

            // One pair of localised strings is shared by both the sale and the purchase
            // radio-button pairs.
            var taxIncludeString = RFLocalisationUtil.GetRFLocalisedText("GST_TaxInclusive");
            var taxExcludeString = RFLocalisationUtil.GetRFLocalisedText("GST_TaxExclusive");
            selShowSaleVal_TaxInc.Content = taxIncludeString;
            selShowSaleVal_TaxEx.Content = taxExcludeString;
            selShowPurchaseVal_TaxInc.Content = taxIncludeString;
            selShowPurchaseVal_TaxEx.Content = taxExcludeString;
        }

        public override bool ValidateView(int viewIndex)
        {
            // Any int casts to the enum even if it names no member, so -1 (Unknown) or 3 matches
            // no case and falls through to false.
            switch ((Tabs)viewIndex)
            {
                case Tabs.Transactions:
                    return true;
                case Tabs.CardFilters:
                    // The && short-circuits, so ctlPostcode.Validate is not called when the
                    // identifier check fails.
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
            get { return this.dtLastContactB4.SelectedDate; }
            set { this.dtLastContactB4.SelectedDate = value; }
        }
        [FieldMapper(MappingKeys.RecontactBy)]
        public DateTime? RecontactBy
        {
            get { return this.dtRecontactBy.SelectedDate; }
            set { this.dtRecontactBy.SelectedDate = value; }
        }

        [FieldMapper(MappingKeys.CollectPaid)]
        public GstCollectedPaidTypes CollectPaid
        {
            get
            {
                // With no selection the getter falls back to Collected instead of returning null.
                var item = this.selCollPaid.GetSelectedItem<GstCollectedTypeItem>();
                if (item == null)
                    return GstCollectedPaidTypes.Collected;
                return item.CollectedPaidType;
            }
            set
            {
                // The three items added in the constructor have distinct types, so at most one
                // matches, and SingleOrDefault yields null when none does.
                var item = this.selCollPaid.GetItems<GstCollectedTypeItem>()
                    .SingleOrDefault(i => i.CollectedPaidType == value);
                this.selCollPaid.ChangeSelectionWithEventSupression(item);
            }
        }

        [FieldMapper(MappingKeys.DisplaySaleValues)]
        public bool DisplaySaleValuesIncludeTax
        {
            // Only the tax-inclusive button is read, so unchecked and indeterminate (null) both
            // give false; false therefore means either tax-exclusive or no choice made.
            get { return this.selShowSaleVal_TaxInc.IsChecked.GetValueOrDefault(false); }
            set
            {
                // Only the button for the requested value is checked, and the other button is not
                // cleared here.
                if(value)
                    this.selShowSaleVal_TaxInc.IsChecked = true;
                else
                    this.selShowSaleVal_TaxEx.IsChecked = true;
            }
        }

        [FieldMapper(MappingKeys.DisplayPurchaseValues)]
        public bool DisplayPurchaseValuesIncludeTax
        {
            // Same reading as the sale pair: a null IsChecked reads as false.
            get { return this.selShowPurchaseVal_TaxInc.IsChecked.GetValueOrDefault(false); }
            set
            {
                if (value)
                    this.selShowPurchaseVal_TaxInc.IsChecked = true;
                else
                    this.selShowPurchaseVal_TaxEx.IsChecked = true;
            }
        }

        public System.Windows.Visibility CurrencyVisibility { get; internal set; }
    }

    /// <summary>
    /// Selector item that pairs a GstCollectedPaidTypes value with its label; ToString returns
    /// DisplayName wherever the item is turned into text.
    /// </summary>
    public class GstCollectedTypeItem
    {
        public GstCollectedPaidTypes CollectedPaidType { get; set; }

        public string DisplayName { get; set; }

        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
