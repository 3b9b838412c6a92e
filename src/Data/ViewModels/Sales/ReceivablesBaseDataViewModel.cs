/*
 * Holds the shared filtering layer for receivables reports. It has an abstract view model whose
 * subclasses supply the filter provider and the view properties, a filter-properties class that
 * turns user choices into a LINQ predicate over the data model, and an additional-filters window
 * that writes custom-list and currency choices back into the card filter group. Resetting the view
 * model clears the provider's filters before the base reset runs. The predicate starts as
 * always-true and each active filter is ANDed onto it, so every set filter narrows the rows.
 * Footer totals start hidden whenever multi-currency is on.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities.Linq;

using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using Resources = VALNEVIK.Huxley.RF.Resources.Sales;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Data.Models;

using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService.Base;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public abstract class ReceivablesBaseDataViewModel<DM> : ReportDataViewModel<DM>, IReceivablesDataViewModel
        where DM : RFReceivablesBaseDataModel
    {
        /// <summary>
        /// Holds the same text as the HideFooterTotal property name on
        /// ReceivablesBaseDataViewProperties.
        /// </summary>
        public const string HIDE_FOOTER_TOTAL = "HideFooterTotal";

        #region Contructors

        public ReceivablesBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            // The value is discarded and only the getter's side effect matters. It runs after the
            // base constructor has stored context and parameters, so it can rely on them.
            var hasSamplingInfoNow = (this.PresumeReportIsSampling);    // force loading of sampling info
        }

        /// <summary>
        /// Bypasses the context/parameter base constructor, so the sampling info is not forced
        /// here.
        /// </summary>
        public ReceivablesBaseDataViewModel()
        {

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// BaseFilterProperties casts this object with "as", so it must also derive from
        /// ReportFilterProperties&lt;DM&gt;; otherwise BaseFilterProperties returns null.
        /// </summary>
        public abstract IReceivablesBaseFilterProperties FilterPropertyProvider { get; }
        public abstract ReceivablesBaseDataViewProperties<DM> DataViewProperties { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The provider's own filters are cleared first, then the base reset runs.
        /// </summary>
        public override void ResetFilters()
        {
            this.FilterPropertyProvider.ResetFilters();

            base.ResetFilters();
        }

        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            get
            {
                return this.FilterPropertyProvider as ReportFilterProperties<DM>;
            }
        }

        public string GetCustomListTitle(int customListIndex)
        {
            // Both title methods pass the same fixed first argument of 2 to the factory; this one
            // returns only the ListName of the label found.
            return RFDataViewModelFactory.GetCustomLabel(2, customListIndex).ListName;
        }

        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel(2, fieldIndex);
        }

        #endregion

        #region Overrides

        public override ReportDataViewProperties<DM> BaseDataViewProperties
        {
            get
            {
                return this.DataViewProperties;
            }
        }

        #endregion
    }

    [Serializable]
    public abstract class ReceivablesBaseDataViewProperties<DM> : ReportDataViewProperties<DM>
        where DM : class, IRFDataModel
    {
        /// <summary>
        /// The default follows the factory's multi-currency setting at construction, and
        /// ResetFilters restores that same value.
        /// </summary>
        private bool _hideFooterTotal = RFDataViewModelFactory.UseMultiCurrency;

        protected ReceivablesBaseDataViewProperties() { }

        public override void ResetFilters()
        {
            _hideFooterTotal = RFDataViewModelFactory.UseMultiCurrency;
        }

        public bool HideFooterTotal
        {
            get { return _hideFooterTotal; }
            set
            {
                if (_hideFooterTotal != value)
                {
                    _hideFooterTotal = value;
                }
            }
        }
    }

    [Serializable]
    public class ReceivablesBaseFilterProperties<DM> : ReportFilterProperties<DM>, IReceivablesBaseFilterProperties
        where DM : RFReceivablesBaseDataModel
    {
        #region Fields

        /// <summary>
        /// Null means no card restriction. Any non-null sequence counts in HasFilters and limits
        /// rows to its card IDs, so an empty sequence matches no rows.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Child)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.Child)]
        public bool UseInvoiceTerms { get; set; }

        [ReportFilterProperty(ReportFilterType.Child)]
        public bool IncludeZeroBalance { get; set; }

        [ReportFilterProperty(ReportFilterType.Child)]
        public string Identifier { get; set; }

        [ReportFilterProperty(ReportFilterType.Child)]
        public bool IsUsingOriginalCurrency { get; set; }

        [ReportFilterProperty(ReportFilterType.SubFilterSet)]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            // Creates the group lazily and caches it, so this getter never returns null and later
            // calls share one instance.
            get
            {
                if (_cardFilterGroup == null)
                {
                    _cardFilterGroup = new CardSummaryCardFilterGroup();
                }

                return _cardFilterGroup;
            }
        }

        public ReceivablesBaseFilterProperties()
        {
            // Matches the value ResetFilters restores, so a new and a reset object agree.
            this.IsUsingOriginalCurrency = true;
        }

        public override void ResetFilters()
        {
            this.CardFilters = null;
            this.Identifier = string.Empty;
            this.UseInvoiceTerms = false;
            this.IncludeZeroBalance = false;
            IsUsingOriginalCurrency = true;

            this.CardFilterGroup.Reset();
        }

        public override bool HasFilters
        {
            get
            {
                // The original-currency flag counts only when multi-currency is on.
                // CurrencyFilters counts once it is non-null, even if empty, while BuildFilters
                // applies it only when it has items.
                return ((this.CardFilters       != null) ||
                        (!string.IsNullOrEmpty(this.Identifier)) ||
                        (this.UseInvoiceTerms   != false) ||
                        (this.IncludeZeroBalance != false) ||
                        (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc1)) ||
                        (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc2)) ||
                        (!string.IsNullOrEmpty(this.CardFilterGroup.CustomListDesc3)) ||
                        (RFDataViewModelFactory.UseMultiCurrency && !IsUsingOriginalCurrency) ||
                        (this.CardFilterGroup.CurrencyFilters != null)
                        );
            }
        }

        #endregion

        #region Protected Methods

        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            // Starting from an always-true predicate lets every clause be ANDed the same way; with
            // no active filter, all rows pass.
            Expression<Func<DM, bool>> combinedFilter = PredicateBuilder.True<DM>();

            // Zero-balance rows are dropped unless the user opts in.
            if (!IncludeZeroBalance)
                combinedFilter = combinedFilter.And(a => a.TotalAmountDue != 0);

            if ((Identifier != null) && (Identifier.Length > 0))
            {
                // Each character becomes its own clause. For example, Identifier "AB" needs
                // Identifiers to contain "A" and also "B", in any position, so more letters give
                // fewer rows.
                foreach (char letter in Identifier.ToCharArray())
                {
                    // A fresh string per iteration gives each lambda its own captured letter.
                    string myAlphabet = letter.ToString();
                    combinedFilter = combinedFilter.And(a => a.Identifiers.Contains(myAlphabet));
                }
            }
            if (this.CardFilters != null)
                combinedFilter = combinedFilter.And(a => this.CardFilters.Contains((int)a.CardId));

            if (CardFilterGroup != null)
            {
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
                    combinedFilter = combinedFilter.And(a => a.CustomList1 == this.CardFilterGroup.CustomListDesc1); ;

                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
                    combinedFilter = combinedFilter.And(a => a.CustomList2 == this.CardFilterGroup.CustomListDesc2); ;
                
                if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
                    combinedFilter = combinedFilter.And(a => a.CustomList3 == this.CardFilterGroup.CustomListDesc3); ;

                // Unlike HasFilters, an empty currency list adds no clause here. ForeignCurrencyId
                // is cast to int for the comparison.
                if ((CardFilterGroup.CurrencyFilters != null) && (CardFilterGroup.CurrencyFilters.Count() > 0))
                    combinedFilter = combinedFilter.And(a => this.CardFilterGroup.CurrencyFilters.Contains((int)a.ForeignCurrencyId));
            }

            return combinedFilter;
        }


        #endregion

        #region Private Fields

        private CardSummaryCardFilterGroup _cardFilterGroup;

        #endregion
    }

    [Serializable]
    public class ReceivablesBaseAdditionalFilters<DM> : AdditionalFiltersWindowViewModelBase<ReceivablesBaseDataViewModel<DM>, AnalyseSalesBaseAdditionalFilterView>
        where DM : RFReceivablesBaseDataModel
    {
        #region Constructor
        public ReceivablesBaseAdditionalFilters(ReceivablesBaseDataViewModel<DM> dvm)
            : base(dvm)
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Binds window result keys to properties of the card filter group fetched from the
        /// provider, so committing the window writes into the values BuildFilters reads.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList committingList = new ResultCommittingList();

            var myCardFilterGroup = this.DataViewModel.FilterPropertyProvider.CardFilterGroup;

            committingList.Set(myCardFilterGroup, obj => obj.CustomListDesc1, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList1);
            committingList.Set(myCardFilterGroup, obj => obj.CustomListDesc2, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList2);
            committingList.Set(myCardFilterGroup, obj => obj.CustomListDesc3, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList3);
            // Currency IDs come from the currency selection window's key, not from this view's own
            // mapping keys.
            committingList.Set(myCardFilterGroup, obj => obj.CurrencyFilters,       CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            return committingList;
        }
        #endregion
    }
}
