/*
 * Holds the user's GST report filter choices and turns the result-level ones into a LINQ predicate
 * over rows of a GST summary data model type. A new instance covers the first day of the current
 * month up to now, with every optional filter cleared. BuildFilters ANDs one clause for each
 * active filter onto an always-true predicate. Card-related choices are not part of that
 * predicate: the GstFilter snapshot and RequeryCardFilters hand them to GstHelper. Changing either
 * tax-inclusion flag raises TaxInclusionChanged, and the ISerializable pair stores and restores
 * every setting under fixed string keys.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Linq;
    using VALNEVIK.Huxley.API.Entities;
    using Core.Services;
    using Data.ViewModels.Base;
    using FilterViews.Common;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API;
    using VALNEVIK.Huxley.RF.API.Data;
    using VALNEVIK.Huxley.RF.API.Entities;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.UI.Model.Objects;
    using VALNEVIK.Huxley.Utilities;
    using Properties;
    using Resources;
    using System.Runtime.Serialization;


    [Serializable]
    public class GstBaseFilterProperties<DM> 
        : ReportFilterProperties<DM>, 
          IGstBaseFilterProperties, ISerializable where DM : RFGstSummaryDataModel
    {
        private DateTime _datedFrom;
        /// <summary>
        /// Both tax-inclusion flags start true, so ResetFilters, which sets them to true through
        /// the setters, raises no TaxInclusionChanged on a fresh instance.
        /// </summary>
        private bool _SaleValuesIncludeTax = true;
        private bool _PurchaseValuesIncludeTax = true;

        public GstBaseFilterProperties()
        {
            // The dates are set here rather than in ResetFilters, so resetting filters leaves the
            // date range alone. With a client date of the 17th, the range runs from the 1st of
            // that month to the 17th.
            DatedTo = DateUtility.NowForClient();
            DatedFrom = DateUtility.GetFirstDayOfThisMonth( DateUtility.NowForClient() );
            ResetFilters();
        }

        /// <summary>
        /// Restores the state written by GetObjectData, so every key read here must match one
        /// written there. Reading a key that is absent throws SerializationException.
        /// </summary>
        public GstBaseFilterProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            this.DatedFrom = (DateTime)oInfo.GetValue("FROMDATE", typeof(DateTime));
            this.DatedTo = (DateTime)oInfo.GetValue("TODATE", typeof(DateTime));
            this.P13 = (Period13Options)oInfo.GetValue("P13", typeof(Period13Options));
            this.TaxCodeFilters = (IEnumerable<int>)oInfo.GetValue("TaxCodeFilters", typeof(IEnumerable<int>));
            this.CardFilters = (IEnumerable<int>)oInfo.GetValue("CardFilters", typeof(IEnumerable<int>));
            this.SelectedCardType = (CardType?)oInfo.GetValue("SelectedCardType", typeof(CardType?));
            this.Identifiers = (string)oInfo.GetValue("Identifiers", typeof(string));
            this.PostcodeFrom = (string)oInfo.GetValue("PostcodeFrom", typeof(string));
            this.PostcodeTo = (string)oInfo.GetValue("PostcodeTo", typeof(string));
            this.LastContactBefore = (DateTime?)oInfo.GetValue("LastContactBefore", typeof(DateTime?));
            this.RecontactBy = (DateTime?)oInfo.GetValue("RecontactBy", typeof(DateTime?));
            this.CollectedPaid = (GstCollectedPaidTypes)oInfo.GetValue("CollectedPaid", typeof(GstCollectedPaidTypes));
            this.IncludeZeroBalances = (bool)oInfo.GetValue("IncludeZeroBalances", typeof(bool));
            // The tax flags are written to their fields directly, so restoring them raises no
            // TaxInclusionChanged event.
            _SaleValuesIncludeTax = (bool)oInfo.GetValue("SaleValuesIncludeTax", typeof(bool));
            _PurchaseValuesIncludeTax = (bool)oInfo.GetValue("PurchaseValuesIncludeTax", typeof(bool));
            this.CurrencyFilter = (IEnumerable<int>)oInfo.GetValue("CurrencyFilter", typeof(IEnumerable<int>));
        }

        /// <summary>
        /// Returns every result filter to its neutral value: null collections and card fields, the
        /// current period, Everything for collected/paid, zero balances hidden and both tax flags
        /// on. After this, HasFilters is false. The tax setters raise an event here only if a flag
        /// was false.
        /// </summary>
        public override void ResetFilters()
        {
            TaxCodeFilters = null;
            P13 = Period13Options.CurrentPeriod;
            SelectedCardType = null;
            Identifiers = null;
            PostcodeFrom = null;
            PostcodeTo = null;
            LastContactBefore = null;
            RecontactBy = null;
            CardFilters = null;
            CollectedPaid = GstCollectedPaidTypes.Everything;
            IncludeZeroBalances = false;
            SaleValuesIncludeTax = true;
            PurchaseValuesIncludeTax = true;
            CurrencyFilter = null;
        }

        public override bool HasFilters
        {
            get
            {
                // A non-null collection counts as a filter even when it is empty, and in
                // BuildFilters an empty list then matches no rows. The date range is not part of
                // this test.
                return TaxCodeFilters != null       ||
                       P13 != Period13Options.CurrentPeriod  ||
                       CardFilters != null          ||
                       CollectedPaid != GstCollectedPaidTypes.Everything ||
                       IncludeZeroBalances          ||
                       !SaleValuesIncludeTax        ||
                       !PurchaseValuesIncludeTax    ||
                       HasCardFilters              ||
                       CurrencyFilter != null;
            }
        }

        public bool HasCardFilters
        {
            get { return SelectedCardType != null || HasCardFilters2ndLevel; }
        }

        //We need them separate just incase a report wants to enable one of the levels but not the other.
        public bool HasCardFilters2ndLevel
        {
            get 
            {
                // True when any of the text fields is not blank or either contact date is set.
                // SelectedCardType on its own is counted only by HasCardFilters.
                return !Identifiers.IsBlank()           ||
                    !PostcodeFrom.IsBlank()             ||
                    !PostcodeTo.IsBlank()               ||
                    LastContactBefore.HasValue          ||
                    RecontactBy.HasValue;
            }
        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs one clause per active filter, so every row
        /// passes when no filters are set. The lambdas read the properties through this, so they
        /// use the values current when the expression is run or translated, not the values at build
        /// time.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            var filters = PredicateBuilder.True<DM>();

                          
            if (TaxCodeFilters != null)
            {
                filters = filters.And( a => TaxCodeFilters.Contains(a.TaxId));
            }

            if (CardFilters != null )
            {
                // Rows without a card are compared as card 0, so they pass only when 0 is in the
                // list.
                filters = filters.And(a => CardFilters.Contains(a.CardId.GetValueOrDefault(0)));
            }

            // Everything, or any other value, adds no clause. DisplayCollected keeps rows where
            // TaxCollected is present and DisplayPaid keeps rows where TaxPaid is present,
            // whatever the amount.
            switch (CollectedPaid)
            {
                case GstCollectedPaidTypes.DisplayCollected:
                    filters = filters.And(x => x.TaxCollected.HasValue);
                    break;

                case GstCollectedPaidTypes.DisplayPaid:
                    filters = filters.And(x => x.TaxPaid.HasValue);
                    break;
            }

            if (!IncludeZeroBalances)
            {
                // A row is kept if any of the four amounts is non-zero, with missing amounts read
                // as 0. For example, sale null, purchase 0, collected 0 and paid 5 keeps the row,
                // while all null or 0 drops it.
                filters = filters.And(x => x.SaleValue.GetValueOrDefault(0) != 0
                    || x.PurchaseValue.GetValueOrDefault(0) != 0
                    || x.TaxCollected.GetValueOrDefault(0) != 0
                    || x.TaxPaid.GetValueOrDefault(0) != 0);
            }

            if (CurrencyFilter != null)
            {
                // A missing foreign currency id is compared as 0.
                filters = filters.And(x => CurrencyFilter.Contains(x.ForeignCurrencyId.GetValueOrDefault()));
            }

            return filters;
        }

        public DateTime DatedFrom
        {
            get { return _datedFrom; }
            set 
            { 
               _datedFrom = value;
            }
        }

        public DateTime DatedTo { get; set; }
        public Period13Options P13 { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterResults)]
        public IEnumerable<int> TaxCodeFilters { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterResults)]
        public IEnumerable<int> CardFilters { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterResults)]
        public CardType? SelectedCardType { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterResults)]
        public string Identifiers { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterResults)]
        public string PostcodeFrom { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterResults)]
        public string PostcodeTo { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterResults)]
        public DateTime? LastContactBefore { get; set; }
        [ReportFilterProperty(ReportFilterType.FilterResults)]
        public DateTime? RecontactBy { get; set; }
        [ReportFilterProperty( ReportFilterType.FilterResults )]
        public GstCollectedPaidTypes CollectedPaid { get; set; }
        [ReportFilterProperty( ReportFilterType.ParameterChange )]
        public IEnumerable<int> CurrencyFilter { get; set; }


        public bool IncludeZeroBalances { get; set; }
        public bool SaleValuesIncludeTax
        {
            get { return _SaleValuesIncludeTax; }
            set 
            {
                // The early return means assigning the same value raises no event. Only an actual
                // change notifies subscribers, and they receive the new value.
                if (_SaleValuesIncludeTax == value)
                    return;

                _SaleValuesIncludeTax = value;
                RaiseTaxInclusionChanged(TaxInclusionTypes.SaleValue, _SaleValuesIncludeTax);
            }
        }
        public bool PurchaseValuesIncludeTax
        {
            get { return _PurchaseValuesIncludeTax; }
            set 
            {
                if (_PurchaseValuesIncludeTax == value)
                    return;

                _PurchaseValuesIncludeTax = value;
                RaiseTaxInclusionChanged(TaxInclusionTypes.PurchaseValue, _PurchaseValuesIncludeTax);
            }
        }


        public event EventHandler<TaxInclusionChangedEventArgs> TaxInclusionChanged;
        /// <summary>
        /// Returns false and does nothing when there are no subscribers. Otherwise it invokes them
        /// synchronously and returns true.
        /// </summary>
        protected bool RaiseTaxInclusionChanged(TaxInclusionTypes taxInclusionType, bool includeTax)
        {
            if (TaxInclusionChanged == null)
                return false;

            var args = new TaxInclusionChangedEventArgs(taxInclusionType, includeTax);
            TaxInclusionChanged(this, args);
            return true;
        }

        public GstFilter GstFilter
        {
            get
            {
                // Each read builds a new GstFilter copied from the current card-related
                // properties, so later changes here do not reach a snapshot already taken.
                return new GstFilter()
                           {
                               SelectedCardType = SelectedCardType,
                               Identifier = Identifiers,
                               PostcodeFrom = PostcodeFrom,
                               PostcodeTo = PostcodeTo,
                               LastContaceBefore = LastContactBefore,
                               RecontantBy = RecontactBy
                           };
            }
        }

        public void RequeryCardFilters()
        {
            // The parameterless overload reports the requery as not caused by a card type change.
            RequeryCardFilters(false);
        }

        public void RequeryCardFilters(bool isTriggeredByCardType)
        {
            // Passes this whole instance to the GstHelper singleton, which works from its current
            // filter state.
            GstHelper.Instance.RequeryCardFilters(isTriggeredByCardType, this);
        }

        public void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            info.AddValue( "FROMDATE", this.DatedFrom );
            info.AddValue("TODATE", this.DatedTo);
            info.AddValue("P13", this.P13);
            info.AddValue("TaxCodeFilters", this.TaxCodeFilters);

            // CardFilters and CurrencyFilter are replaced with List copies before they are stored,
            // so the stored value is a concrete list rather than whatever sequence was assigned.
            // As a side effect, the live properties change too.
            if (this.CardFilters != null)
                this.CardFilters = this.CardFilters.ToList();

            info.AddValue("CardFilters", this.CardFilters);
            info.AddValue("SelectedCardType", this.SelectedCardType);
            info.AddValue("Identifiers", this.Identifiers);
            info.AddValue("PostcodeFrom", this.PostcodeFrom);
            info.AddValue("PostcodeTo", this.PostcodeTo);
            info.AddValue("LastContactBefore", this.LastContactBefore);
            info.AddValue("RecontactBy", this.RecontactBy);
            info.AddValue("CollectedPaid", this.CollectedPaid);
            info.AddValue("IncludeZeroBalances", this.IncludeZeroBalances);
            info.AddValue("SaleValuesIncludeTax", this.SaleValuesIncludeTax);
            info.AddValue("PurchaseValuesIncludeTax", this.PurchaseValuesIncludeTax);

            if (this.CurrencyFilter != null)
                this.CurrencyFilter = this.CurrencyFilter.ToList();

            info.AddValue("CurrencyFilter", this.CurrencyFilter);
        }
    }

    /// <summary>
    /// Carries which tax-inclusion flag changed and its new value; both are fixed at construction.
    /// </summary>
    public class TaxInclusionChangedEventArgs : EventArgs
    {
        public TaxInclusionChangedEventArgs(TaxInclusionTypes taxInclusionType, bool includeTax)
        {
            TaxInclusionType = taxInclusionType;
            IncludeTax = includeTax;
        }

        public TaxInclusionTypes TaxInclusionType { get; private set; }
        public bool IncludeTax { get; private set; }
    }
}
