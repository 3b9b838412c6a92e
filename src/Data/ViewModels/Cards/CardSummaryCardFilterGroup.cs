using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    [Serializable]
    public class CardSummaryCardFilterGroup : ReportEnityFilterGroup<RFCardDataModel>
    {
        /// <summary>
        /// Clears the three custom list descriptions to empty strings and drops any currency
        /// selection, so a reset group applies no card group criteria.
        /// </summary>
        public override void Reset()
        {
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
            CurrencyFilters = null;
        }


        /// <summary>
        /// The custom list description 1.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.CardGroup)]
        public string CustomListDesc1 { get; set; }

        /// <summary>
        /// The custom list description 2.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.CardGroup)]
        public string CustomListDesc2 { get; set; }

        /// <summary>
        /// The custom list desc3.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.CardGroup)]
        public string CustomListDesc3 { get; set; }

        /// <summary>
        /// Null or empty means no currency restriction; the transactions filter only narrows rows
        /// when at least one currency ID is present.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.CardGroup)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        /// <summary>
        /// Returns null rather than an empty list, so callers must handle null from both search
        /// methods of this group.
        /// </summary>
        public override IEnumerable<RFCardDataModel> SearchEntities()
        {
            return null;   //Currently not supported in card summary
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null; //Currently not supported in card summary
        }

    }
}
