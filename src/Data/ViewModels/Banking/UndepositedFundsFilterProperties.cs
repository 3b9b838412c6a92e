/*
 * Holds the filter settings for an undeposited-funds report and turns them into one LINQ
 * expression predicate over RFUndepositedFundsDataModel rows. The outer class keeps the
 * source-journal and payment-method selections itself and delegates the other criteria to a lazily
 * created UndepositedFundsFilterGroup. BuildFilters starts from PredicateBuilder.True and ANDs on
 * one condition per criterion that is set, so unset criteria leave rows unrestricted.
 * ResetFilters, run by the constructor, restores the defaults, and HasFilters reports whether
 * anything differs from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Resources.Shared.Reports;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    [Serializable]
    public class UndepositedFundsFilterProperties : ReportFilterProperties<RFUndepositedFundsDataModel>
    {
        /// <summary>
        /// Backing field for the lazily created group; BuildFilters reads it directly and skips
        /// every group criterion when it is still null.
        /// </summary>
        private UndepositedFundsFilterGroup _undepositedFundsFilterGroup;
        
        public UndepositedFundsFilterProperties()
        {
            // Resetting goes through the UndepositedFundsFilterGroup property, which creates the
            // group, so the field is non-null once construction finishes.
            ResetFilters();
        }

        public override void ResetFilters()
        {
            // 6 is the default source: BuildFilters only restricts the journal for values below 6
            // other than -1, so this default adds no journal condition and HasFilters does not
            // count it.
            this.SourceJournal = 6;
            this.PaymentMethodFilter = null;
            this.UndepositedFundsFilterGroup.Reset();
        }
        
        protected override System.Linq.Expressions.Expression<Func<RFUndepositedFundsDataModel, bool>> BuildFilters()
        {
            System.Linq.Expressions.Expression<Func<RFUndepositedFundsDataModel, bool>> predicate = PredicateBuilder.True<RFUndepositedFundsDataModel>();
            // Example: SourceJournal = 2 keeps only rows whose JournalType equals
            // (JournalTransactionType)2, while null, -1 or 6 add no condition.
            if (this.SourceJournal.HasValue && this.SourceJournal != -1 && this.SourceJournal < 6)
            {
                // The lambdas capture this instance rather than copying the values, so filter
                // values are read when the expression is evaluated, not when it is built.
                predicate = predicate.And(a => a.JournalType == (JournalTransactionType)(this.SourceJournal.Value));
            }
            if (this.PaymentMethodFilter != null)
            {
                // A non-null but empty collection makes Contains false for every row, so it
                // matches nothing.
                predicate = predicate.And(a => PaymentMethodFilter.Contains(a.PaymentMethodId));
            }

            if (_undepositedFundsFilterGroup != null)
            {
                if (_undepositedFundsFilterGroup.AmountFromFilter != null)
                {
                    // Both amount bounds are inclusive: with AmountFromFilter 100, a row of
                    // exactly 100 passes.
                    predicate = predicate.And(a => a.Amount >= _undepositedFundsFilterGroup.AmountFromFilter.Value);
                }
                if (_undepositedFundsFilterGroup.AmountToFilter != null)
                {
                    predicate = predicate.And(a => a.Amount <= _undepositedFundsFilterGroup.AmountToFilter.Value);
                }
                if (_undepositedFundsFilterGroup.IDFromFilter != null)
                {
                    // The comparers are rebuilt in the ID setters, so a non-null ID string always
                    // has a comparer built from that same string.
                    predicate = predicate.And(a => _undepositedFundsFilterGroup.IDComparerFrom.CompareTo(a.Identifer) >= 0);
                }
                if (_undepositedFundsFilterGroup.IDToFilter != null)
                {
                    predicate = predicate.And(a => _undepositedFundsFilterGroup.IDComparerTo.CompareTo(a.Identifer) <= 0);
                }
                if (_undepositedFundsFilterGroup.SessionFromFilter.HasValue)
                {
                    // Once either session bound is set, rows without a SessionDate are excluded.
                    predicate = predicate.And(C => C.SessionDate.HasValue && C.SessionDate.Value >= _undepositedFundsFilterGroup.SessionFromFilter.Value);
                }
                if (_undepositedFundsFilterGroup.SessionToFilter.HasValue)
                {
                    predicate = predicate.And(C => C.SessionDate.HasValue && C.SessionDate.Value <= _undepositedFundsFilterGroup.SessionToFilter.Value);
                }
                if (_undepositedFundsFilterGroup.CardsFilter != null)
                {
                    predicate = predicate.And(a => a.CardId != null && _undepositedFundsFilterGroup.CardsFilter.Contains(a.CardId.Value));
                }
                // Unlike the other collections, an empty JobsFilter is ignored; otherwise a row
                // needs at least one job id in common with the filter.
                if (_undepositedFundsFilterGroup.JobsFilter != null && _undepositedFundsFilterGroup.JobsFilter.Count() > 0)
                {
                    predicate = predicate.And(a => a.JobIds != null && a.JobIds.Count() > 0 && a.JobIds.Intersect(_undepositedFundsFilterGroup.JobsFilter).Count() > 0);
                }
                if (_undepositedFundsFilterGroup.CategoriesFilter != null)
                {
                    // A missing CategoryId is compared as 0, so 0 must be in CategoriesFilter to
                    // keep uncategorised rows.
                    predicate = predicate.And(a => _undepositedFundsFilterGroup.CategoriesFilter.Contains(a.CategoryId.HasValue ? a.CategoryId.Value : 0));
                }
                if (!string.IsNullOrEmpty(_undepositedFundsFilterGroup.Memo_PayeeFilter))
                {
                    // Matching is case-insensitive via ToUpper on both sides; a row matches if
                    // either memo contains the text, and a row whose two memos are both empty
                    // never matches.
                    predicate = predicate.And(a => a.Memo.Length > 0 || a.AllocationMemo.Length > 0 ? a.Memo.ToUpper().Contains(_undepositedFundsFilterGroup.Memo_PayeeFilter.ToUpper()) || a.AllocationMemo.ToUpper().Contains(_undepositedFundsFilterGroup.Memo_PayeeFilter.ToUpper()) : false);
                }
                if (_undepositedFundsFilterGroup.CurrencyFilter != null)
                {
                    // A missing ForeignCurrencyId is compared as its type's default value.
                    predicate = predicate.And(a => _undepositedFundsFilterGroup.CurrencyFilter.Contains(a.ForeignCurrencyId.GetValueOrDefault()));
                }
            }

            return predicate;
        }
        
        public override bool HasFilters
        {
            get
            {
                // True when the base reports filters or any setting differs from what ResetFilters
                // leaves; reading through the property may create the group as a side effect.
                if (base.HasFilters
                    || (this.SourceJournal.HasValue && this.SourceJournal != 6) 
                    || this.PaymentMethodFilter != null
                    || !string.IsNullOrEmpty(this.UndepositedFundsFilterGroup.IDFromFilter)
                    || !string.IsNullOrEmpty(this.UndepositedFundsFilterGroup.IDToFilter)
                    || this.UndepositedFundsFilterGroup.AmountFromFilter != null
                    || this.UndepositedFundsFilterGroup.AmountToFilter != null
                    || this.UndepositedFundsFilterGroup.CardsFilter != null
                    || this.UndepositedFundsFilterGroup.JobsFilter != null
                    || this.UndepositedFundsFilterGroup.CategoriesFilter != null
                    || this.UndepositedFundsFilterGroup.Memo_PayeeFilter != null
                    || this.UndepositedFundsFilterGroup.SessionFromFilter != null
                    || this.UndepositedFundsFilterGroup.SessionToFilter != null
                    || this.UndepositedFundsFilterGroup.UserIDFilter != null
                    || this.UndepositedFundsFilterGroup.CurrencyFilter != null)
                {
                    return true;
                }
                return false;
            }
        }

        #region Out Of box filters
        [ReportFilterProperty(ReportFilterType.Selector, "Source")]
        public int? SourceJournal
        {
            get;
            set;
        }		
        [ReportFilterProperty(ReportFilterType.Selector, "PaymentMethod", null)]
        public IEnumerable<int> PaymentMethodFilter
        {
            get;
            set;
        }
        #endregion

        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public UndepositedFundsFilterGroup UndepositedFundsFilterGroup
        {
            get
            {
                // Created on first access so callers, including ResetFilters and HasFilters, never
                // see a null group.
                if (_undepositedFundsFilterGroup == null)
                {
                    _undepositedFundsFilterGroup = new UndepositedFundsFilterGroup();
                }
                return _undepositedFundsFilterGroup;
            }
        }
    }

    [Serializable]
    public class UndepositedFundsFilterGroup : ReportEnityFilterGroup<RFUndepositedFundsDataModel>
    {
        /// <summary>
        /// These fields are replaced each time the matching ID setter runs, even when the value is
        /// null, as during Reset.
        /// </summary>
        public IDComparer IDComparerFrom = null;
        public IDComparer IDComparerTo = null;

        private string _IDFromFilter;
        private string _IDToFilter;

        /// <summary>
        /// Clears through the property setters so the ID comparers are rebuilt along with the
        /// strings.
        /// </summary>
        public override void Reset()
        {
            this.IDFromFilter = null;
            this.IDToFilter = null;
            this.AmountFromFilter = null;
            this.AmountToFilter = null;
            this.CardsFilter = null;
            this.JobsFilter = null;
            this.CategoriesFilter = null;
            this.Memo_PayeeFilter = null;
            this.SessionFromFilter = null;
            this.SessionToFilter = null;
            this.UserIDFilter = null;
            this.CurrencyFilter = null;
        }

        public override IEnumerable<RFUndepositedFundsDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        #region Properties

        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public string IDFromFilter
        {
            get
            {
                return _IDFromFilter;
            }
            set
            {
                _IDFromFilter = value;
                // Keeps the comparer used by BuildFilters in step with the stored string.
                IDComparerFrom = new IDComparer(_IDFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public string IDToFilter
        {
            get
            {
                return _IDToFilter;
            }
            set
            {
                _IDToFilter = value;
                // Same pairing as IDFromFilter, for the upper identifier bound.
                IDComparerTo = new IDComparer(_IDToFilter);
            }
        }
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public decimal? AmountFromFilter
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public decimal? AmountToFilter
        {
            get;
            set;
        }
        
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public IEnumerable<int> CardsFilter
        {
            get;
            set;
        }
        
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public IEnumerable<int> JobsFilter
        {
            get;
            set;
        }
        
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public IEnumerable<int> CategoriesFilter
        {
            get;
            set;
        }
        
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public string Memo_PayeeFilter
        {
            get;
            set;
        }
        
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public DateTime? SessionFromFilter
        {
            get;
            set;
        }
        
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public DateTime? SessionToFilter
        {
            get;
            set;
        }
        
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public IEnumerable<int> UserIDFilter
        {
            get;
            set;
        }
        
        
        [ReportFilterProperty(ReportFilterType.EntityCollection)]
        public IEnumerable<int> CurrencyFilter
        {
            get;
            set;
        }

        #endregion
    }
}
