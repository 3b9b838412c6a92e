using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST
{
    /// <summary>
    /// Adds nothing to the common transaction filters except loading its own markup.
    /// </summary>
    public class TransactionTaxCodesAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {
        public TransactionTaxCodesAdditionalFiltersView()
        {
            InitializeComponent();
        }
    }
}
