/*
 * Holds the advanced filter criteria for a card-transactions report: lower and upper ID bounds as
 * text, amount and session-date ranges, memo/payee text, an identifier, and lists of card, job,
 * user and currency ids. Each ID bound is paired with an IDComparer that its setter rebuilds from
 * the new text, so the string and its comparer never drift apart. Reset returns every criterion to
 * null, and because it assigns the ID bounds through their setters, both comparers are rebuilt
 * from null as well.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    [Serializable]
    public class CategoryTransactionsFilterGroup : ReportEnityFilterGroup<RFCardDataModel>
    {
        #region Constructors

        public CategoryTransactionsFilterGroup()
        {
        }

        /// <summary>
        /// Assigning null through IDFromFilter and IDToFilter runs their setters, so IDComparerFrom
        /// and IDComparerTo are replaced with comparers built from null rather than keeping
        /// comparers for the old bounds.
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
            CardsFilter = null;
            JobsFilter = null;
            UserIDFilter = null;
            CurrenciesFilter = null;
        }

        #endregion

        #region Overridden Operations

        public override IEnumerable<RFCardDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        #endregion

        #region Filter Properties

        /// <summary>
        /// Backing text for the lower ID bound; IDComparerFrom is public but is assigned here only
        /// by the setter below, so after any assignment it reflects the current text.
        /// </summary>
        private string _IDFromFilter; 
        public IDComparer IDComparerFrom;
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string IDFromFilter
        {
            get { return _IDFromFilter; }
            set {
                _IDFromFilter = value;
                IDComparerFrom = new IDComparer(_IDFromFilter);
            }
        }

        private string _IDToFilter;
        public IDComparer IDComparerTo;

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string IDToFilter
        {
            get { return _IDToFilter; }
            set {
                _IDToFilter = value;
                // Built from the getter, which returns the field assigned on the line above, so
                // the result matches building it from value directly as the lower-bound setter
                // does.
                IDComparerTo = new IDComparer(IDToFilter);
            }
        }
        
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public decimal? AmountFromFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public DateTime? SessionFromFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public DateTime? SessionToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string Memo_PayeeFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public string Identifier { get; set; }
        
        /// <summary>
        /// Id lists for cards, jobs, users and currencies; Reset leaves each one null, which marks
        /// that criterion as cleared.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> CardsFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> JobsFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> UserIDFilter { get; set; }
        
        [ReportFilterProperty(ReportFilterType.AdvancedFilter)]
        public IEnumerable<int> CurrenciesFilter { get; set; }
        #endregion
    }
}
