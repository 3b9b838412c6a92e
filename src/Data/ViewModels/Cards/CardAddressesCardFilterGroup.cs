/*
 * Holds the advanced filters for card addresses: three custom list selections, each a description
 * with an index, plus a list of currency IDs. CardAddressesFilterProperties.BuildFilters reads the
 * descriptions and the currency list to add row conditions, and the filter window writes them
 * through its result mapping.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    using System;
    using System.Collections.Generic;

    using Entities = VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;

    using Base;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    [Serializable]
    public class CardAddressesCardFilterGroup : ReportEnityFilterGroup<Entities.RFCardDataModel>
    {
        public CardAddressesCardFilterGroup()
        {
        }

        /// <summary>
        /// After Reset, BuildFilters adds no condition from this group, because it skips empty
        /// descriptions and a null currency list; the indexes go to -1.
        /// </summary>
        public override void Reset()
        {
            this.CustomListDesc1 = String.Empty;
            this.CustomListIndex1 = -1;

            this.CustomListDesc2 = String.Empty;
            this.CustomListIndex2 = -1;

            this.CustomListDesc3 = String.Empty;
            this.CustomListIndex3 = -1;

            this.CurrencyFilters = null;
        }

        public override IEnumerable<Entities.RFCardDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// The indexes carry no ReportFilterProperty attribute; only the descriptions and
        /// currencies are marked as advanced filters.
        /// </summary>
        public int CustomListIndex1 { get; set; }

        public int CustomListIndex2 { get; set; }

        public int CustomListIndex3 { get; set; }

        [ReportFilterProperty(ReportFilterType.AdvancedFilters)]
        public String CustomListDesc1 { get; set; }

        [ReportFilterProperty(ReportFilterType.AdvancedFilters)]
        public String CustomListDesc2 { get; set; }

        [ReportFilterProperty(ReportFilterType.AdvancedFilters)]
        public String CustomListDesc3 { get; set; }

        [ReportFilterProperty(ReportFilterType.AdvancedFilters)]
        public IEnumerable<int> CurrencyFilters { get; set; }
    }
}
