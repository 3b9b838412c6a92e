    /*
     * Holds the three custom-list description filters for the items sales history report, along
     * with a matching index for each. ItemsSalesHistoryFilterProperties owns one instance of this
     * group. The data view models copy only the three descriptions into an RfItemFilterGroup for
     * the query, and the additional-filters window commits its choices into the same properties.
     */
    using System.Collections.Generic;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory.Items;
    using System;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base; 

    

    namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
    {
        [Serializable]
        public class ItemFilterGroup : ReportEnityFilterGroup<RFItemsSalesHistoryDataModel>
        {

            [ReportFilterProperty(ReportFilterType.SingleValue)]
            public string CustomListDesc1 { get; set; }

            [ReportFilterProperty(ReportFilterType.SingleValue)]
            public string CustomListDesc2 { get; set; }

            [ReportFilterProperty(ReportFilterType.SingleValue)]
            public string CustomListDesc3 { get; set; }

            /// <summary>
            /// The index properties carry no ReportFilterProperty attribute, unlike the
            /// descriptions above.
            /// </summary>
            public int CustomListIndex1 { get; set; }

            public int CustomListIndex2 { get; set; }

            public int CustomListIndex3 { get; set; }

            /// <summary>
            /// Clears each description to an empty string and sets each index to -1. HasFilters
            /// uses IsNullOrEmpty, so it treats an empty description the same as null.
            /// </summary>
            public override void Reset()
            {
                this.CustomListDesc1 = string.Empty;
                CustomListIndex1 = -1;
                this.CustomListDesc2 = string.Empty;
                CustomListIndex2 = -1;
                this.CustomListDesc3 = string.Empty;
                CustomListIndex3 = -1;
            }

            public override IEnumerable<int> SearchEntityIds()
            {
                return null;
            }

            public override IEnumerable<RFItemsSalesHistoryDataModel> SearchEntities()
            {
                return null;
            }
        }
    }
