/*
 * Ribbon filter state for a recurring transaction type and status, both defaulting to 0 on
 * construction and on reset. BuildFilters returns PredicateBuilder.True without reading either
 * value, so they act only through the view model that reads them.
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
    public class RecurringTransactionsFilterProperties : ReportFilterProperties<RFRecurringTransactionsDataModel>
    {
        public RecurringTransactionsFilterProperties()
        {
            this.ResetFilters();
        }

        public override void ResetFilters()
        {
            SelectedTxnType = 0;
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
                // Example: type 0 with status 0 reports no filters, while type 5 with status 0, or
                // type 0 with status 2, reports filters.
                return !(this.SelectedTxnType == 0 && this.SelectedStatusType == 0);
            }
        }

        [ReportFilterProperty(ReportFilterType.Ribbon)]
        public int SelectedTxnType { get; set; }

        [ReportFilterProperty(ReportFilterType.Ribbon)]
        public int SelectedStatusType { get; set; }
    }
}
