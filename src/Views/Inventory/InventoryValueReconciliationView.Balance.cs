using System.Windows.Data;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Inventory
{
    public partial class InventoryValueReconciliationView
    {
        #region Events

        /// <summary>
        /// Shows the ledger balance of the group's asset account. The rows of a group share one
        /// account, so the first record found gives it; an empty group shows nothing.
        /// </summary>
        private void footerAccountBalance_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            var record = this.FirstRecord(e.Group);
            e.CalculationOutput = record == null ? string.Empty : Extensions.FormatCurrency(this.AccountBalanceOf(record), false);
        }

        /// <summary>
        /// Shows the group's total current value less its account balance; zero means the items
        /// reconcile with the account. For example 500.00 of items against a balance of 450.00
        /// gives 50.00.
        /// </summary>
        private void OnOutOfBalance(object sender, GroupFooterTextCalcEventArgs e)
        {
            var record = this.FirstRecord(e.Group);
            e.CalculationOutput = record == null ? string.Empty : Extensions.FormatCurrency(this.SumOfCurrentValue(e.Group) - this.AccountBalanceOf(record), false);
        }

        #endregion Events

        /// <summary>
        /// The account balance is looked up through the data view model when there is one, and
        /// otherwise read from the record, which carries the same figure.
        /// </summary>
        private decimal AccountBalanceOf(RFInventoryValueReconciliationDataModel record)
        {
            return this.ReconDataViewModel != null ? this.ReconDataViewModel.GetAccountBalance(record.AccountId) : record.AccountBalance;
        }

        /// <summary>
        /// Returns the first reconciliation record under the group, descending into subgroups, or
        /// null when there is none.
        /// </summary>
        private RFInventoryValueReconciliationDataModel FirstRecord(CollectionViewGroup group)
        {
            if (group == null) return null;

            foreach (var item in group.Items)
            {
                var record = item is CollectionViewGroup ? this.FirstRecord((CollectionViewGroup)item) : item as RFInventoryValueReconciliationDataModel;
                if (record != null) return record;
            }
            return null;
        }
    }
}
