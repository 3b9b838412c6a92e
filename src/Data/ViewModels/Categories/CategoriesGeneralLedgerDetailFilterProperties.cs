/*
 * Turns the general ledger detail report's filter settings into one LINQ expression predicate over
 * RFCategoriesGeneralLedgerDetailDataModel rows. The top-level options (period 13, source journal,
 * account and category lists) live on this class. The finer ranges and lists live in a lazily
 * created CategoriesGeneralLedgerDetailFilterGroup, which BuildFilters reads through its backing
 * field. ResetFilters restores the defaults that HasFilters treats as unfiltered, and the
 * constructor calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    [Serializable]
    public class CategoriesGeneralLedgerDetailFilterProperties : ReportFilterProperties<RFCategoriesGeneralLedgerDetailDataModel>
    {
        // hold it for filter expression use
        private CategoriesGeneralLedgerDetailFilterGroup _categoriesGeneralLedgerDetailFilterGroup;

        public CategoriesGeneralLedgerDetailFilterProperties()
        {
            ResetFilters();
        }

        public override void ResetFilters()
        {
            CategoriesFilters = null;
            AccountFilters = null;
            DisplayTransaction = Period13Options.NoPeriod13;
            SourceJournal = SourceJournalTypes.All;
            // Reading the property here creates the group if it does not exist, so the backing
            // field is set once construction finishes; the group's Reset then nulls each of its
            // values.
            CategoriesGeneralLedgerDetailFilterGroup.Reset();
        }


        protected override Expression<Func<RFCategoriesGeneralLedgerDetailDataModel, bool>> BuildFilters()
        {
            // Starts from PredicateBuilder.True and And-s each enabled filter onto it, so a row
            // must pass all of them. The lambdas capture this object and filterGroup, so filter
            // values are read when the predicate runs, not when it is built.
            var filterExpression = PredicateBuilder.True<RFCategoriesGeneralLedgerDetailDataModel>();

            // Period 13
            if (DisplayTransaction == Period13Options.With13Periods)
            {
                // Only With13Periods adds a condition (Is13Period must be true); NoPeriod13 and
                // any other option leave rows unfiltered here.
                filterExpression = filterExpression.And(x => x.Is13Period);
            }
            // Source Journal Type
            if (SourceJournal != SourceJournalTypes.All)
            {
                // The enum is cast to int to match the integer JournalType column. For example, a
                // SourceJournal whose underlying value is 3 keeps only rows with JournalType 3.
                filterExpression = filterExpression.And(x => x.JournalType == (int) SourceJournal);
            }
            // Account
            if (AccountFilters != null)
            {
                filterExpression = filterExpression.And(x => AccountFilters.Contains((int) x.AccountId));
            }
            // Categories
            if (CategoriesFilters != null)
            {
                // A null CategoryID is matched as 0, so uncategorized rows pass only if the list
                // contains 0. A non-null empty list excludes every row.
                filterExpression = filterExpression.And(x => CategoriesFilters.Contains(x.CategoryID.HasValue?x.CategoryID.Value:0));
            }
            // Copied to a local so the lambdas capture the group reference itself. The null check
            // skips every group-level filter when no group exists.
            var filterGroup = _categoriesGeneralLedgerDetailFilterGroup;
            if (filterGroup != null)
            {
                if (filterGroup.IDFromFilter != null)
                {
                    // Keeps rows for which the From comparer's CompareTo against the row
                    // Identifier is zero or positive. That comparer was built from IDFromFilter
                    // when IDFromFilter was set.
                    filterExpression = filterExpression.And(x => filterGroup.IDComparerFrom.CompareTo(x.Identifier) >= 0);
                }
                if (filterGroup.IDToFilter != null)
                {
                    filterExpression = filterExpression.And(x => filterGroup.IDComparerTo.CompareTo(x.Identifier) <= 0);
                }
                // session date
                if (filterGroup.SessionFromFilter.HasValue)
                {
                    // Both session bounds are inclusive. Rows without a SessionDate are dropped
                    // whenever either bound is set.
                    filterExpression = filterExpression.And(C => C.SessionDate.HasValue && C.SessionDate.Value >= filterGroup.SessionFromFilter.Value);
                }
                if (filterGroup.SessionToFilter.HasValue)
                {
                    filterExpression = filterExpression.And(C => C.SessionDate.HasValue && C.SessionDate.Value <= filterGroup.SessionToFilter.Value);
                }
                if (filterGroup.AmountFromFilter != null)
                {
                    // && binds tighter than ||, so a row passes if it is a credit at or above the
                    // bound with Debit 0, or a debit at or above it with Credit 0. With bound 20:
                    // Debit 50, Credit 0 passes; Debit 50, Credit 10 fails both branches.
                    filterExpression = filterExpression.And(a => a.Credit >= filterGroup.AmountFromFilter && a.Debit == 0 || a.Debit >= filterGroup.AmountFromFilter && a.Credit == 0);
                }
                if (filterGroup.AmountToFilter != null)
                {
                    // Mirrors the lower-bound check with <=, again counting only the side whose
                    // opposite is zero.
                    filterExpression = filterExpression.And(a => a.Credit <= filterGroup.AmountToFilter && a.Debit == 0 || a.Debit <= filterGroup.AmountToFilter && a.Credit == 0);
                }
                if (filterGroup.JobsFilter != null)
                {
                    // A null JobId is matched as 0, as with categories and currency.
                    filterExpression = filterExpression.And(x => filterGroup.JobsFilter.Contains(x.JobId.HasValue?x.JobId.Value:0));
                }
                // Name Memo Filter
                if (!String.IsNullOrEmpty(filterGroup.Memo_PayeeFilter))
                {
                    // Matches a case-insensitive substring by upper-casing both sides, and
                    // excludes rows with a null or empty Memo. An empty filter string adds no
                    // condition.
                    filterExpression = filterExpression.And(a => !String.IsNullOrEmpty(a.Memo)? a.Memo.ToUpper().Contains(filterGroup.Memo_PayeeFilter.ToUpper()) : false);
                }

                // Currency filter
                if (filterGroup.CurrencyFilter != null)
                {
                    filterExpression = filterExpression.And(x => filterGroup.CurrencyFilter.Contains(x.ForeignCurrencyId.HasValue?x.ForeignCurrencyId.Value:0));
                }
                // UserIds filter
                if (filterGroup.UserIdFilter != null)
                {
                    // Compares UserId directly, with no null-to-0 mapping.
                    filterExpression = filterExpression.And(x => filterGroup.UserIdFilter.Contains(x.UserId));
                }
            }
            return filterExpression;
        }

        public override bool HasFilters
        {
            get
            {
                // True when the base reports filters, or when any value differs from what
                // ResetFilters leaves: NoPeriod13, All, and null for the lists and group values.
                // The ID bounds count only when non-empty.
                return base.HasFilters ||
                       DisplayTransaction != Period13Options.NoPeriod13 ||
                       SourceJournal != SourceJournalTypes.All ||
                       CategoriesFilters != null ||
                       AccountFilters != null ||
                       !String.IsNullOrEmpty(CategoriesGeneralLedgerDetailFilterGroup.IDToFilter) ||
                       !String.IsNullOrEmpty(CategoriesGeneralLedgerDetailFilterGroup.IDFromFilter) ||
                       CategoriesGeneralLedgerDetailFilterGroup.AmountFromFilter != null ||
                       CategoriesGeneralLedgerDetailFilterGroup.AmountToFilter != null ||
                       CategoriesGeneralLedgerDetailFilterGroup.CardsFilter != null ||
                       CategoriesGeneralLedgerDetailFilterGroup.JobsFilter != null ||
                       CategoriesGeneralLedgerDetailFilterGroup.Memo_PayeeFilter != null ||
                       CategoriesGeneralLedgerDetailFilterGroup.SessionFromFilter != null ||
                       CategoriesGeneralLedgerDetailFilterGroup.SessionToFilter != null ||
                       CategoriesGeneralLedgerDetailFilterGroup.CurrencyFilter != null ||
                       CategoriesGeneralLedgerDetailFilterGroup.UserIdFilter != null;
            }
        }

        [ReportFilterProperty(ReportFilterType.DistinctEntityProperty, "Source")]
        public SourceJournalTypes SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.DistinctEntityProperty)]
        public Period13Options DisplayTransaction { get; set; }

        [ReportFilterProperty(ReportFilterType.DistinctEntityProperty)]
        public IEnumerable<int> CategoriesFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.DistinctEntityProperty)]
        public IEnumerable<int> AccountFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public CategoriesGeneralLedgerDetailFilterGroup CategoriesGeneralLedgerDetailFilterGroup
        {
            // There is no setter: the group is created on first read and the same instance is
            // reused afterwards, so BuildFilters and callers of this property see one object.
            get
            {
                if (_categoriesGeneralLedgerDetailFilterGroup == null)
                {
                    _categoriesGeneralLedgerDetailFilterGroup = new CategoriesGeneralLedgerDetailFilterGroup();
                }
                return _categoriesGeneralLedgerDetailFilterGroup;
            }
        }
    }
}
