using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// Class that defines filters for items.
    /// </summary>
    [Serializable]
    public class PriceListSummaryFilterGroup : ReportEnityFilterGroup<RFPriceListSummaryDataModel>
    {

        /// <summary>
        /// Resets the filters.
        /// </summary>
        public override void Reset()
        {
            // Empty strings are treated as "no filter" by BuildFilters and HasFilters, just as
            // null is, so a reset group leaves the report unfiltered.
            this.CustomListDesc1 = string.Empty;
            this.CustomListDesc2 = string.Empty;
            this.CustomListDesc3 = string.Empty;
        }
        /// <summary>
        /// Search Entities for the searching purposes
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<RFPriceListSummaryDataModel> SearchEntities()
        {
            // Returns null instead of an empty sequence, so callers must check for null before
            // enumerating.
            return null;
        }

        /// <summary>
        /// Search Entity IDs
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<int> SearchEntityIds()
        {
            // Also returns null, so callers must check for null before enumerating.
            return null;
        }

        #region Custom Items
        /// <summary>
        /// Gets the name of the custom list 1.
        /// </summary>
        /// <value>The name of the custom list 1.</value>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string CustomListDesc1
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the custom list 2.
        /// </summary>
        /// <value>The name of the custom list 2.</value>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string CustomListDesc2
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the custom list 3.
        /// </summary>
        /// <value>The name of the custom list 3.</value>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string CustomListDesc3
        {
            get;
            set;
        }
        /// <summary>
        /// The filter properties shown never read this value, so setting it does not narrow the
        /// price list.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> ForeignCurrencyIds { get; set; }

        #endregion
    }
}
