/*
 * Fetches the card lookup rows for one card type from RFDataViewModelFactory and times the fetch
 * with a performance logger tagged with the Cards filter type.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Utils;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public static class CardFilterData
    {
        public static IEnumerable<RFCardFilterDataModel> GetCardFilterList(CardType cardType, bool searchCustomersById)
        {
            var logger = new ReportFilterPerformanceLogger(ReportFilterTypes.Cards);
            logger.Start();
            // searchCustomersById is passed through unchanged; the selection windows read it from
            // the current user's preferences.
            var lookups = RFDataViewModelFactory.GetCardLookups(cardType, searchCustomersById);
            logger.Stop();
            return lookups;
        }
    }
}
