/*
 * Additional-filter view for job transactions that reuses the common transaction filters, with the
 * cards tab made visible before InitializeComponent runs.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    public class JobTransactionsAdditionalFilterView : CommonTransactionsAdditionalFiltersView
    {
        public JobTransactionsAdditionalFilterView()
        {
            CardsTabVisibility = Visibility.Visible;
            InitializeComponent();
        }
    }
}
