/*
 * Holds the filter choices for the referral source summary report: two primary filters (referral
 * sources and sale status) and a group of advanced ranges and lists. ResetFilters clears them all
 * and also runs from the constructor, so a new object starts unfiltered. HasFilters reports
 * whether any value departs from that reset state. BuildFilters turns only the currency selection
 * into a predicate over data model rows, while the data view model reads the other values and
 * passes them to the data query. Each ID range bound keeps a matching IDComparer that is rebuilt
 * whenever the bound is assigned.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class ReferralSourceSummaryFilterProperties : ReportFilterProperties<RFReferralSourceSummaryDataModel>
    {
        private ReferralSourceSummaryFilterGroup _referralSourceSummaryFilterGroup;

        #region Constructors

        /// <summary>
        /// The reset in the constructor also reads the group property, which creates the group.
        /// Since there is no setter, the group's backing field is never null after construction.
        /// </summary>
        public ReferralSourceSummaryFilterProperties()
        {
            this.ResetFilters();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Reset filter properties
        /// </summary>
        public override void ResetFilters()
        {
            // Null means no referral source restriction and Both means no status restriction.
            // These match the defaults GetDataModels uses when no properties exist.
            this.ReferralSourceFilters = null;
            this.SaleStatusFilter = SaleReportStatus.Both;
            this.ReferralSourceSummaryFilterGroup.Reset();
        }

        /// <summary>
        /// Boolean indicating whether additional filters are currently in use
        /// </summary>
        public override bool HasFilters
        {
            // This is true when any value differs from the reset state, and an empty string counts
            // as unset for the ID and card reference bounds. The check covers CurrencyFilters;
            // ShipViaFilter is not part of it.
            get { return !(this.ReferralSourceFilters == null 
                             && this.SaleStatusFilter == SaleReportStatus.Both
                             && this.ReferralSourceSummaryFilterGroup.CategoriesFilter == null
                             && this.ReferralSourceSummaryFilterGroup.EmployeeFilter == null
                             && String.IsNullOrEmpty(this.ReferralSourceSummaryFilterGroup.IDFromFilter)
                             && String.IsNullOrEmpty(this.ReferralSourceSummaryFilterGroup.IDToFilter)
                             && !this.ReferralSourceSummaryFilterGroup.AmountFromFilter.HasValue
                             && !this.ReferralSourceSummaryFilterGroup.AmountToFilter.HasValue
                             && !this.ReferralSourceSummaryFilterGroup.PromisedFromFilter.HasValue
                             && !this.ReferralSourceSummaryFilterGroup.PromisedToFilter.HasValue
                             && String.IsNullOrEmpty(this.ReferralSourceSummaryFilterGroup.ReferenceForCardFromFilter)
                             && String.IsNullOrEmpty(this.ReferralSourceSummaryFilterGroup.ReferenceForCardToFilter)
                             && this.ReferralSourceSummaryFilterGroup.CurrencyFilters == null); }
        }

        protected override System.Linq.Expressions.Expression<Func<RFReferralSourceSummaryDataModel, bool>> BuildFilters()
        {
            // The predicate starts as always-true, so with no currency selection every row passes.
            Expression<Func<RFReferralSourceSummaryDataModel, bool>> expression = PredicateBuilder.True<RFReferralSourceSummaryDataModel>();

            // Null means all currencies, while a non-null but empty list matches no row. The
            // lambda captures this, so the list is read when the expression runs, not when it is
            // built. Example: with currencies {1, 3}, a row whose ForeignCurrencyId is 3 is kept
            // and one with 2 is dropped.
            if (this.ReferralSourceSummaryFilterGroup.CurrencyFilters != null)
            {
                expression = expression.And(t => this.ReferralSourceSummaryFilterGroup.CurrencyFilters.Contains(t.ForeignCurrencyId));
            }

            return expression;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Filter to apply for referralsource
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> ReferralSourceFilters { get; set; }

        /// <summary>
        /// Filter to apply for sale status
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Primary)]
        public SaleReportStatus SaleStatusFilter { get; set; }

        /// <summary>
        /// Gets the group of advanced filters
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Advanced)]
        public ReferralSourceSummaryFilterGroup ReferralSourceSummaryFilterGroup
        {
            get
            {
                // The group is created on first read and never replaced, and Reset clears its
                // values in place.
                if (this._referralSourceSummaryFilterGroup == null)
                {
                    this._referralSourceSummaryFilterGroup = new ReferralSourceSummaryFilterGroup();
                }

                return this._referralSourceSummaryFilterGroup;
            }
        }



        #endregion
    }

    [Serializable]
    public class ReferralSourceSummaryFilterGroup : ReportEnityFilterGroup<RFReferralSourceSummaryDataModel>
    {
        #region Filters

        /// <summary>
        /// Each comparer is kept in step with its ID bound string by that property's setter. Every
        /// assignment, including null from Reset, replaces the comparer with a new one built from
        /// the value.
        /// </summary>
        public IDComparer IDComparerFrom;
        private string _IDFromFilter;
        public IDComparer IDComparerTo;
        private string _IDToFilter;

        public ReferralSourceSummaryFilterGroup()
        {
            //Intentionally left blank
        }

        #endregion

        #region Methods

        /// <summary>
        /// Searches for entities using the filter group
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<RFReferralSourceSummaryDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }
        /// <summary>
        /// Resets the filter values
        /// </summary>
        public override void Reset()
        {
            // Assigning through the ID properties rather than their fields also rebuilds both
            // comparers from null.
            this.IDFromFilter = null;
            this.IDToFilter = null;
            this.AmountFromFilter = null;
            this.AmountToFilter = null;
            this.EmployeeFilter = null;
            this.CategoriesFilter = null;
            this.ShipViaFilter = null;
            this.PromisedFromFilter = null;
            this.PromisedToFilter = null;
            this.ReferenceForCardFromFilter = null;
            this.ReferenceForCardToFilter = null;
            this.CurrencyFilters = null;
        }

        /// <summary>
        /// This is true when any range bound or list is set, with empty ID and card reference
        /// strings counting as unset. CurrencyFilters is not examined here.
        /// </summary>
        public bool HasFilters()
        {
            if (!String.IsNullOrEmpty(this.IDFromFilter) || !String.IsNullOrEmpty(this.IDToFilter)
                  || this.AmountFromFilter.HasValue || this.AmountToFilter.HasValue || this.EmployeeFilter != null 
                  || this.CategoriesFilter != null || this.ShipViaFilter != null || this.PromisedFromFilter.HasValue 
                  || this.PromisedToFilter.HasValue || !String.IsNullOrEmpty(this.ReferenceForCardFromFilter) 
                  || !String.IsNullOrEmpty(this.ReferenceForCardToFilter))
                
                return true;

            return false;
        }
        #endregion

        #region Properties

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public string IDFromFilter
        {
            get
            {
                return _IDFromFilter;
            }
            set
            {
                _IDFromFilter = value;
                // A new comparer is built on every set, so IDComparerFrom always corresponds to
                // the current string; IDToFilter does the same for IDComparerTo.
                IDComparerFrom = new IDComparer(_IDFromFilter);
            }
        }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public string IDToFilter
        {
            get
            {
                return _IDToFilter;
            }
            set
            {
                _IDToFilter = value;
                IDComparerTo = new IDComparer(_IDToFilter);
            }
        }


        [ReportFilterProperty(ReportFilterType.Advanced)]
        public decimal? AmountFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public decimal? AmountToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public IEnumerable<int> EmployeeFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public IEnumerable<int> CategoriesFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public IEnumerable<int> ShipViaFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public DateTime? PromisedFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public DateTime? PromisedToFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public string ReferenceForCardFromFilter { get; set; }

        [ReportFilterProperty(ReportFilterType.Advanced)]
        public string ReferenceForCardToFilter { get; set; }

        /// <summary>
        /// These are the currency ids used by BuildFilters, and null means no currency restriction.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Advanced)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        #endregion
    }
}
