using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory.Items
{
    /// <summary>
    /// Class that defines filters for items.
    /// </summary>
    [Serializable]
    public class ItemFilterGroup : ReportEnityFilterGroup<RFAutoBuildItemDataModel>
    {
       
        /// <summary>
        /// Resets the filters.
        /// </summary>
        public override void Reset()
        {
            this.CustomListDesc1 = string.Empty;
            // An index of -1 stands for no selection alongside an empty description. Index and
            // description are reset in pairs so the two never disagree after a reset.
            this.CustomListIndex1 = -1;
            this.CustomListDesc2 = string.Empty;
            this.CustomListIndex2 = -1;
            this.CustomListDesc3 = string.Empty;
            this.CustomListIndex3 = -1;
        }
        /// <summary>
        /// Search Entities for the searching purposes
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<RFAutoBuildItemDataModel> SearchEntities()
        {
            // Returns null, so callers must check for null before enumerating.
            return null;
        }

        /// <summary>
        /// Search Entity IDs
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        #region Custom Items

        /// <summary>
        /// These indexes are not read by BuildFilters or HasFilters; only the CustomListDesc values
        /// narrow the report.
        /// </summary>
        public int CustomListIndex1 { get; set; }
        public int CustomListIndex2 { get; set; }
        public int CustomListIndex3 { get; set; }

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

        #endregion
    }
}
