/*
 * Holds the secondary filters of the job activity summary: ID and amount ranges, memo, session
 * date range, and lists of card, linked customer, category, user and currency IDs. Setting either
 * ID bound also rebuilds its IDComparer, so the public comparer fields follow the string filters.
 * Reset clears every filter through these setters, and HasFilters reports whether any filter is in
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Models;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.UI.Framework.ViewModels;
using VALNEVIK.Huxley.Utilities;



namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs
{
    [Serializable]
    public class JobActivitySummaryFilterGroup : ReportEnityFilterGroup<RFJobActivitySummaryDataModel>
    {
        /// <summary>
        /// Converts the Start Id Filter to an ID comparer
        /// This allows proper number comparsion for strings that reperesent a number
        /// </summary>
        public IDComparer IdComparerFrom;
        /// <summary>
        /// Backing value for IdFromFilter; assign through the property so that IdComparerFrom stays
        /// in step.
        /// </summary>
        private string _idFromFilter;

        /// <summary>
        /// Converts the End Id Filter to an ID comparer
        /// This allows proper number comparsion for strings that reperesent a number
        /// </summary>
        public IDComparer IdComparerTo;
        /// <summary>
        /// Backing value for IdToFilter; assign through the property so that IdComparerTo stays in
        /// step.
        /// </summary>
        private string _idToFilter;
        #region Implementation of JobActivitySummaryFilterGroup

        public override IEnumerable<RFJobActivitySummaryDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Goes through the property setters, so the two ID comparers are rebuilt from null rather
        /// than left holding the old bounds.
        /// </summary>
        public override void Reset()
        {
            IdFromFilter = null;
            IdToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            CardsFilter = null;
            LinkedCustomerFilter = null;
            CategoriesFilter = null;
            MemoFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            UserIdFilter = null;
            CurrencyFilter = null;
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string IdFromFilter
        {
            get { return _idFromFilter; }
            // Every assignment, including null or an unchanged value, creates a new IDComparer
            // from the new string.
            set
            {
                _idFromFilter = value;
                IdComparerFrom = new IDComparer(_idFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string IdToFilter
        {
            get { return _idToFilter; }
            set
            {
                _idToFilter = value;
                IdComparerTo = new IDComparer(_idToFilter);
            }
        }
        /// <summary>
        /// Null means no lower bound; JobActivitySummaryDataViewModel passes both amount bounds as
        /// they are to GetJobActivitySummary.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> LinkedCustomerFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> CardsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> CategoriesFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string MemoFilter { get; set; }

        /// <summary>
        /// The session bounds are independent nullables: either may be set alone, and any set value
        /// makes HasFilters true.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> UserIdFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> CurrencyFilter { get; set; }

        /// <summary>
        /// A filter counts only when it holds something; null or empty strings, null nullables, and
        /// null or empty ID lists are ignored. For example, CardsFilter set to an empty list with
        /// everything else null gives false, while AmountFromFilter of 0 gives true. Unlike
        /// HasFilters on the owning properties, empty lists do not count here.
        /// </summary>
        public bool HasFilters
        {
            get
            {
                return !string.IsNullOrEmpty(IdToFilter) ||
                       !string.IsNullOrEmpty(IdFromFilter) ||
                       AmountFromFilter.HasValue ||
                       AmountToFilter.HasValue ||
                       !string.IsNullOrEmpty(MemoFilter) ||
                       SessionFromFilter.HasValue ||
                       SessionToFilter.HasValue ||
                       (CardsFilter != null && CardsFilter.Any()) ||
                       (LinkedCustomerFilter != null && LinkedCustomerFilter.Any()) ||
                       (CategoriesFilter != null && CategoriesFilter.Any()) ||
                       (UserIdFilter != null && UserIdFilter.Any())||
                       (CurrencyFilter != null && CurrencyFilter.Any());
            }
        }
    }
}
