/*
 * Computes a running balance per customer card across ledger rows, in the order the rows are
 * enumerated, and writes it into each row's Balance.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System.Collections;
    using System.Collections.Generic;

    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;

    public class CustomerBalanceAccumulator
    {
        private Dictionary<int, decimal> _balanceCache;

        public CustomerBalanceAccumulator()
        {
            _balanceCache = new Dictionary<int, decimal>();
        }

        /// <summary>
        /// Items that are not ledger rows are skipped. Balances carry over inside an instance, so
        /// each fresh pass needs a new accumulator.
        /// </summary>
        public void CalculateBalance(IEnumerable models)
        {
            foreach (var model in models)
            {
                if (model is RFCustomerLedgerDataModel)
                {
                    SetBalance(model as RFCustomerLedgerDataModel);
                }
            }
        }

        private void SetBalance(RFCustomerLedgerDataModel model)
        {
            // The first row seen for a card seeds its total with CardOpeningBalance. For example,
            // an opening balance of 100 followed by transactions of 20 and -50 gives balances of
            // 120 and then 70.
            if(!_balanceCache.ContainsKey(model.Card.Id))
            {
                _balanceCache.Add(model.Card.Id, model.CardOpeningBalance);
            }
            var currentBalance = _balanceCache[model.Card.Id] + model.TransactionAmount;
            _balanceCache[model.Card.Id] = currentBalance;
            model.Balance = currentBalance;
        }
    }
}
