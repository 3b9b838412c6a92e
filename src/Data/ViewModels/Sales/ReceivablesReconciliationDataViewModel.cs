/*
 * Provides the shared view-model layer for receivables reconciliation reports, generic over the
 * reconciliation data model. The base view model exposes an abstract filter provider and data-view
 * properties, and adapts them to the report base class. A reset clears the provider's filters
 * before the base reset runs. The filter properties turn identifier letters, card and currency id
 * lists, and card-group custom-list values into one combined LINQ predicate. The
 * additional-filters window writes its results back into that same card filter group. The
 * data-view properties control the footer total, hidden by default when multi-currency is in use.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
public abstract class ReceivablesReconciliationBaseDataViewModel<DM> : ReportDataViewModel<DM>, IReceivablesReconciliationDataViewModel
where DM : RFReceivablesReconciliationBaseDataModel
{
    public ReceivablesReconciliationBaseDataViewModel() { }

    public ReceivablesReconciliationBaseDataViewModel(IRFServiceContext context
                                             , RFDataParameterCollection dataParameters):
        base(context, dataParameters)
    {
        bool firstAccess = PresumeReportIsSampling;
    }

    public const string HIDE_FOOTER_TOTAL = "HideFooterTotal";

    public abstract IReceivablesReconciliationBaseFilterProperties FilterPropertyProvider { get; }

    public override void ResetFilters()
    {
        // Provider filters are cleared first, then the base class resets its own state.
        FilterPropertyProvider.ResetFilters();
        base.ResetFilters();
    }

    public override ReportFilterProperties<DM> BaseFilterProperties
    {
        // Uses "as", so this returns null if a derived provider is not a
        // ReportFilterProperties<DM>.
        get { return FilterPropertyProvider as ReportFilterProperties<DM>; }
    }

    public string GetCustomListTitle(int customListIndex)
    {
        // Looks up the card custom-list label at the given index and returns only its list name.
        return DataModelsService.RFDataViewModelFactory.GetCustomLabel(CustomLabel.ListCards, customListIndex).ListName;
    }

    public string GetCustomFieldTitle(int fieldIndex)
    {
        return DataModelsService.RFDataViewModelFactory.GetCustomFieldLabel(CustomLabel.ListCards, fieldIndex);
    }

    public abstract ReceivablesReconciliationBaseDataViewProperties<DM> DataViewProperties { get; }

    public override ReportDataViewProperties<DM> BaseDataViewProperties
    {
        get { return DataViewProperties; }
    }

    public ICurrencyFormat LocalCurrencyFormat
    {
        get
        {
            return DataModelsService.RFDataViewModelFactory.LocalCurrencyFormat;
        }
    }
}

[Serializable]
public abstract class ReceivablesReconciliationBaseDataViewProperties<DM> : ReportDataViewProperties<DM>
where DM : class, IRFDataModel
{
    /// <summary>
    /// Starts equal to the multi-currency setting: with multiple currencies the footer total is
    /// hidden, because mixed-currency amounts would be summed.
    /// </summary>
    private bool _hideFooterTotal = DataModelsService.RFDataViewModelFactory.UseMultiCurrency;

    public override void ResetFilters()
    {
        // Restores the same multi-currency-derived default used at construction.
        _hideFooterTotal = DataModelsService.RFDataViewModelFactory.UseMultiCurrency;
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
public class ReceivablesReconciliationBaseFilterProperties<DM> : ReportFilterProperties<DM>, IReceivablesReconciliationBaseFilterProperties
where DM : RFReceivablesReconciliationBaseDataModel
{
    private CardSummaryCardFilterGroup _cardFilterGroup;
        
    public ReceivablesReconciliationBaseFilterProperties()
    {
    }

    public override void ResetFilters()
    {
        CardFilters = null;
        CurrencyFilters = null;
        Identifier = string.Empty;
        UseInvoiceTerms = false;
        IncludeZeroBalance = false;
        ShowOriginatingCurrency = false;
        CardFilterGroup.Reset();
    }

    protected override Expression<Func<DM, bool>> BuildFilters()
    {
        // Starting from an always-true predicate lets each active filter be ANDed on; with no
        // filters set, every row passes.
        Expression<Func<DM, bool>> predicate = PredicateBuilder.True<DM>();
        if ( !String.IsNullOrEmpty( Identifier ) )
        {
            // Each character is a separate condition, so "AC" keeps only rows whose Identifiers
            // contain both "A" and "C", in any order.
            foreach (char letter in Identifier)
            {
                // Converted to a string per iteration, so each closure holds its own one-character
                // value.
                string myAlphabet = letter.ToString();
                predicate = predicate.And( a => a.Identifiers.Contains( myAlphabet ) );
            }
        }

        if ( CurrencyFilters != null )
        {
            // The lambda reads CurrencyFilters when the predicate runs. A non-null but empty list
            // matches no rows, because Contains is false for every id.
            predicate = predicate.And( t => CurrencyFilters.Contains( t.ForeignCurrencyId ) );
        }

        if ( CardFilters != null )
        {
            predicate = predicate.And( t => CardFilters.Contains( t.CardId ) );
        }

        if ( CardFilterGroup != null )
        {
            // Each custom-list condition is an exact equality match and applies only when its
            // description is non-empty.
            if ( !string.IsNullOrEmpty( CardFilterGroup.CustomListDesc1 ) )
            {
                predicate = predicate.And( t => t.CustomList1 == CardFilterGroup.CustomListDesc1 );
            }

            if ( !string.IsNullOrEmpty( CardFilterGroup.CustomListDesc2 ) )
            {
                predicate = predicate.And( t => t.CustomList2 == CardFilterGroup.CustomListDesc2 );
            }

            if ( !string.IsNullOrEmpty( CardFilterGroup.CustomListDesc3 ) )
            {
                predicate = predicate.And( t => t.CustomList3 == CardFilterGroup.CustomListDesc3 );
            }

            // Unlike the top-level CurrencyFilters, an empty group currency list is skipped here
            // rather than excluding all rows.
            if ( CardFilterGroup.CurrencyFilters != null && CardFilterGroup.CurrencyFilters.Count() > 0 )
            {
                predicate = predicate.And( t => CardFilterGroup.CurrencyFilters.Contains( t.ForeignCurrencyId ) );
            }
        }

        return predicate;
    }

    #region Additional Filter Properties

        [ReportFilterProperty(ReportFilterType.NonRibbon)]
        public IEnumerable<int> CardFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.NonRibbon)]
        public bool UseInvoiceTerms { get; set; }
        
        [ReportFilterProperty( ReportFilterType.NonRibbon )]
        public bool IncludeZeroBalance { get; set; }

        [ReportFilterProperty( ReportFilterType.NonRibbon )]
        public string Identifier { get; set; }

        [ReportFilterProperty( ReportFilterType.RibbonExtended )]
        public CardSummaryCardFilterGroup CardFilterGroup
        {
            get
            {
                // Lazily created, so the getter never returns null and callers can use the group
                // without a null check.
                if (_cardFilterGroup == null)
                {
                    _cardFilterGroup = new CardSummaryCardFilterGroup();
                }
                return _cardFilterGroup;
            }
        }

        [ReportFilterProperty(ReportFilterType.NonRibbon)]
        public bool ShowOriginatingCurrency { get; set; }
        
        [ReportFilterProperty(ReportFilterType.NonRibbon)]
        public IEnumerable<int> CurrencyFilters { get; set; }

    #endregion

    public override bool HasFilters
    {
        get
        {
            // Any set option counts. A non-null group currency list counts even when empty, and an
            // empty Identifier does not, matching the empty string that ResetFilters assigns.
            return CardFilters != null
                || CurrencyFilters != null
				|| (Identifier != null && Identifier.Length > 0)
                || UseInvoiceTerms
                || IncludeZeroBalance
                || ShowOriginatingCurrency
                || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)
                || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)
                || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3)
                || CardFilterGroup.CurrencyFilters != null;
        }
    }
}

[Serializable]
public class ReceivablesReconciliationBaseAdditionalFilters<DM> : AdditionalFiltersWindowViewModelBase<ReceivablesReconciliationBaseDataViewModel<DM>, AnalyseSalesBaseAdditionalFilterView>
where DM : RFReceivablesReconciliationBaseDataModel
{
    public ReceivablesReconciliationBaseAdditionalFilters(ReceivablesReconciliationBaseDataViewModel<DM> dvm)
        : base(dvm)
    {
    }

    protected override ResultCommittingList DefineResultCommittingList()
    {
        var result = new ResultCommittingList();

        // All four mappings target the provider's card filter group, not the top-level
        // CurrencyFilters property.
        var filterCardFilterGroup = dataViewModel.FilterPropertyProvider.CardFilterGroup;
        result.Set(filterCardFilterGroup, grp => grp.CustomListDesc1, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList1);
        result.Set(filterCardFilterGroup, grp => grp.CustomListDesc2, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList2);
        result.Set(filterCardFilterGroup, grp => grp.CustomListDesc3, AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList3);
        // Currency ids come from the currency selection window's key, while the three custom lists
        // use the sales additional-filter view keys.
        result.Set(filterCardFilterGroup, grp => grp.CurrencyFilters, CurrencySelectionWindow.MappingKeys.CurrencyIDs);

        return result;
    }
}

}
