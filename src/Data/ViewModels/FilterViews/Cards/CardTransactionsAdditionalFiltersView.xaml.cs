using System.Windows;
using System.Windows.Controls;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards
{
    /// <summary>
    /// Card-specific version of the common transaction additional filters; adds nothing beyond
    /// loading its own markup.
    /// </summary>
    public class CardTransactionsAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {

        public CardTransactionsAdditionalFiltersView() : base()
        {
            InitializeComponent();
        }
    }

}
