/*
 * Makes the deposit-slip variant of the shared transactions additional-filters view show its
 * bank-cards and jobs tabs before the component is initialized.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public class BankDepositSlipAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {
        public BankDepositSlipAdditionalFiltersView()
        {
            BankCardsTabVisibility = Visibility.Visible;
            JobsTabVisibility = Visibility.Visible;
            InitializeComponent();
        }
    }
}
