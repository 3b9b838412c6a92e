/*
 * Supplies the card detail report. GetDataModels takes filter input from the parameter collection
 * and the primary filter ribbon, or clears the filters in batch runs. It then fetches detail
 * models from the factory and stamps each one with per-card-type captions for its custom lists and
 * fields. The filter properties, the ribbon, the additional-filter view and the pre-filter view
 * are each created lazily on first access and cached. A card-type change in the filter properties
 * is re-raised as this view model's CardTypeChanged event.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
  #region using directives

  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;
  using Core.Presentation;
  using Core.Presentation.Controls;
  using Huxley.RF.Data.Models.DataModels.Cards;
  using Huxley.RF.Data.Models.DataModelsService;
  using Huxley.RF.API.Core.ViewModels;
  using Huxley.RF.API.Reports.ViewModels;
  using Huxley.API.Configuration;
  using Huxley.API.Entities;
  using Huxley.Utilities.Collections;
  using Microsoft.Windows.Controls.Ribbon;
  using Reports.Data.ViewModels.FilterViews.Cards;
  using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
  #endregion
  public class CardListDetailDataViewModel : ReportDataViewModel<RFCardDetailDataModel>, ICardDataViewModel
  {
    #region fields

    /// <summary>
    /// Created by PrimaryFiltersRibbonView. GetDataModels casts it to
    /// CardListSummaryFilterRibbonView, so it must keep that type.
    /// </summary>
    private IRibbonControl _ribbonFilter;
    /// <summary>
    /// Set on the first AdditionalFiltersView access that passes the product check; ResetFilters
    /// touches it only once it exists.
    /// </summary>
    private IReportAdditionalFiltersView _additionalFilters;
    private CardFilterProperties<RFCardDetailDataModel> _filterProps;
    private CardListPreFiltersView _cardPreFitersView;
    #endregion

    #region construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CardListDetailDataViewModel"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="cardParams"></param>
    public CardListDetailDataViewModel(Huxley.RF.API.Core.Models.IRFServiceContext context, RFDataParameterCollection cardParams) : base(context, cardParams) 
    {
      var test = PresumeReportIsSampling;      
    }

    #endregion

    /// <summary>
    /// Asks the factory for cards matching the identifier, post-code range, last-contact and
    /// recontact filters, and returns only their ids.
    /// </summary>
    private IEnumerable<int> GetCardsFromFilters()
    {
      
      var retVal = RFDataViewModelFactory.GetReportCardFilters(FilterProperties.IdentifierFilter,
                                                                 FilterProperties.PostCodeFromFilter,
                                                                 FilterProperties.PostCodeToFilter,
                                                                 FilterProperties.LastContactBeforeFilter,
                                                                 FilterProperties.RecontactByFilter,
                                                                 null);		

      if (!retVal.Any() || retVal == null)
      {
        return Enumerable.Empty<int>();
      }

      // ToList fixes the id set at this call, so later reads of CardFilters see this snapshot
      // rather than re-running the projection.
      return retVal.Select(c => c.Id).ToList();
    }

    #region instance data overrides

    /// <summary>
    /// If we are in a report mode, return 1
    /// </summary>
    protected override int DesignTimeRecordsToLoad { get { return 1; } }

    /// <summary>
    /// Gets the data models.
    /// </summary>
    /// <param name="dataParameters">The data parameters.</param>
    /// <returns></returns>
    protected override ObservableCollection<RFCardDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
    {
      // A null parameter collection counts as an interactive run; only a set batch flag skips the
      // ribbon.
      var isReportBatch = dataParameters != null && dataParameters.IsReportBatchFlagOn;
      // Recomputed from the current filter values on every load, before the batch branch below may
      // reset them.
      FilterProperties.CardFilters = GetCardsFromFilters();

      CardType? cardType;
      IEnumerable<int> cardFilter;

      if (!isReportBatch)
      {
        var cboCardType = ((CardListSummaryFilterRibbonView)PrimaryFiltersRibbonView).cmbFilterByCardType;

        if (dataParameters != null)
        {
          if (dataParameters.ContainsKey("CardType"))
          {
            // The value is unboxed directly, so it must be stored as an int. For example, 2
            // selects the combo item whose Level is 2; an id with no matching item leaves
            // SelectedItem null, because FirstOrDefault returns null.
            int cardTypeId = (int)dataParameters["CardType"];

            var cardTypeResult = cboCardType.Items.OfType<CardListSummaryFilterRibbonView.CardTypeFilterItem>().FirstOrDefault(c => c.Level == cardTypeId);

            cboCardType.SelectedItem = cardTypeResult;
          }

          if (dataParameters.ContainsKey("Cards"))
          {
            // A value that is not an IEnumerable<int> becomes null through the as cast, clearing
            // the card selection. The same ids are pushed to the selection control so the ribbon
            // shows them preselected.
            var cardSelectFilterFromParams = dataParameters["Cards"] as IEnumerable<int>;

            FilterProperties.CardSelectFilters = cardSelectFilterFromParams;

            ((CardListSummaryFilterRibbonView)PrimaryFiltersRibbonView).cardsSelControl.PreSelectedIds = FilterProperties.CardSelectFilters;
          }
          if (dataParameters.ContainsKey("ShowInActive"))
          {
            // Convert.ToBoolean accepts a bool, a string such as "true", or a number, where any
            // non-zero value gives true.
            var showInactive = Convert.ToBoolean(dataParameters["ShowInActive"]);
            var cardSelCtrl = ((CardListSummaryFilterRibbonView)PrimaryFiltersRibbonView).cardsSelControl;

            // The control creates its cache on demand, so a cache made before the ribbon is shown
            // still gives way to the report's cache later.
            cardSelCtrl.SetIsShowInactiveItems(showInactive);
          }
        }        
                
        // The combo's selection, possibly just set from the parameters above, decides the card
        // type; no selection gives null.
        var ct = cboCardType.SelectedItem as CardListSummaryFilterRibbonView.CardTypeFilterItem;
        cardType = ct != null ? (CardType?)ct.Level : null;
        cardFilter = FilterProperties != null ? FilterProperties.CardSelectFilters : null;

        // A level of zero or below is passed on as null, the same as no selection.
        if (cardType.HasValue && cardType <= 0) cardType = null;
      }
      else
      {
        // Batch runs apply no type or card restriction. The filter properties are reset, and
        // CardSelectFilters is nulled explicitly afterwards.
        cardType = null;
        cardFilter = null;
        if (FilterProperties != null)
        {
          FilterProperties.ResetFilters();
          FilterProperties.CardSelectFilters = null;
        }
      }

      var detailData = RFDataViewModelFactory.GetCardListDetailViewModels(cardType, cardFilter);

      // Captions are written onto the models before they are wrapped in the collection the view
      // binds to.
      LoadCustomFieldCaptions(detailData);

      return new ObservableCollection<RFCardDetailDataModel>(detailData);
    }
    /// <summary>
    /// Fetches three custom-list names and three custom-field labels for each of Customer,
    /// Supplier, Employee and Agent once, which is 24 factory calls per load. It then writes them,
    /// each followed by a colon, onto every model according to its Type. Models of any other type
    /// keep their captions unchanged.
    /// </summary>
    private static void LoadCustomFieldCaptions(IEnumerable<RFCardDetailDataModel> models)
    {
      // Slots are zero-based: custom list 1 and custom field 1 are index 0.
      const int customIdList1 = 0;
      const int customIdList2 = 1;
      const int customIdList3 = 2;

      const int customFieldId1 = 0;
      const int customFieldId2 = 1;
      const int customFieldId3 = 2;

      var customerValue1Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Customer, customIdList1).ListName;
      var customerValue2Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Customer, customIdList2).ListName;
      var customerValue3Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Customer, customIdList3).ListName;
      var customerFieldCaption1 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Customer, customFieldId1);
      var customerFieldCaption2 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Customer, customFieldId2);
      var customerFieldCaption3 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Customer, customFieldId3);

      var supplierValue1Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Supplier, customIdList1).ListName;
      var supplierValue2Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Supplier, customIdList2).ListName;
      var supplierValue3Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Supplier, customIdList3).ListName;
      var supplierFieldCaption1 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Supplier, customFieldId1);
      var supplierFieldCaption2 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Supplier, customFieldId2);
      var supplierFieldCaption3 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Supplier, customFieldId3);

      var employeeValue1Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Employee, customIdList1).ListName;
      var employeeValue2Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Employee, customIdList2).ListName;
      var employeeValue3Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Employee, customIdList3).ListName;
      var employeeFieldCaption1 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Employee, customFieldId1);
      var employeeFieldCaption2 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Employee, customFieldId2);
      var employeeFieldCaption3 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Employee, customFieldId3);

      var agentValue1Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Agent, customIdList1).ListName;
      var agentValue2Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Agent, customIdList2).ListName;
      var agentValue3Caption = RFDataViewModelFactory.GetCustomLabel(CardType.Agent, customIdList3).ListName;
      var agentFieldCaption1 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Agent, customFieldId1);
      var agentFieldCaption2 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Agent, customFieldId2);
      var agentFieldCaption3 = RFDataViewModelFactory.GetCustomFieldLabel(CardType.Agent, customFieldId3);

        
      foreach (var df in models)
      {
        switch (df.Type)
        {
          case CardType.Customer:
            // A null caption yields just ":", since string concatenation treats null as empty.
            df.CustomValueCaption1 = customerValue1Caption + ":";
            df.CustomValueCaption2 = customerValue2Caption + ":";
            df.CustomValueCaption3 = customerValue3Caption + ":";
            df.CustomFieldCaption1 = customerFieldCaption1 + ":";
            df.CustomFieldCaption2 = customerFieldCaption2 + ":";
            df.CustomFieldCaption3 = customerFieldCaption3 + ":";
            break;
          case CardType.Supplier:
            df.CustomValueCaption1 = supplierValue1Caption + ":";
            df.CustomValueCaption2 = supplierValue2Caption + ":";
            df.CustomValueCaption3 = supplierValue3Caption + ":";
            df.CustomFieldCaption1 = supplierFieldCaption1 + ":";
            df.CustomFieldCaption2 = supplierFieldCaption2 + ":";
            df.CustomFieldCaption3 = supplierFieldCaption3 + ":";
            break;
          case CardType.Employee:
            df.CustomValueCaption1 = employeeValue1Caption + ":";
            df.CustomValueCaption2 = employeeValue2Caption + ":";
            df.CustomValueCaption3 = employeeValue3Caption + ":";
            df.CustomFieldCaption1 = employeeFieldCaption1 + ":";
            df.CustomFieldCaption2 = employeeFieldCaption2 + ":";
            df.CustomFieldCaption3 = employeeFieldCaption3 + ":";
            break;
          case CardType.Agent:
            df.CustomValueCaption1 = agentValue1Caption + ":";
            df.CustomValueCaption2 = agentValue2Caption + ":";
            df.CustomValueCaption3 = agentValue3Caption + ":";
            df.CustomFieldCaption1 = agentFieldCaption1 + ":";
            df.CustomFieldCaption2 = agentFieldCaption2 + ":";
            df.CustomFieldCaption3 = agentFieldCaption3 + ":";
            break;
        }        
      }
    }

    /// <summary>
    /// A new collection is built on each call, sorting by CardName ascending.
    /// </summary>
    public override SortDescriptionCollection GetDefaultSorting()
    {      
      return new SortDescriptionCollection
                                           {
                                             new SortDescription("CardName", ListSortDirection.Ascending) 
                                           };
    }

    #endregion

    #region instance properties
/// <summary>
        /// The primary filters ribbon, in a common format, if any. Later report versions will contain a field like this,
        /// but its not yet added so in the meantime, this is the only way
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            // Built once with this view model as owner and reused, so selections made on it carry
            // over between loads.
            get { return _ribbonFilter ?? (_ribbonFilter = new CardListSummaryFilterRibbonView(this)); }
        }
    /// <summary>
    /// Gets the additional filter view, if supported for the report, otherwise null
    /// </summary>
      public override IReportAdditionalFiltersView AdditionalFiltersView
      {
          get
          {
              // For the Options card type under the NZ_BASIC product code, no additional-filters
              // window is offered. An instance already cached is returned again once either
              // condition no longer holds.
              if (FilterProperties.SelectedCardType == CardType.Options 
                  && RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.NZ_BASIC)
              {
                  return null;
              }
              return _additionalFilters ?? (_additionalFilters = new CardAdditionalFiltersViewModel<CardListDetailDataViewModel>(this));
          }
      }
    /// <summary>
    /// _filterProps is always a CardFilterProperties&lt;RFCardDetailDataModel&gt;, so this cast
    /// returns the same object as FilterProperties, typed to the concrete class.
    /// </summary>
    public override ReportFilterProperties<RFCardDetailDataModel> BaseFilterProperties
    {
      get { return FilterProperties as CardFilterProperties<RFCardDetailDataModel>; }
    }

    /// <summary>
    /// Gets the filter properties bound to the ribbon view. Deliberately typed to the base
    /// ICardFilterProperties type, which Forms constraints require when the concrete type (CardFilterProperties)
    /// has its own list-only filter properties, and we need to also allow a new card type filter property to be added
    /// for the two newer Card Data model VMs
    /// </summary>
    /// <value>The filter properties.</value>
    public ICardFilterProperties FilterProperties
    {
      get
      {        
        // Created and subscribed only on first access, so the handler is attached exactly once.
        if (_filterProps == null)
        {
          _filterProps = new CardFilterProperties<RFCardDetailDataModel>();
          _filterProps.CardTypeChanged += OnCardTypeChanged;
        }
        return _filterProps;
      }
    }

      #endregion

    /// <summary>
    /// Occurs when [card type changed].
    /// </summary>
    public event EventHandler<CardTypeChangedEventArgs> CardTypeChanged;

    /// <summary>
    /// Called when [card type changed].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="CardTypeChangedEventArgs"/> instance containing the event data.</param>
    private void OnCardTypeChanged(object sender, CardTypeChangedEventArgs e)
    {
      // Re-raised with this view model as sender, passing on the original argument instance.
      if(CardTypeChanged != null)
      {
        CardTypeChanged(this, e);
      }
    }

    /// <summary>
    /// Resets the filters.
    /// </summary>
    public override void ResetFilters()
    {
      // Card filter properties are reset first, then the additional filters if they were ever
      // created, and finally the base filters.
      FilterProperties.ResetFilters();
      if (_additionalFilters != null)
      {
          _additionalFilters.ResetFilters();
      }
    	        
      base.ResetFilters();
    }

    public override IReportPreFiltersView ReportPreFiltersView
    {
      // Created on first access and cached, like the ribbon and the additional-filters view.
      get { return _cardPreFitersView ?? (_cardPreFitersView = new CardListPreFiltersView()); }
    }
  }
}
