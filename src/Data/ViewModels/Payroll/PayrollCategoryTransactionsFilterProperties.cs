/*
 * Builds the row predicate for the payroll category transactions report from the criteria a user
 * has chosen. PayrollCategoryTransactionsFilterProperties holds four id lists and owns one lazily
 * created PayrollCategoryTransactionFilterGroup, which holds the ID range, amount range, payee,
 * source journal, session dates and users. BuildFilters starts from PredicateBuilder.True and ANDs
 * on one clause for each criterion that is set, so unset criteria add nothing. HasFilters and
 * ResetFilters on the outer class hand the group's part to the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    [Serializable]
    public class PayrollCategoryTransactionsFilterProperties : ReportFilterProperties<RFPayrollCategoryTransactionDataModel>
    {
        public PayrollCategoryTransactionsFilterProperties()
        { }

        /// <summary>
        /// True when any id list is non-null, even an empty one, or when the group reports a
        /// filter. An empty list still counts because BuildFilters then adds a Contains clause that
        /// no row can satisfy.
        /// </summary>
        public override bool HasFilters
        {
            get { return EmployeeIds != null || PayrollCategoryIds != null || JobIds != null
                         || CategoryIds != null || TransactionGroup.HasFilters; }
        }

        public override void ResetFilters()
        {
            EmployeeIds = null;
            PayrollCategoryIds = null;
            JobIds = null;
            CategoryIds = null;
            // Clears the group in place. TransactionGroup has no setter, and its getter returns
            // the same cached instance.
            TransactionGroup.Reset();
        }
        protected override Expression<Func<RFPayrollCategoryTransactionDataModel, bool>> BuildFilters()
        {
            var filter = PredicateBuilder.True<RFPayrollCategoryTransactionDataModel>();

            // A row whose Employee is null is matched as id 0, so putting 0 in EmployeeIds keeps
            // rows with no employee. PayrollCategory and Category below use the same mapping.
            if (EmployeeIds != null)
                filter = filter.And(t => EmployeeIds.Contains(t.Employee != null ? t.Employee.Id : 0));
            if (PayrollCategoryIds != null)
                filter = filter.And(t => PayrollCategoryIds.Contains(t.PayrollCategory != null ? t.PayrollCategory.Id : 0));
            // A row matches if any of its jobs is in JobIds. A row with a null JobList matches
            // only when JobIds contains 0; for example, JobIds {0, 5} keeps rows with no job list
            // as well as rows listing job 5.
            if (JobIds != null)
                filter = filter.And(t => t.JobList != null ? t.JobList.Any(l => JobIds.Contains(l)) : JobIds.Contains(0));
            if (CategoryIds != null)
                filter = filter.And(t => CategoryIds.Contains(t.Category != null ? t.Category.Id : 0));

            // Each ID bound needs both its text and its comparer, and the comparison against the
            // row's IdNumber is left to IDComparer.
            if (TransactionGroup.IDFromFilter != null && TransactionGroup.IDComparerFrom != null)
                filter = filter.And(C => TransactionGroup.IDComparerFrom.CompareTo(C.IdNumber) >= 0);
            if (TransactionGroup.IDToFilter != null && TransactionGroup.IDComparerTo != null)
                filter = filter.And(t => TransactionGroup.IDComparerTo.CompareTo(t.IdNumber) <= 0);
            // A bound of zero is skipped just like null, so AmountFrom = 0 adds no clause.
            // Non-zero bounds are inclusive: From 10 and To 20 keep amounts of exactly 10 and 20.
            if (TransactionGroup.AmountFrom != default(decimal) && TransactionGroup.AmountFrom.HasValue)
                filter = filter.And(t => t.Amount >= TransactionGroup.AmountFrom);
            if (TransactionGroup.AmountTo != default(decimal) && TransactionGroup.AmountTo.HasValue)
                filter = filter.And(t => t.Amount <= TransactionGroup.AmountTo);
            // Case-insensitive substring match, done by calling ToUpper on both sides. Rows with a
            // null or empty Payee are dropped whenever a payee filter is set.
            if (!string.IsNullOrEmpty(TransactionGroup.Payee))
                filter = filter.And(t => !string.IsNullOrEmpty(t.Payee)
                    && t.Payee.ToUpper().Contains(TransactionGroup.Payee.ToUpper()));
            
            if (TransactionGroup.SourceJournal.HasValue)
            {
                // NotAvailable means any source, so only other values restrict rows by Source.
                if (TransactionGroup.SourceJournal != SourceJournalTypes.NotAvailable)
                    filter = filter.And(t => t.Source == TransactionGroup.SourceJournal);
            }
            
            // Both session bounds are inclusive, and either one can be set alone to give an
            // open-ended range.
            if (TransactionGroup.SessionFromFilter != null)
                filter = filter.And(t => t.SessionDate >= TransactionGroup.SessionFromFilter);
            if (TransactionGroup.SessionToFilter != null)
                filter = filter.And(t => t.SessionDate <= TransactionGroup.SessionToFilter);
            // Keeps only rows whose SessionUserId is in UserFilters; an empty list excludes every
            // row.
            if (TransactionGroup.UserFilters != null)
                filter = filter.And(t => TransactionGroup.UserFilters.Contains(t.SessionUserId));

            return filter;
        }

        public IEnumerable<int> EmployeeIds { get; set; }
        public IEnumerable<int> PayrollCategoryIds { get; set; }
        public IEnumerable<int> JobIds { get; set; }
        public IEnumerable<int> CategoryIds { get; set; }

        /// <summary>
        /// Backing field for the group; it stays null until TransactionGroup is first read.
        /// </summary>
        private PayrollCategoryTransactionFilterGroup _transactionGroup;
        [ReportFilterProperty(ReportFilterType.Compound)]
        public PayrollCategoryTransactionFilterGroup TransactionGroup
        {
            get
            {
                if (_transactionGroup == null)
                {
                    _transactionGroup = new PayrollCategoryTransactionFilterGroup();
                }

                return _transactionGroup;
            }
        }
    }

    /// <summary>
    /// Holds the compound transaction criteria. SearchEntities and SearchEntityIds return null
    /// here, and the outer class reads the group's properties directly when it builds the
    /// predicate.
    /// </summary>
    [Serializable]
    public class PayrollCategoryTransactionFilterGroup : ReportEnityFilterGroup<RFPayrollCategoryTransactionDataModel>
    {
        private string _IDFromFilter;
        public IDComparer IDComparerFrom;
        [ReportFilterProperty(ReportFilterType.Compound)]
        public string IDFromFilter
        {
            get { return _IDFromFilter; }
            // Setting the text also builds a new IDComparerFrom from it, which keeps the comparer
            // used by BuildFilters in step with the text.
            set
            {
                _IDFromFilter = value;
                IDComparerFrom = new IDComparer(_IDFromFilter);
            }
        }

        private string _IDToFilter;
        public IDComparer IDComparerTo;
        [ReportFilterProperty(ReportFilterType.Compound)]
        public string IDToFilter
        {
            get { return _IDToFilter; }
            set
            {
                _IDToFilter = value;
                IDComparerTo = new IDComparer(IDToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Compound)]
        public decimal? AmountFrom { get; set; }
        [ReportFilterProperty(ReportFilterType.Compound)]
        public decimal? AmountTo { get; set; }

        [ReportFilterProperty(ReportFilterType.Compound)]
        public string Payee { get; set; }

        [ReportFilterProperty(ReportFilterType.Compound)]
        public SourceJournalTypes? SourceJournal { get; set; }

        [ReportFilterProperty(ReportFilterType.Compound)]
        public DateTime? SessionFromFilter { get; set; }
        [ReportFilterProperty(ReportFilterType.Compound)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Compound)]
        public IEnumerable<int> UserFilters { get; set; }

        /// <summary>
        /// Goes through the ID setters, so the comparers are rebuilt from null as well.
        /// </summary>
        public override void Reset()
        {
            IDFromFilter = null;
            IDToFilter = null;
            AmountFrom = null;
            AmountTo = null;
            Payee = null;
            SourceJournal = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            UserFilters = null;
        }

        public override IEnumerable<RFPayrollCategoryTransactionDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// True when any criterion is set. A SourceJournal of NotAvailable does not count, in line
        /// with BuildFilters ignoring it.
        /// </summary>
        public bool HasFilters
        {
            get
            {
                return IDToFilter != null || IDFromFilter != null || AmountFrom != null
                        || AmountTo != null || !string.IsNullOrEmpty(Payee)
                        || SessionFromFilter != null || SessionToFilter != null || UserFilters != null
                        || (SourceJournal.HasValue && SourceJournal.Value != SourceJournalTypes.NotAvailable);
                        
            }
        }
    }
}
