/*
 * Holds the filter values for the unprocessed electronic payments report, on top of the
 * ReportEnityFilterGroup base. The values are ID range strings, amount and session date ranges,
 * sets of card, job, category, user and currency ids, and memo/payee text. Each value is marked as
 * an inner filter through ReportFilterProperty. Setting either ID range string also rebuilds a
 * matching IDComparer. Reset puts every value back to null.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    [Serializable]
    public class UnprocessElectronicPaymentFilterGroup : ReportEnityFilterGroup<RFUnprocessedElectronicPaymentsDataModel>
    {
        public UnprocessElectronicPaymentFilterGroup()
        {
            
        }
        
        /// <summary>
        /// Clears the values through their properties, so IDComparerFrom and IDComparerTo are
        /// rebuilt from null and do not keep the old bounds.
        /// </summary>
        public override void Reset()
        {
            IDFromFilter = null;
            IDToFilter = null;
            CardsFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            JobsFilter = null;
            CategoriesFilter = null;
            Memo_PayeeFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            UserIDFilter = null;
            CurrencyFilter = null;
        }

        /// <summary>
        /// This group supplies no entity list of its own: the result is null, not an empty
        /// sequence.
        /// </summary>
        public override IEnumerable<RFUnprocessedElectronicPaymentsDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Each assignment, null included, builds a new IDComparer from the new string, which keeps
        /// IDComparerFrom in step with the text.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public string IDFromFilter
        {
            get { return _IDFromFilter; }
            set
            {
                _IDFromFilter = value;
                IDComparerFrom = new IDComparer(_IDFromFilter);
            }
        }
        /// <summary>
        /// Public field written by the IDFromFilter setter. Assigning it directly changes the
        /// comparer without changing the string.
        /// </summary>
        public IDComparer IDComparerFrom;
        private string _IDFromFilter;
        
        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public string IDToFilter
        {
            get { return _IDToFilter; }
            set
            {
                _IDToFilter = value;
                // Same pairing as the "from" side: the comparer is rebuilt on every set.
                IDComparerTo = new IDComparer(_IDToFilter);
            }
        }
        public IDComparer IDComparerTo;
        private string _IDToFilter;
        
        /// <summary>
        /// First in pair
        /// </summary>
        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public decimal? AmountFromFilter { get; set; }

        /// <summary>
        /// Second in pair
        /// </summary>
        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public IEnumerable<int> CardsFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public IEnumerable<int> JobsFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public IEnumerable<int> CategoriesFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public string Memo_PayeeFilter { get; set; }
        
        /// <summary>
        /// First in pair
        /// </summary>
        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public DateTime? SessionFromFilter { get; set; }

        /// <summary>
        /// Second in pair
        /// </summary>
        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public IEnumerable<int> UserIDFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.InnerFilter)]
        public IEnumerable<int> CurrencyFilter { get; set; }
    }
}
