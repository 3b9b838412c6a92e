using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Adds nothing to the common transaction filters except hiding the categories tab, which
    /// commits nothing here.
    /// </summary>
    public class TransactionTaxCodesAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {
        public TransactionTaxCodesAdditionalFiltersView()
        {
            InitializeComponent();

            // Disabled categories tab.
            TabCategories.Visibility = Visibility.Collapsed;
        }
    }
}
