using System;
using System.Collections.Generic;

using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Customer;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.DataModels.Filtering;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// The filter group for a collection of Inventory entities.
    /// </summary>
    [Serializable]
    public class AnalyseInventorySummaryFilterGroup : ReportEnityFilterGroup<RFAnalyseInventorySummaryDataModel>
    {
        /// <summary>
        /// The parameterless constructor keeps its own group, and the other constructor replaces it
        /// with the shared one.
        /// </summary>
        private readonly RfItemFilterGroup _itemFilterGroup = new RfItemFilterGroup();

        public AnalyseInventorySummaryFilterGroup()
        {
        }

        /// <summary>
        /// Keeps the given instance, so the three CustomListDesc properties read and write the
        /// caller's group.
        /// </summary>
        public AnalyseInventorySummaryFilterGroup(RfItemFilterGroup filters)
        {
            _itemFilterGroup = filters;
        }

        /// <summary>
        /// Clears to empty strings, which HasFilters treats the same as null.
        /// </summary>
        public override void Reset()
        {
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        #region FilterGroup Method Overrides

        public override IEnumerable<RFAnalyseInventorySummaryDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        #endregion
        
        #region Data filters

        /// <summary>
        /// Gets or sets identifier (code) of the custom list item to filter on.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Request)]
        public string CustomListDesc1
        {
            get { return _itemFilterGroup.CustomListDesc1; }
            set { _itemFilterGroup.CustomListDesc1 = value; }
        }

        /// <summary>
        /// Gets or sets identifier (code) of the custom list item to filter on.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Request)]
        public string CustomListDesc2
        {
            get { return _itemFilterGroup.CustomListDesc2; }
            set { _itemFilterGroup.CustomListDesc2 = value; }
        }

        /// <summary>
        /// Gets or sets identifier (code) of the custom list item to filter on.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Request)]
        public string CustomListDesc3
        {
            get { return _itemFilterGroup.CustomListDesc3; }
            set { _itemFilterGroup.CustomListDesc3 = value; }
        }

        #endregion

    }
}
