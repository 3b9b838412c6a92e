/*
 * Holds the group-level filter values of the journal report: ID range, amount range, session date
 * range, memo/payee text, and lists of category, user and currency IDs. Each time an ID filter
 * text is set, its `IDComparer` is rebuilt, so the comparer matches the text. `Reset` sets every
 * value back to null, and a null value means that filter is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TransactionJournals;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TransactionJournals
{
    [Serializable]
    public class TransactionJournalFilterGroup : ReportEnityFilterGroup<RFTransactionJournalDataModel>
    {
        private string _idFromFilter;
        /// <summary>
        /// These fields are replaced on every set of the matching text property. Assigning them
        /// directly puts the text and the comparer out of step.
        /// </summary>
        public IDComparer IdComparerFrom;
        private string _idToFilter;
        public IDComparer IdComparerTo;

        /// <summary>
        /// Assigning null through the setters creates both comparers. `BuildFilters` reads their
        /// `IsBlank` without checking for null.
        /// </summary>
        public TransactionJournalFilterGroup()
        {
            IdFromFilter = null;
            IdToFilter = null;
        }

        public override void Reset()
        {
            IdFromFilter = null;
            IdToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            MemoPayeeFilter = null;
            CategoryFilter = null;
            UserIdFilter = null;
            CurrencyFilter = null;
        }

        /// <summary>
        /// Returns the factory's filtered set without using this group's values. `SearchEntityIds`
        /// maps it to `Id` and returns null when the search returns null.
        /// </summary>
        public override IEnumerable<RFTransactionJournalDataModel> SearchEntities()
        {
            return RFDataViewModelFactory.GetTransactionJournalFilteredViewModels();
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            var searchResult = SearchEntities();
            return searchResult?.Select(c => c.Id);
        }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string IdFromFilter
        {
            get { return _idFromFilter; }
            set
            {
                _idFromFilter = value;
                IdComparerFrom = new IDComparer(_idFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string IdToFilter
        {
            get { return _idToFilter; }
            set
            {
                _idToFilter = value;
                // Reads back through the getter, which returns the value just stored.
                IdComparerTo = new IDComparer(IdToFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Group)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]     
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public DateTime? SessionFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public string MemoPayeeFilter { get; set; }

        /// <summary>
        /// A null list adds no clause in `BuildFilters`. A non-null empty list matches no rows
        /// there. The same holds for `CurrencyFilter`.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<int> CategoryFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<int> UserIdFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Group)]
        public IEnumerable<int> CurrencyFilter { get; set; }
    }
}
