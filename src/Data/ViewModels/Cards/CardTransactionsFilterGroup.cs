/*
 * Serializable filter group that holds the card transaction criteria: ID range, amount range,
 * session dates, memo/payee, user IDs, identifier and currencies. Each criterion is marked as an
 * And filter. Setting either ID bound also replaces its IDComparer field, so each comparer matches
 * the latest string. Reset nulls its listed criteria through the property setters, which rebuilds
 * the comparers too. Both search overrides return null.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Resources.Comon;
using RFResources = VALNEVIK.Huxley.RF.Resources.Data.ResourceAccess;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    [Serializable]
    public class CardTransactionsFilterGroup : ReportEnityFilterGroup<RFCardDataModel>
    {
        private string _idFromFilter;
        /// <summary>
        /// Public field, rebuilt by the IDFromFilter setter. It should be read after that property
        /// has been set.
        /// </summary>
        public IDComparer IDComparerFrom;

        private string _idToFilter;
        public IDComparer IDComparerTo;
        public CardTransactionsFilterGroup(): base()
        {
        }

        /// <summary>
        /// Assigning through the properties, not the backing fields, also rebuilds both IDComparer
        /// fields, now from null.
        /// </summary>
        public override void Reset()
        {
            IDFromFilter = null;
            IDToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            Memo_PayeeFilter = null;
            Identifier = null;
            CurrencyFilters = null;
        }
        /// <summary>
        /// Returns null, not an empty sequence, so callers must handle null.
        /// </summary>
        public override IEnumerable<RFCardDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        [ReportFilterProperty(ReportFilterType.And)]
        public string IDFromFilter
        {
            get { return _idFromFilter; }
            set
            {
                _idFromFilter = value;
                // A new comparer is built on every assignment, including null or a repeated value.
                IDComparerFrom = new IDComparer(_idFromFilter);
            }
        }
        [ReportFilterProperty(ReportFilterType.And)]
        public string IDToFilter
        {
            get { return _idToFilter; }
            set
            {
                _idToFilter = value;
                // Reads back through the getter, which returns the value just stored, so this
                // matches the From setter.
                IDComparerTo = new IDComparer(IDToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.And)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.And)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.And)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.And)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.And)]
        public string Memo_PayeeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.And)]
        public IEnumerable<int> UserIDFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.And)]
        public string Identifier { get; set; }

        [ReportFilterProperty(ReportFilterType.And)]
        public IEnumerable<int> CurrencyFilters { get; set; }
    }
}
