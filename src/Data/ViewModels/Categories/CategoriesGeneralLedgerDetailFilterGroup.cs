/*
 * Holds the optional filter values for general ledger detail rows: ID range strings, amount and
 * session date ranges, memo text, and lists of card, job, user and currency ids. Setting either ID
 * bound also rebuilds its matching IDComparer, so each string and its comparer stay paired. Reset
 * sets every value back to null, which the owning filter properties read as "no filter".
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    [Serializable]
    public class CategoriesGeneralLedgerDetailFilterGroup : ReportEnityFilterGroup<RFCategoriesGeneralLedgerDetailDataModel>
    {
        /// <summary>
        /// Replaced by the IDFromFilter setter on every assignment, including null. The filter
        /// expression uses it to compare against each row's Identifier.
        /// </summary>
        public IDComparer IDComparerFrom;
        private string _IDFromFilter;
        public IDComparer IDComparerTo;
        private string _IDToFilter;

        public override IEnumerable<RFCategoriesGeneralLedgerDetailDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Assigns through the properties rather than the backing fields, so the ID setters also
        /// replace both comparers; after this call every filter value is null.
        /// </summary>
        public override void Reset()
        {
            IDFromFilter = null;
            IDToFilter = null;
            CardsFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            JobsFilter = null;
            Memo_PayeeFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            UserIdFilter = null;
            CurrencyFilter = null;
        }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public string IDFromFilter
        {
            get { return _IDFromFilter; }
            set 
            {
                // The string is stored first because the comparer is built from the backing field.
                // A new comparer is created even when value is null.
                _IDFromFilter = value;
                IDComparerFrom = new IDComparer(_IDFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public string IDToFilter
        {
            get { return _IDToFilter; }
            set
            {
                _IDToFilter = value;
                IDComparerTo = new IDComparer(_IDToFilter);
            }
        }

        /// <summary>
        /// Both amount bounds are nullable, and a null bound adds no condition.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public IEnumerable<int> CardsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public IEnumerable<int> JobsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public string Memo_PayeeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public IEnumerable<int> UserIdFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.EntityPropertyGroup)]
        public IEnumerable<int> CurrencyFilter { get; set; }
    }
}
