using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    /// <summary>
    /// Card-specific version of the common transaction additional filters; shows the identifier
    /// filter and hides the categories tab, whose categories come from the ribbon.
    /// </summary>
    public class CardTransactionsAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {

        public CardTransactionsAdditionalFiltersView() : base()
        {
            IdentifierVisibility = Visibility.Visible;
            InitializeComponent();

            // Disabled categories tab.
            TabCategories.Visibility = Visibility.Collapsed;
        }
    }

}
