/*
 * Additional filters view for accrual account transactions that shows the bank cards and jobs tabs
 * and hides the categories tab.
 */
using System.Windows;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public class AccountTransactionsAccrualAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {
        #region constructors
        
        public AccountTransactionsAccrualAdditionalFiltersView()
        {
            BankCardsTabVisibility = Visibility.Visible;
            JobsTabVisibility = Visibility.Visible;
            // The tab can only be hidden after this call, which is where TabCategories is
            // assigned.
            InitializeComponent();

            // Disabled categories tab.
            TabCategories.Visibility = Visibility.Collapsed;
        }
        #endregion constructors
    }
}
