/*
 * Builds a filter predicate for electronic payment report records from the values a user has set.
 * ElectricPaymentsFilterProperties holds the account list and owns one
 * ElectronicPaymentFilterGroup, which carries the ID, amount, session-date, card, job, category,
 * memo, user and currency values. BuildFilters ANDs one clause onto the predicate for each group
 * value that is set, and HasFilters and ResetFilters read or clear the same values. Setting either
 * ID filter text rebuilds the IDComparer that BuildFilters later uses, so the text and its
 * comparer stay paired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService.Context.Banking;
using VALNEVIK.Huxley.API.Entities;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.Utilities.Extensions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    [Serializable]
    public class ElectricPaymentsFilterProperties : ReportFilterProperties<RFElectronicPaymentsDataModel>
    {
        /// <summary>
        /// Backing field for the lazily created group; BuildFilters reads this field directly, so
        /// building filters never creates the group and a null group adds no group clauses.
        /// </summary>
        private ElectronicPaymentFilterGroup _electronicPaymentFilterGroup;

        public ElectricPaymentsFilterProperties()
        {
            AccountFilters = null;
        }

        /// <summary>
        /// Clears the accounts and every group value; going through the property creates an empty
        /// group first if none exists yet.
        /// </summary>
        public override void ResetFilters()
        {
            AccountFilters = null;
            ElectronicPaymentFilterGroup.Reset();
        }

        /// <summary>
        /// True as soon as any one filter value is set; reading it goes through the property, so it
        /// also creates the group when absent.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return AccountFilters != null ||
                    !string.IsNullOrEmpty(ElectronicPaymentFilterGroup.IDToFilter) ||
                    !string.IsNullOrEmpty(ElectronicPaymentFilterGroup.IDFromFilter) ||
                     ElectronicPaymentFilterGroup.AmountFromFilter != null ||
                     ElectronicPaymentFilterGroup.AmountToFilter != null ||
                     ElectronicPaymentFilterGroup.CardsFilter != null ||
                     ElectronicPaymentFilterGroup.JobsFilter != null ||
                     ElectronicPaymentFilterGroup.CategoriesFilter != null ||
                     ElectronicPaymentFilterGroup.Memo_PayeeFilter != null ||
                     ElectronicPaymentFilterGroup.SessionFromFilter != null ||
                     ElectronicPaymentFilterGroup.SessionToFilter != null ||
                     ElectronicPaymentFilterGroup.UserIDFilter != null ||
                     ElectronicPaymentFilterGroup.CurrencyFilter != null;
            }
        }

        protected override Expression<Func<RFElectronicPaymentsDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate so each active filter can be ANDed on; with
            // nothing set, every record passes.
            Expression<Func<RFElectronicPaymentsDataModel, bool>> expression = PredicateBuilder.True<RFElectronicPaymentsDataModel>();

            // Keeps only records whose AccountID is in the list; the lambda reads AccountFilters
            // through the instance, so the list is read when the expression is evaluated, not when
            // it is built.
            if (AccountFilters != null)
            {
                expression = expression.And(a => AccountFilters.Contains(a.AccountID));
            }

            // The group lambdas below also capture this field, so a value changed after
            // BuildFilters returns still affects the predicate.
            if (_electronicPaymentFilterGroup != null)
            {
                // The lower ID bound keeps records whose HeaderDescription the From comparer ranks
                // at or above zero; the upper bound uses the To comparer and keeps results at or
                // below zero.
                if (_electronicPaymentFilterGroup.IDFromFilter != null)
                {
                    expression = expression.And(a => _electronicPaymentFilterGroup.IDComparerFrom.CompareTo(a.HeaderDescription) >= 0);
                }
                if (_electronicPaymentFilterGroup.IDToFilter != null)
                {
                    expression = expression.And(a => _electronicPaymentFilterGroup.IDComparerTo.CompareTo(a.HeaderDescription) <= 0);
                }
                // Records with no SessionDate fail either session bound, since each clause tests
                // HasValue first.
                if (_electronicPaymentFilterGroup.SessionFromFilter.HasValue)
                {
                    expression = expression.And(a => a.SessionDate.HasValue && a.SessionDate.Value >= _electronicPaymentFilterGroup.SessionFromFilter.Value);
                }
                if (_electronicPaymentFilterGroup.SessionToFilter.HasValue)
                {
                    expression = expression.And(a => a.SessionDate.HasValue && a.SessionDate.Value <= _electronicPaymentFilterGroup.SessionToFilter.Value);
                }
                // Both amount bounds are inclusive: From 100 and To 250 keep amounts 100 and 250
                // but drop 99.99 and 250.01.
                if (_electronicPaymentFilterGroup.AmountFromFilter.HasValue)
                {
                    expression = expression.And(a => a.Amount >= _electronicPaymentFilterGroup.AmountFromFilter.Value);
                }
                if (_electronicPaymentFilterGroup.AmountToFilter.HasValue)
                {
                    expression = expression.And(a => a.Amount <= _electronicPaymentFilterGroup.AmountToFilter.Value);
                }
                // Records with a null CardId (or JobsID below) are dropped whenever that list is
                // set, even if it is empty.
                if (_electronicPaymentFilterGroup.CardsFilter != null)
                {
                    expression = expression.And(a => a.CardId != null && _electronicPaymentFilterGroup.CardsFilter.Contains((int)a.CardId));
                }
                if (_electronicPaymentFilterGroup.JobsFilter != null)
                {
                    expression = expression.And(a => a.JobsID != null && _electronicPaymentFilterGroup.JobsFilter.Contains((int)a.JobsID));
                }
                // A null CategoryID is mapped to 0, so a list such as {0, 7} keeps both
                // uncategorised records and category 7.
                if (_electronicPaymentFilterGroup.CategoriesFilter != null)
                {
                    expression = expression.And(a => _electronicPaymentFilterGroup.CategoriesFilter.Contains(a.CategoryID == null ? 0 : (int)a.CategoryID));
                }
                // Case-insensitive substring match on Memo; records with a null Memo pass rather
                // than fail. An empty filter string adds no clause.
                if (!string.IsNullOrEmpty(_electronicPaymentFilterGroup.Memo_PayeeFilter))
                {
                    expression = expression.And(a => a.Memo != null ? a.Memo.ToUpper().Contains(_electronicPaymentFilterGroup.Memo_PayeeFilter.ToUpper()) : true);
                }
                // A null ForeignCurrencyId becomes 0 through GetValueOrDefault, so including 0 in
                // the list keeps records without a foreign currency.
                if (_electronicPaymentFilterGroup.CurrencyFilter != null)
                {
                    expression = expression.And(a => _electronicPaymentFilterGroup.CurrencyFilter.Contains(a.ForeignCurrencyId.GetValueOrDefault()));
                }
            }

            return expression;
        }

        [ReportFilterProperty(ReportFilterType.ConnectedProperties)]
        public IEnumerable<int> AccountFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public ElectronicPaymentFilterGroup ElectronicPaymentFilterGroup
        {
            get
            {
                if (_electronicPaymentFilterGroup == null)
                {
                    _electronicPaymentFilterGroup = new ElectronicPaymentFilterGroup();
                }
                return _electronicPaymentFilterGroup;
            }
        }
    }

    [Serializable]
    public class ElectronicPaymentFilterGroup : ReportEnityFilterGroup<RFElectronicPaymentsDataModel>
    {
        public override IEnumerable<RFElectronicPaymentsDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Clears the ID filters through their setters, which also rebuilds both comparers from
        /// null.
        /// </summary>
        public override void Reset()
        {
            IDFromFilter = null;
            IDToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            CardsFilter = null;
            JobsFilter = null;
            CategoriesFilter = null;
            Memo_PayeeFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            UserIDFilter = null;
            CurrencyFilter = null;
        }

        /// <summary>
        /// Assigned only by the IDFromFilter setter; BuildFilters uses it as the lower ID bound.
        /// </summary>
        public Huxley.Utilities.IDComparer IDComparerFrom;
        
        private string _IDFromFilter;

        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public string IDFromFilter
        {
            get { return _IDFromFilter; }
            // Every assignment, null included, replaces the comparer so it always matches the
            // current text.
            set
            {
                _IDFromFilter = value;
                IDComparerFrom = new Huxley.Utilities.IDComparer(_IDFromFilter);
            }
        }

        public Huxley.Utilities.IDComparer IDComparerTo;
        
        private string _IDToFilter;

        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public string IDToFilter
        {
            get { return _IDToFilter; }
            set
            {
                _IDToFilter = value;
                IDComparerTo = new Huxley.Utilities.IDComparer(_IDToFilter);
            }
        }

        /// <summary>
        /// A null amount, date or list means that bound or list adds no clause.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public decimal? AmountFromFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public decimal? AmountToFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public IEnumerable<int> CardsFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public IEnumerable<int> JobsFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public IEnumerable<int> CategoriesFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public string Memo_PayeeFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public DateTime? SessionFromFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public DateTime? SessionToFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public IEnumerable<int> UserIDFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterObjectProperties)]
        public IEnumerable<int> CurrencyFilter { get; set; }
    }
}
