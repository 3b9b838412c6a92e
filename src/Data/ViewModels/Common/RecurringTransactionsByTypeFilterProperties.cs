/*
 * Ribbon filter state holding one nullable transaction type and the default it resets to.
 * BuildFilters returns PredicateBuilder.True without reading the selection, so the type acts only
 * through the REPORTTYPE data parameter built from it.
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
    public class RecurringTransactionsByTypeFilterProperties : ReportFilterProperties<RFRecurringTransactionsDataModel>
    {
        public RecurringTransactionsByTypeFilterProperties(int transactionType)
        {
            DefaultTxnType = transactionType;
            ResetFilters();
        }

        public override void ResetFilters()
        {
            SelectedTxnType = DefaultTxnType;
        }

        protected override Expression<Func<RFRecurringTransactionsDataModel, bool>> BuildFilters()
        {
            return PredicateBuilder.True<RFRecurringTransactionsDataModel>();
        }

        public override bool HasFilters
        {
            // Example: with default 2, selecting 2 reports no filters and selecting 5 does; null
            // never equals the int default, so it counts as filtered.
            get { return this.SelectedTxnType != DefaultTxnType; }
        }

        [ReportFilterProperty(ReportFilterType.Ribbon)]
        public int? SelectedTxnType { get; set; }

        /// <summary>
        /// Set only by the constructor, so a reset always returns to the type the instance was
        /// built with.
        /// </summary>
        public int DefaultTxnType { get; private set; }
    }
}
