namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    #region Using Directives
    using System;
    using System.Collections.Generic;

    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.Utilities;
    #endregion

    /// <summary>
    /// The categories activity detail filter group.
    /// </summary>
    [Serializable]
    public class CategoriesActivityDetailFilterGroup : ReportEnityFilterGroup<RFCategoriesActivityDetailDataModel>
    {
        #region Fields

        /// <summary>
        /// The id comparer from.
        /// </summary>
        public IDComparer IDComparerFrom;

        /// <summary>
        /// The _id from filter.
        /// </summary>
        private string _IDFromFilter;

        /// <summary>
        /// The id comparer to.
        /// </summary>
        public IDComparer IDComparerTo;

        /// <summary>
        /// The _id to filter.
        /// </summary>
        private string _IDToFilter;

        #endregion

        #region Public Methods

        /// <summary>
        /// The search entities.
        /// </summary>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        public override IEnumerable<RFCategoriesActivityDetailDataModel> SearchEntities()
        {
            // This group only carries range and list values for the owning filter properties, and
            // it supplies no entity list of its own.
            return null;
        }

        /// <summary>
        /// The search entity ids.
        /// </summary>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        public override IEnumerable<int> SearchEntityIds()
        {
            // No IDs are produced here. Callers receive null, not an empty sequence.
            return null;
        }

        /// <summary>
        /// The reset.
        /// </summary>
        public override void Reset()
        {
            // The ID filters are cleared through their setters, so the comparers are rebuilt from
            // null rather than kept from the previous text.
            this.IDFromFilter = null;
            this.IDToFilter = null;
            // The remaining fields go back to null, which is the value HasFilters and BuildFilters
            // treat as unset.
            this.AmountFromFilter = null;
            this.AmountToFilter = null;
            this.JobsFilter = null;
            this.CardsFilter = null;
            this.Memo_PayeeFilter = null;
            this.SessionFromFilter = null;
            this.SessionToFilter = null;
            this.UserIdFilter = null;
            this.CurrencyFilter = null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the id from filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public string IDFromFilter
        {
            get
            {
                return this._IDFromFilter;
            }

            set
            {
                this._IDFromFilter = value;
                // The comparer is replaced on every assignment, including null. BuildFilters reads
                // IDComparerFrom directly, so it must always be in step with the text.
                this.IDComparerFrom = new IDComparer(this._IDFromFilter);
            }
        }

        /// <summary>
        /// Gets or sets the id to filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public string IDToFilter
        {
            get
            {
                return this._IDToFilter;
            }

            set
            {
                this._IDToFilter = value;
                // The same pairing applies here: IDComparerTo is rebuilt on every assignment so
                // the upper ID bound matches the current text.
                this.IDComparerTo = new IDComparer(this._IDToFilter);
            }
        }

        /// <summary>
        /// Gets or sets the amount from filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public decimal? AmountFromFilter { get; set; }

        /// <summary>
        /// Gets or sets the amount to filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public decimal? AmountToFilter { get; set; }

        /// <summary>
        /// Gets or sets the cards filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public IEnumerable<int> CardsFilter { get; set; }

        /// <summary>
        /// Gets or sets the jobs filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public IEnumerable<int> JobsFilter { get; set; }

        /// <summary>
        /// Gets or sets the memo_ payee filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public string Memo_PayeeFilter { get; set; }

        /// <summary>
        /// Gets or sets the session from filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public DateTime? SessionFromFilter { get; set; }

        /// <summary>
        /// Gets or sets the session to filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public DateTime? SessionToFilter { get; set; }

        /// <summary>
        /// Gets or sets the user id filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public IEnumerable<int> UserIdFilter { get; set; }

        /// <summary>
        /// Gets or sets the currency filter.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Range)]
        public IEnumerable<int> CurrencyFilter { get; set; }

        #endregion
    }
}
