/*
 * Hosts the additional filters for category transactions. The tabs run from Transactions to
 * Currencies, and the currency tab shows only in multi-currency mode. Validation accepts every
 * known tab index. The memo/payee text is exposed through a property tagged for field mapping.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    /// <summary>
    /// Interaction logic for CategoryTransactionsAdditionalFiltersView.xaml
    /// </summary>
    public partial class CategoryTransactionsAdditionalFiltersView : CustomControlHost
    {
	    /// <summary>
	    /// Key used by the FieldMapper attribute on MemoPayee.
	    /// </summary>
	    public enum MappingKeys
	    {
		    MemoPayee
	    }

	    private enum Tabs
        {
		    /// <summary>
		    /// Transactions through Currencies take the values 0 to 4, matching the tab index that
		    /// ValidateView receives.
		    /// </summary>
		    Unknown = -1,
		    Transactions,
		    Cards,
		    Jobs,
			UserID,
		    Currencies
	    };

		public CategoryTransactionsAdditionalFiltersView()
        {
            InitializeComponent();
            // Hidden, unlike Collapsed, keeps the tab's slot in the layout when multi-currency is
            // off.
            tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            // Lets the session date be left empty without failing validation.
            sessionDateControl.DateValidator.IsValidEmpty = true;
        }

		public override bool ValidateView(int viewIndex)
        {
		    // For example, index 2 casts to Jobs and returns true, while -1 (Unknown) or 5 match
		    // no case and return false.
		    switch ((Tabs)viewIndex)
		    {
				case Tabs.Transactions:
					{
						return true;
					}
				case Tabs.Cards:
				case Tabs.Jobs:
					{
						return true;
					}
				case Tabs.UserID:
				{
					return true;
				}
				case Tabs.Currencies:
			    {
				    return true;
			    }
		    }

		    return false;
        }

		[FieldMapper(MappingKeys.MemoPayee)]
		public string MemoPayee
		{
			// The text box value is passed through DefaultWhenBlank with null as the fallback.
			get { return txtMemoPayee.Text.DefaultWhenBlank(null); }
			set { txtMemoPayee.Text = value; }
		}
	}
}
