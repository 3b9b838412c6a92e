/*
 * Purchase bill transaction filters: bill and card filter groups plus settable category, card,
 * source journal and bill selections.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	public interface IPurchaseBillTransactionsFilterProperties : IReportFilterProperties
    {
        #region Properties

        PurchaseBillTransactionsFilterGroup BillFilterGroup { get; }
        CardSummaryCardFilterGroup CardFilterGroup { get; }   
        IEnumerable<int> SelectedCategory { get; set; }

        IEnumerable<int> SelectedCards { get; set; }

        /// <summary>
        /// Nullable, unlike the id collections, so null is a legal value.
        /// </summary>
        int? SelectedSourceJournal { get; set; }

        IEnumerable<int> SelectedBills { get; set; }

		#endregion
	}
}
