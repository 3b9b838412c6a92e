/*
 * Makes the electronic-payments variant of the shared transactions additional-filters view show
 * its bank-cards and jobs tabs, and turns off AutoPadZeroForNum on idControl before the component
 * is initialized.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public class ElectronicPaymentsAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {
        public ElectronicPaymentsAdditionalFiltersView()
        {
            BankCardsTabVisibility = Visibility.Visible;
            JobsTabVisibility = Visibility.Visible;
            idControl.AutoPadZeroForNum = false;
            InitializeComponent();
        }
    }
}
