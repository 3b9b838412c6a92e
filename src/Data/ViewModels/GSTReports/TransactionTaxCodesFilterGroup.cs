/*
 * Holds the transaction tax code report's secondary filter values: ID, amount and session-date
 * bounds, a memo text, and user and currency id lists. Setting either ID bound also rebuilds a
 * matching IDComparer. TransactionTaxCodesFilterProperties.BuildFilters uses that comparer to test
 * each row's EventId. Reset nulls every value, and both search overrides return null.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    [Serializable]
    public class TransactionTaxCodesFilterGroup : ReportEnityFilterGroup<RFCardDataModel>
    {
        public TransactionTaxCodesFilterGroup()
        {
        }

        /// <summary>
        /// ID bounds are cleared through their setters, so each comparer is rebuilt from a null
        /// string rather than set to null.
        /// </summary>
        public override void Reset()
        {
            this.IDFromFilter = null;
            this.IDToFilter = null;
            this.AmountFromFilter = null;
            this.AmountToFilter = null;
            this.SessionFromFilter = null;
            this.SessionToFilter = null;
            this.Memo_PayeeFilter = null;
            this.UserIDFilter = null;
            this.CurrencyFilter = null;
        }

        /// <summary>
        /// Returns null rather than an empty sequence; callers must not enumerate the result.
        /// </summary>
        public override IEnumerable<RFCardDataModel> SearchEntities()
        {
            // Not In Use
            return null;
        }

        /// <summary>
        /// BuildFilters calls this and discards the null it returns.
        /// </summary>
        public override IEnumerable<int> SearchEntityIds()
        {
            //Not In Use
            return null;
        }

        private string _IDFromFilter;
        /// <summary>
        /// The setter keeps IDComparerFrom in step with the string, so the comparer always reflects
        /// the latest assigned value.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Exclude)]
        public string IDFromFilter { get { return _IDFromFilter; } set { _IDFromFilter = value; IDComparerFrom = new IDComparer(_IDFromFilter); } }
        /// <summary>
        /// A public field, assigned here only by the IDFromFilter setter.
        /// </summary>
        public IDComparer IDComparerFrom;

        private string _IDToFilter;
        /// <summary>
        /// The setter reads back through the IDToFilter getter, which yields the value just stored
        /// in _IDToFilter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Exclude)]
        public string IDToFilter { get { return _IDToFilter; } set { _IDToFilter = value; IDComparerTo = new IDComparer(IDToFilter); } }
        public IDComparer IDComparerTo;

        /// <summary>
        /// Null means no lower amount bound; BuildFilters also treats zero as no bound.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Exclude)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Exclude)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Exclude)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Exclude)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Exclude)]
        public string Memo_PayeeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Exclude)]
        public IEnumerable<int> UserIDFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Exclude)]
        public IEnumerable<int> CurrencyFilter { get; set; }
    }
}
