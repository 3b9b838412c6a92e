/*
 * Holds the item-level filter values for the item transactions report as one serializable group,
 * with each value tagged as a group filter property. The values are plain settable properties,
 * except the two ID bounds, which are strings whose setters also build an IDComparer in a public
 * field that the query predicate uses. Reset returns every value to its unset state, and both
 * entity search overrides return null, so the group only carries values.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class ItemTransactionsFilterGroup : ReportEnityFilterGroup<RFItemTransactionsDataModel>
    {

        /// <summary>
        /// The IDFromFilter and IDToFilter setters rebuild these on every assignment, null
        /// included, so they follow the last value set through the property. Writing a field
        /// directly breaks that pairing.
        /// </summary>
        public IDComparer IDComparerFrom;
        public IDComparer IDComparerTo;

        #region IReportEntityFilterGroup

        public override IEnumerable<RFItemTransactionsDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<Int32> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Custom-list descriptions go back to String.Empty and every other value to null; the
        /// filter properties test the descriptions with String.IsNullOrEmpty, so both count as
        /// unset. The ID bounds are cleared through their setters, so the comparers are rebuilt
        /// from null too.
        /// </summary>
        public override void Reset()
        {
            CustomListDesc1 = String.Empty;
            CustomListDesc2 = String.Empty;
            CustomListDesc3 = String.Empty;
            IDFromFilter = null;
            IDToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            SessionDateFromFilter = null;
            SessionDateToFilter = null;
            Memo = null;
            CardFilters = null;
            CategoryFilters = null;
            UserFilters = null;
            CurrencyFilters = null;
        }

        #endregion

        #region Public Properties


        [ReportFilterProperty(ReportFilterType.Group)]
        public string CustomListDesc1 { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string CustomListDesc2 { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string CustomListDesc3 { get; set; }

        /// <summary>
        /// The setter stores the string and then builds IDComparerFrom from it, so the two always
        /// change together.
        /// </summary>
        private string _IDFromFilter;
        [ReportFilterProperty(ReportFilterType.Group)]
        public String IDFromFilter { get { return _IDFromFilter; } set { _IDFromFilter = value; IDComparerFrom = new IDComparer(_IDFromFilter); } }

        /// <summary>
        /// Each assignment builds IDComparerTo from the newly stored value, the same pairing as the
        /// From bound.
        /// </summary>
        private String _IDToFilter;
        [ReportFilterProperty(ReportFilterType.Group)]
        public String IDToFilter { get { return _IDToFilter; } set { _IDToFilter = value; IDComparerTo = new IDComparer(IDToFilter); } }

        [ReportFilterProperty(ReportFilterType.Group)]
        public Decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public Decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public DateTime? SessionDateFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public DateTime? SessionDateToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public String Memo { get; set; }

        /// <summary>
        /// Selected Card IDs
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<Int32> CardFilters { get; set; }

        /// <summary>
        /// Selected Category IDs
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<Int32> CategoryFilters { get; set; }

        /// <summary>
        /// Selected User IDs
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<Int32> UserFilters { get; set; }

        /// <summary>
        /// Selected Currency IDs
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<Int32> CurrencyFilters { get; set; }

        #endregion
    }
}
