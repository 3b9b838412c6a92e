/*
 * A concrete transaction-journal additional filters view whose constructor only loads its
 * component markup.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TransactionJournals
{
    public class TransactionJournalAdditionalFiltersView : CommonTransactionsAdditionalFiltersView
    {
        public TransactionJournalAdditionalFiltersView()
        {
            this.InitializeComponent();
        }
    }
}
