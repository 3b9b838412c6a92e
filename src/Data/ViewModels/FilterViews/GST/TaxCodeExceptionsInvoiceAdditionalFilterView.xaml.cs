/*
 * Supplies the additional-filter panel for the tax code exceptions invoice report. It sets two
 * visibility flags from the product profile and the multi-currency setting before the XAML is
 * built, and it lets the promised date be empty. It also exposes the two customer PO range boxes
 * as field-mapped string properties keyed by MappingKeys.
 */
using System.Windows;

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    public partial class TaxCodeExceptionsInvoiceAdditionalFilterView
    {
        /// <summary>
        /// Values match the tab control's SelectedIndex, so the tabs must stay in this order for
        /// the casts in SelectedTab and ValidateView to hold.
        /// </summary>
        enum Tabs
        {
            Unknown = -1,
            Transactions = 0,
            Employees = 1,
            Referrals = 2,
            Categories = 3,
            ShipVia = 4,
            Currency = 5
        };

        public Visibility AccountRightBasicsNoVisibility { get; internal set; }
        public Visibility CurrencyVisibility { get; internal set; }

        public TaxCodeExceptionsInvoiceAdditionalFilterView()
        {
            // Set before InitializeComponent so the values are already in place when the XAML is
            // built; the trial product code hides the element and any other code shows it.
            AccountRightBasicsNoVisibility = DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.ApplicationTrial
                ? Visibility.Collapsed
                : Visibility.Visible;

            CurrencyVisibility = DataModelsService.RFDataViewModelFactory.UseMultiCurrency
                ? Visibility.Visible
                : Visibility.Collapsed;

            InitializeComponent();
            // Runs after InitializeComponent, which creates the date control; an empty promised
            // date then counts as valid.
            promisedDateControl.DateValidator.IsValidEmpty = true;
        }

        private Tabs SelectedTab
        {
            get
            {
                // A negative index, meaning no tab is selected, gives Unknown; any other index is
                // cast straight to Tabs.
                return uiTabControl.SelectedIndex < 0 
                    ? Tabs.Unknown 
                    : (Tabs)uiTabControl.SelectedIndex;
            }
        }

        public override bool ValidateView(int viewIndex)
        {
            // Indexes 0 to 5 all pass; any other index, such as -1, falls through the switch and
            // returns false.
            var tab = (Tabs)viewIndex;
            switch (tab)
            {
                case Tabs.Transactions:
                case Tabs.Employees:
                case Tabs.Referrals:
                case Tabs.Categories:
                case Tabs.ShipVia:
                case Tabs.Currency:
                    return true;
            }

            return false;
        }

        #region Mapped Fields

        public enum MappingKeys
        {
            CustomerPOFrom,
            CustomerPOTo,
        }

        [FieldMapper(MappingKeys.CustomerPOFrom)]
        public string CustomerPOFrom
        {
            // The getter hands blank text to DefaultWhenBlank with null as the fallback, while the
            // setter writes the raw value into the box.
            get
            {
                return txtPOFrom.Text.DefaultWhenBlank(null);
            }
            set
            {
                txtPOFrom.Text = value;
            }
        }

        [FieldMapper(MappingKeys.CustomerPOTo)]
        public string CustomerPOTo
        {
            get
            {
                return txtPOTo.Text.DefaultWhenBlank(null);
            }
            set
            {
                txtPOTo.Text = value;
            }
        }

        #endregion
    }
}
