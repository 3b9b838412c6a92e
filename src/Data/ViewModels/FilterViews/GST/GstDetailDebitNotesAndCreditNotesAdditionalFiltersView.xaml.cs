/*
 * Provides the extra filter panel for a GST debit and credit notes detail report. The constructor
 * works out two visibility values from the product profile and the multi-currency setting, then
 * loads the component. CustomizableRoutine puts localised text on the labels and options.
 * ValidateView turns a tab index into a Tabs value and checks only the card filter controls.
 * Properties marked with FieldMapper and a MappingKeys value read and write control state
 * directly, so filter values can be saved and restored through them.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
	public partial class GstDetailDebitNotesAndCreditNotesAdditionalFiltersView : CustomControlHost
	{
		/// <summary>
		/// Each member keys exactly one FieldMapper property below; the two Display keys map to
		/// bool include-tax properties.
		/// </summary>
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
		};

		public Visibility CurrencyVisibility { get; internal set; }
        public Visibility AccountRightBasicsNoVisibility { get; internal set; }

		public GstDetailDebitNotesAndCreditNotesAdditionalFiltersView()
		{
		    // Only the ACCOUNT_RIGHT_BASIC product code collapses this; every other code shows it.
		    AccountRightBasicsNoVisibility = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.ACCOUNT_RIGHT_BASIC
		        ? Visibility.Collapsed
		        : Visibility.Visible;

		    CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency
		        ? Visibility.Visible
		        : Visibility.Collapsed;
            // Both visibility values are assigned before this call, so they already hold their
            // values when the markup is loaded.
            InitializeComponent();
		}

	    public override void CustomizableRoutine()
	    {
	        // The same inclusive and exclusive strings are reused for the sale pair and the
	        // purchase pair, while the "Display " prefix is fixed text.
	        selItmTaxCollected.Content = RFLocalisationUtil.GetRFLocalisedText("GST_Credit_Notes");
            selItmTaxPaid.Content = RFLocalisationUtil.GetRFLocalisedText("GST_Debit_Notes");
	        lblSaleValue.Text = "Display " + RFLocalisationUtil.GetRFLocalisedText("GST_SaleValue");
	        lblPurchaseValue.Text = "Display " + RFLocalisationUtil.GetRFLocalisedText("GST_PurchaseValue");
	        var inclusiveString = RFLocalisationUtil.GetRFLocalisedText("GST_TaxInclusive");
	        var exclusiveString = RFLocalisationUtil.GetRFLocalisedText("GST_TaxExclusive");
	        selShowSaleVal_TaxInc.Content = inclusiveString;
	        selShowSaleVal_TaxEx.Content = exclusiveString;
	        selShowPurchaseVal_TaxInc.Content = inclusiveString;
	        selShowPurchaseVal_TaxEx.Content = exclusiveString;
	    }

	    public override bool ValidateView(int viewIndex)
	    {
	        // The raw index is cast straight to Tabs, so index 2 means CardFilters and index 3
	        // means Currencies.
	        var tab = (Tabs) viewIndex;

	        switch (tab)
	        {
	            case Tabs.Transactions:
	            case Tabs.TransactionsBasics:
	                return true;
	            
	            case Tabs.CardFilters:
	                // The && stops early: if the identifier control fails, the postcode control is
	                // not validated.
	                return ctlIdentifier.Validate()
	                       && ctlPostcode.Validate();
	            case Tabs.Currencies:
	                return true;
	        }

	        // Reached for any index outside 0 to 3, including -1 (Unknown).
	        return false;
	    }

		#region FilterMapper Properties 

		/// <summary>
		/// The numeric order here must match the view indexes ValidateView receives, since it casts
		/// them without a lookup.
		/// </summary>
		private enum Tabs
		{
			Unknown = -1,
			Transactions,
			TransactionsBasics,
			CardFilters,
			Currencies
		};

		#endregion

		#region Mapper Operations 

		/// <summary>
		/// Identifier and the postcode range pass straight through to their controls, with no extra
		/// validation on set.
		/// </summary>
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
			// A null date means no date is picked in that control.
			get { return dtLastContactB4.SelectedDate; }
			set { dtLastContactB4.SelectedDate = value; }
		}

		[FieldMapper(MappingKeys.RecontactBy)]
		public DateTime? RecontactBy
		{
			get { return dtRecontactBy.SelectedDate; }
			set { dtRecontactBy.SelectedDate = value; }
		}

		[FieldMapper(MappingKeys.CollectPaid)]
		public GstCollectedPaidTypes CollectPaid
		{
			get { return selCollPaid.GetSelectedItem<GstCollectedPaidTypes>(); }
			// Selection is changed with events suppressed so loading a saved value does not fire
			// the combo box's change handling. It is cleared first, so Both (no item) selects nothing.
			set { selCollPaid.ChangeSelectionWithEventSupression(null); selCollPaid.ChangeSelectionWithEventSupression(value); }
		}
		
		[FieldMapper(MappingKeys.DisplaySaleValues)]
		public bool DisplaySaleValuesIncludeTax {
			// An unset (null) check state reads as false, meaning tax exclusive.
			get { return selShowSaleVal_TaxInc.IsChecked.GetValueOrDefault(false); }
			set 
			{
				// False is stored by checking the tax-exclusive option, not by unchecking the
				// inclusive one.
				if (value)
				    selShowSaleVal_TaxInc.IsChecked = true;
			    else   
				    selShowSaleVal_TaxEx.IsChecked = true;
			}
		}
		
		[FieldMapper(MappingKeys.DisplayPurchaseValues)]
		public bool DisplayPurchaseValuesIncludeTax {
			// Follows the same read and write rule as the sale value property above.
			get { return selShowPurchaseVal_TaxInc.IsChecked.GetValueOrDefault(false); }
			set 
			{
				if (value)
				    selShowPurchaseVal_TaxInc.IsChecked = true;
			    else
				    selShowPurchaseVal_TaxEx.IsChecked = true;
			}
		}

		#endregion
	}
}
