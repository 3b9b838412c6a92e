/*
 * Holds the request filters for the job transactions report: ID, amount and session-date ranges, a
 * memo text, and lists of card, category, user and currency ids. Setting either ID bound also
 * rebuilds its IDComparer from the new text, so the comparer fields match the latest bound set
 * through the property. SearchEntities and SearchEntityIds return null, and Reset returns each
 * filter to an empty string or null.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    /// <summary>
    /// The filter group for a collection of job transaction entities.
    /// </summary>
    [Serializable]
    public class JobTransactionsFilterGroup : ReportEnityFilterGroup<RFJobTransactionsDataModel>
    {
         /// <summary>
         /// Public fields rebuilt by the ID setters. They stay null until the matching ID property
         /// is first set, which Reset also does.
         /// </summary>
         public IDComparer IdComparerTo;
         public IDComparer IdComparerFrom;

        #region Filter overriden functions
        public override IEnumerable<RFJobTransactionsDataModel> SearchEntities()
        {
            return null;
        }

         public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        #endregion
        public override void Reset()
        {
            // Text filters become empty strings, and nullable values and id lists become null. The
            // ID bounds are reset through their setters, so their comparers are rebuilt from empty
            // text rather than left null.
            IdFromFilter = string.Empty;
            IdToFilter = string.Empty;
            AmountFromFilter = null;
            AmountToFilter = null;
            SessionDateFromFilter = null;
            SessionDateToFilter = null;
            Memo = string.Empty;
            CardFilters = null;
            CategoryFilters = null;
            UserFilters = null;
            CurrencyFilters = null;
        }

        #region data filters

        private string _idFromFilter;
        [ReportFilterProperty(ReportFilterType.Request)]
        public string IdFromFilter
        {
            get { return _idFromFilter; }
            set 
            {
                _idFromFilter = value;
                // A new comparer is built on every assignment, even when the value is unchanged,
                // empty or null.
                IdComparerFrom = new IDComparer(_idFromFilter);
            }
        }

        private string _idToFilter;
        [ReportFilterProperty(ReportFilterType.Request)]
        public string IdToFilter
        {
            get { return _idToFilter; }
            set 
            { 
                _idToFilter = value;
                // Mirrors the From bound: the To comparer is replaced on every assignment of
                // IdToFilter.
                IdComparerTo = new IDComparer(_idToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Request)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Request)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Request)]
        public DateTime? SessionDateFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Request)]
        public DateTime? SessionDateToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Request)]
        public string Memo { get; set; }

        /// <summary>
        /// The four id-list filters start as null, and Reset sets them back to null rather than to
        /// empty lists.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Request)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Request)]
        public IEnumerable<int> CategoryFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Request)]
        public IEnumerable<int> UserFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Request)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        #endregion
    }
}
