/*
 * Turns the journal report's filter state into one predicate and reports whether any filter other
 * than the defaults is active. It holds the source-journal and period-13 selections plus one
 * lazily created `TransactionJournalFilterGroup`. `BuildFilters` starts from
 * `PredicateBuilder.True` and adds one `And` clause for each set group value. `ResetFilters`
 * restores the source to the view model's `InitialSource` and the period option to `ThisYear`,
 * then clears the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals
{
    [Serializable]
    public sealed class TransactionJournalFilterProperties : ReportFilterProperties<RFTransactionJournalDataModel>
    {
        /// <summary>
        /// Not serialized. A deserialized instance, or one made by the parameterless constructor,
        /// has no baseline source, so `HasFilters` counts any set source as a filter.
        /// </summary>
        [NonSerialized]
        private readonly TransactionJournalDataViewModel _dataViewModel;
        private TransactionJournalFilterGroup _journalFilterGroup;

        public TransactionJournalFilterProperties(TransactionJournalDataViewModel dataViewModel)
        {
            _dataViewModel = dataViewModel;
            ResetFilters();
        }

        public TransactionJournalFilterProperties()
        {
            ResetFilters();
        }

        public override void ResetFilters()
        {
            // Without a view model the source becomes null. Reading `JournalFilterGroup` below
            // creates the group if needed.
            SourceJournal = _dataViewModel?.InitialSource;
            SelectedPeriod13Option = Period13Options.ThisYear;
            JournalFilterGroup.Reset();
        }

        protected override Expression<Func<RFTransactionJournalDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFTransactionJournalDataModel, bool>> filterExpression = PredicateBuilder.True<RFTransactionJournalDataModel>();

            // The lambdas below read `JournalFilterGroup` each time they run, so they use the
            // group's values at evaluation time, not at build time.
            if (JournalFilterGroup == null)
                return filterExpression;

            #region Memo/Payee part

            // The match ignores case because both sides are converted to upper case. For example,
            // "rent" matches "Monthly RENT". While this filter is set, rows with an empty or null
            // memo are excluded.
            if (!String.IsNullOrEmpty(JournalFilterGroup.MemoPayeeFilter))
            {
                filterExpression =
                    filterExpression.And(c => !String.IsNullOrEmpty(c.Memo) && 
                        (c.Memo.ToUpper().Contains(JournalFilterGroup.MemoPayeeFilter.ToUpper())));
            }

            #endregion

            #region EventId part
            // A blank comparer adds no clause.
            if (!JournalFilterGroup.IdComparerFrom.IsBlank)
            {
                filterExpression = filterExpression.And(c => JournalFilterGroup.IdComparerFrom.CompareTo(c.EventId) >= 0);
            }

            if (!JournalFilterGroup.IdComparerTo.IsBlank)
            {
                filterExpression = filterExpression.And(c => JournalFilterGroup.IdComparerTo.CompareTo(c.EventId) <= 0);
            }
            #endregion

            #region Amount part

            // Added even when both bounds are null. The range test, including open bounds, is left
            // to `AmountComparer`.
            filterExpression = filterExpression.And(c => AmountComparer.Instance.IsInRange(c.Amount, JournalFilterGroup.AmountFromFilter, JournalFilterGroup.AmountToFilter));

            #endregion

            #region Capture part

            // Both session bounds are inclusive.
            if (JournalFilterGroup.SessionFromFilter.HasValue)
            {
                filterExpression = filterExpression.And(c => c.SessionDate >= JournalFilterGroup.SessionFromFilter);
            }
            if (JournalFilterGroup.SessionToFilter.HasValue)
            {
                filterExpression = filterExpression.And(c => c.SessionDate <= JournalFilterGroup.SessionToFilter);
            }

            #endregion

            #region Category part

            if (JournalFilterGroup.CategoryFilter != null)
            {
                // A row without a category counts as category 0, so it matches only if 0 is in the
                // list. A missing foreign currency is handled the same way below.
                filterExpression = filterExpression.And(a => JournalFilterGroup.CategoryFilter.Contains(a.CategoryId.GetValueOrDefault(0)));
            }

            #endregion

            #region Currency part

            if (JournalFilterGroup.CurrencyFilter != null)
            {
                filterExpression = filterExpression.And(C => (JournalFilterGroup.CurrencyFilter.Contains(C.ForeignCurrencyId.GetValueOrDefault())));
            }

            #endregion

            return filterExpression;
        }

        /// <summary>
        /// A source counts as a filter when it differs from `InitialSource` or, without a view
        /// model, when it is set at all. For example, with `InitialSource` 3, a source of 3 does
        /// not count and 5 does. A period option other than `All` or `ThisYear` counts. Any
        /// non-null group value counts, including an empty string or an empty list.
        /// </summary>
        public override bool HasFilters => (_dataViewModel != null && SourceJournal.HasValue && SourceJournal != _dataViewModel.InitialSource ||
                                            _dataViewModel == null && SourceJournal.HasValue) ||
                                            (SelectedPeriod13Option != Period13Options.All &&
                                             SelectedPeriod13Option != Period13Options.ThisYear) ||
                                            JournalFilterGroup.AmountFromFilter != null ||
                                            JournalFilterGroup.AmountToFilter != null ||
                                            JournalFilterGroup.MemoPayeeFilter != null ||
                                            JournalFilterGroup.IdFromFilter != null ||
                                            JournalFilterGroup.IdToFilter != null ||
                                            JournalFilterGroup.SessionFromFilter != null ||
                                            JournalFilterGroup.SessionToFilter != null ||
                                            JournalFilterGroup.CategoryFilter != null ||
                                            JournalFilterGroup.UserIdFilter != null ||
                                            JournalFilterGroup.CurrencyFilter != null;

        [ReportFilterProperty(ReportFilterType.Simple, "Source")]
        public int? SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.Simple, "Source")]
        public Period13Options SelectedPeriod13Option { get; set; }

        /// <summary>
        /// Created once and never replaced, so the property selectors registered by the
        /// additional-filters window keep pointing at the live group.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public TransactionJournalFilterGroup JournalFilterGroup => _journalFilterGroup ?? (_journalFilterGroup = new TransactionJournalFilterGroup());
    }
}
