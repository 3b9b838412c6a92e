/*
 * Turns on the linked-customers and cards tabs of the common transaction additional filters,
 * setting both visibilities before InitializeComponent loads the markup.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    public class JobActivityDetailAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {
        public JobActivityDetailAdditionalFiltersView()
        {
            LinkedCustomersTabVisibility = Visibility.Visible;
            CardsTabVisibility = Visibility.Visible;
            InitializeComponent();
        }
    }
}
