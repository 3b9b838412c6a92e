/*
 * Holds the data-level filter values of the categories general ledger summary report: ID and
 * amount ranges, card, job, user and currency ID lists, memo/payee text and session dates. Setting
 * either ID bound also rebuilds its matching IDComparer field, so each comparer follows the
 * current string, including null after Reset. The owning filter properties object creates the
 * group lazily and clears it through Reset.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    [Serializable]
    public class CategoriesGeneralLedgerSummaryFilterGroup : ReportEnityFilterGroup<RFCategoriesGeneralLedgerSummaryDataModel>
    {

        public CategoriesGeneralLedgerSummaryFilterGroup()
        {

        }

        /// <summary>
        /// Kept in step with IDFromFilter by its setter; assigning this field directly would leave
        /// it out of step with the string.
        /// </summary>
        public IDComparer IDComparerFrom;
        private string _IDFromFilter;
        [ReportFilterProperty(ReportFilterType.Data)]
        public string IDFromFilter
        {
            get
            {
                return this._IDFromFilter;
            }
            set
            {
                this._IDFromFilter = value;
                // A new comparer is built on every assignment, even when the value is null or
                // unchanged.
                IDComparerFrom = new IDComparer(this._IDFromFilter);
            }
        }

        public IDComparer IDComparerTo;
        private string _IDToFilter;
        [ReportFilterProperty(ReportFilterType.Data)]
        public string IDToFilter
        {
            get
            {
                return this._IDToFilter;
            }
            set
            {
                this._IDToFilter = value;
                // Same pairing as the lower bound: each assignment replaces IDComparerTo with a
                // comparer built from the new string.
                IDComparerTo = new IDComparer(this._IDToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Data)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public IEnumerable<int> CardsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public IEnumerable<int> JobsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public string Memo_PayeeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public IEnumerable<int> UserIDFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Data)]
        public IEnumerable<int> CurrencyFilter { get; set; }
        
        /// <summary>
        /// Returns null, not an empty sequence, so callers have to test for null before
        /// enumerating.
        /// </summary>
        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Also returns null rather than an empty sequence.
        /// </summary>
        public override IEnumerable<RFCategoriesGeneralLedgerSummaryDataModel> SearchEntities()
        {
            return null;
        }

        /// <summary>
        /// Clears all eleven filters. Assigning null to the two ID filters also replaces both
        /// comparers with ones built from null.
        /// </summary>
        public override void Reset()
        {
            this.IDFromFilter = null;
            this.IDToFilter = null;
            this.AmountFromFilter = null;
            this.AmountToFilter = null;
            this.CardsFilter = null;
            this.JobsFilter = null;
            this.Memo_PayeeFilter = null;
            this.SessionFromFilter = null;
            this.SessionToFilter = null;
            this.UserIDFilter = null;
            this.CurrencyFilter = null;
        }

    }
}
