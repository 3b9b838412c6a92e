/*
 * Holds the user-set filters for the cash job-exceptions report and turns some of them into a
 * predicate over RFJobExceptionsCashDataModel rows. Account, card and balance-sheet choices become
 * clauses ANDed onto an always-true start. The journal type and period 13 option are left out of
 * the predicate; JobExceptionsCashDataViewModel sends those to the data factory as report
 * parameters.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    [Serializable]
    public class JobExceptionsCashFilterProperties : ReportFilterProperties<RFJobExceptionsCashDataModel>
    {
        /// <summary>
        /// Calling ResetFilters here gives a new instance no account or card lists, all journals,
        /// period 13 excluded and balance-sheet accounts left out.
        /// </summary>
        public JobExceptionsCashFilterProperties()
        {
            ResetFilters();
        }

        public override void ResetFilters()
        {
            AccountFilters = null;
            CardFilters = null;
            ShowActiveCards = true;
            SelectedJournalType = SourceJournalTypes.AllJournals;
            IncludeBsAccounts = false;
            Period13Option = Period13Options.ExcludePeriod13;
        }

        protected override System.Linq.Expressions.Expression<Func<RFJobExceptionsCashDataModel, bool>> BuildFilters()
        {
            var filters = PredicateBuilder.True<RFJobExceptionsCashDataModel>();

            // A null or empty account list adds no clause, so every account passes.
            if (AccountFilters != null && AccountFilters.Count() > 0)
            {
                filters = PredicateBuilder.And(filters,
                                               a => AccountFilters.Contains(a.Account.Id));
            }
            if (CardFilters != null && CardFilters.Count() > 0)
            {
                // When cards are chosen, rows whose CardId is null are dropped along with rows for
                // other cards.
                filters = PredicateBuilder.And(filters, a => a.CardId != null && CardFilters.Contains(a.CardId.Value));
            }
            // With the default of false, balance-sheet rows are removed.
            if (IncludeBsAccounts == false)
            {
                filters = PredicateBuilder.And(filters, a => a.IsBalanceSheet == false);
            }
            return filters;
        }
        /// <summary>
        /// Counts as filtering when the journal or period differs from its reset value, when either
        /// list is non-null (even if empty), or when balance-sheet accounts are included.
        /// ShowActiveCards is not considered.
        /// </summary>
        public override bool HasFilters => SelectedJournalType != SourceJournalTypes.AllJournals || AccountFilters != null || CardFilters != null || IncludeBsAccounts || !(Period13Option is Period13Options.ExcludePeriod13);
        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public IEnumerable<int> AccountFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public bool ShowActiveCards { get; set; }

        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public SourceJournalTypes SelectedJournalType { get; set; }
        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public Period13Options Period13Option { get; set; }

        [ReportFilterProperty(ReportFilterType.NonSerializableObject)]
        public bool IncludeBsAccounts { get; set; }
    }
}
