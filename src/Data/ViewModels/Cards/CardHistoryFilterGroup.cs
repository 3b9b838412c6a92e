/*
 * Holds the three custom-list descriptions chosen in the card history additional-filters window.
 * It serves only as a holder of filter values, since neither search method returns entities.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    [System.Serializable]
    public class CardHistoryFilterGroup : ReportEnityFilterGroup<RFCardHistoryDataModel>
    {
        [ReportFilterProperty(ReportFilterType.Prototype)]
        public string CustomListDesc1 { get; set; }

        [ReportFilterProperty(ReportFilterType.Prototype)]
        public string CustomListDesc2 { get; set; }

        [ReportFilterProperty(ReportFilterType.Prototype)]
        public string CustomListDesc3 { get; set; }

        /// <summary>
        /// Resets to empty strings, which BuildFilters and HasFilters treat the same as unset
        /// because they test with IsNullOrEmpty.
        /// </summary>
        public override void Reset()
        {
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        /// <summary>
        /// Returns null rather than results; the same holds for SearchEntityIds below.
        /// </summary>
        public override IEnumerable<RFCardHistoryDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }
    }
}
