/*
 * Ribbon filter state for recurring sales and purchases: a nullable transaction type and a status,
 * with the default type fixed at construction. BuildFilters returns PredicateBuilder.True without
 * reading either property, so the selections take effect only through the data parameters built
 * from them.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common
{
    [Serializable]
    public class RecurringSalesPurchasesFilterProperties : ReportFilterProperties<RFRecurringTransactionsDataModel>
    {
        /// <summary>
        /// Default type given to the constructor; ResetFilters restores it and HasFilters compares
        /// against it.
        /// </summary>
        private int _TransactionType = -2;

        public RecurringSalesPurchasesFilterProperties(int transactionType)
        {
            _TransactionType = transactionType;
            ResetFilters();
        }

        public override void ResetFilters()
        {
            SelectedTxnType = _TransactionType;
            SelectedStatusType = 0;
        }

        protected override Expression<Func<RFRecurringTransactionsDataModel, bool>> BuildFilters()
        {
            return PredicateBuilder.True<RFRecurringTransactionsDataModel>();
        }

        public override bool HasFilters
        {
            get
            {
                // Example: with default type 3, type 3 and status 0 report no filters, while
                // status 1 or type 4 does. A null SelectedTxnType never equals the int default, so
                // it counts as filtered.
                return !(this.SelectedStatusType == 0 && this.SelectedTxnType == _TransactionType);
            }
        }

        [ReportFilterProperty(ReportFilterType.Ribbon)]
        public int? SelectedTxnType { get; set; }

        [ReportFilterProperty(ReportFilterType.Ribbon)]
        public int SelectedStatusType { get; set; }
    }
}
