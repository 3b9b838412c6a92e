using System.Collections;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	/// <summary>
	/// Keeps a running total per card Id across one pass over the rows, in the order the view
	/// presents them.
	/// </summary>
	public class SupplierBalanceAccumulator
	{
		private readonly Dictionary<int, decimal> _balanceCache;
		public SupplierBalanceAccumulator()
		{
			_balanceCache = new Dictionary<int, decimal>();
		}

		/// <summary>
		/// Cycles through the collection of view models and 
		/// populates the Balance property of each supplier ledger data model with a running balance per card.
		/// </summary>
		public void CalculateBalance(IEnumerable models)
		{
			foreach (var itm in models)
			{
				var data = itm as RFSupplierLedgerDataModel;

				// Items that are not supplier ledger rows are skipped and do not affect any
				// balance.
				if (itm is RFSupplierLedgerDataModel)
					SetBalance(data);
			}
		}

		private void SetBalance(RFSupplierLedgerDataModel model)
		{
			// The first row seen for a card seeds its total with CardOpeningBalance. For example,
			// an opening balance of 100 followed by amounts of 50 and -30 gives balances of 150
			// and 120.
			if (!_balanceCache.ContainsKey(model.Card.Id))
			{
				_balanceCache.Add(model.Card.Id, model.CardOpeningBalance);
			}

			var balance = _balanceCache[model.Card.Id] + model.TransactionAmount;
			_balanceCache[model.Card.Id] = balance;

			model.Balance = balance;
		}

	}
}
