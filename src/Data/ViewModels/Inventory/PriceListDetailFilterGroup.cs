/*
 * Holds the three custom list descriptions and a foreign currency id list for the price list
 * detail report's item filter group. Reset sets the three descriptions to empty strings, and the
 * search methods return null.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [System.Serializable]
    public class PriceListDetailFilterGroup : ReportEnityFilterGroup<RFPriceListDetailDataModel>
    {
        public override void Reset()
        {
            // Empty strings and null are treated the same by the IsNullOrEmpty checks used in the
            // price list filter properties.
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }
        public override IEnumerable<RFPriceListDetailDataModel> SearchEntities()
        {
            // Returns null rather than an empty sequence.
            return null;
        }
        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }
        #region Implimentation of IFilterGroup

        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public string CustomListDesc1 { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public string CustomListDesc2 { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public string CustomListDesc3 { get; set; }

        [ReportFilterProperty(ReportFilterType.FilterGroup)]
        public IEnumerable<int> ForeignCurrencyIds { get; set; }
        #endregion


    }
}
