/*
 * Code-behind for the additional-filters panel of the categories general-ledger summary report. At
 * construction the currency tab is visible only when multi-currency is enabled, and an empty
 * session date counts as valid. ValidateView returns true for each known tab index and false
 * otherwise. MemoPayee reads and writes the memo/payee text through the MemoPayee FieldMapper key.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories
{
	/// <summary>
	/// Interaction logic for CategoriesGeneralLedgerSummaryAdditionalFiltersView.xaml
	/// </summary>
	public partial class CategoriesGeneralLedgerSummaryAdditionalFiltersView : CustomControlHost
	{
		#region Tabs Enumeration
		/// <summary>
		/// These integers are the tab indices cast in ValidateView.
		/// </summary>
		private enum Tabs
		{
			Unknown = -1,
			Transactions = 0,
			Cards = 1,
			Jobs = 2,
			Categories = 3,
			UserID = 4,
			Currencies = 5,
		}
		#endregion
		#region FieldMapper Class

		public enum MappingKeys
		{
			MemoPayee
		}

		#endregion

		public CategoriesGeneralLedgerSummaryAdditionalFiltersView()
		{
			InitializeComponent();
			// Hidden keeps the tab's layout space, whereas Collapsed would remove it.
			tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Hidden;
			sessionDateControl.DateValidator.IsValidEmpty = true;
		}

		public override bool ValidateView(int viewIndex)
		{
			switch ((Tabs)viewIndex)
			{
				case Tabs.Transactions:
					return true; //will be handled in code
				case Tabs.Cards:
				case Tabs.Jobs:
				case Tabs.Categories:
                    return true; //will be handled in the selection control
				case Tabs.UserID:
					return true;
				case Tabs.Currencies:
					return true;
			}
			// Covers Unknown (-1) and any index that no case names.
			return false;
		}

		[FieldMapper(MappingKeys.MemoPayee)]
		public string MemoPayee
		{
			get
			{
				// Blank text is mapped through DefaultWhenBlank with null as the fallback value.
				return txtMemoPayee.Text.DefaultWhenBlank(null);
			}
			set
			{
				txtMemoPayee.Text = value;
			}
		}
	}
}
