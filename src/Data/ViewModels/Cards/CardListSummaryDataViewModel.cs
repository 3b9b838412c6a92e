namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
  #region using directives

  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;
  using Core.Presentation;
  using Huxley.RF.Data.Models.DataModels.Cards;
  using Huxley.RF.Data.Models.DataModelsService;
  using Huxley.RF.API.Core.ViewModels;
  using Huxley.RF.API.Reports.ViewModels;
  using Reports.Data.ViewModels.FilterViews.Cards;
  using Reports.Data.ViewModels.Base;
  using Huxley.RF.API.Reports.DataModels;
  using Microsoft.Windows.Controls.Ribbon;
  using Core.Presentation.Controls;
  using Huxley.Utilities.Collections;
  using Huxley.API.Entities;

  #endregion

  /// <summary>
  /// Report data model for the ad-hoc card 'Summary' report.
  /// </summary>
  public class CardListSummaryDataViewModel : ReportDataViewModel<RFCardDataModel>, ICardDataViewModel, ICustomFieldAndListDataModel
  {
    #region fields
    
    private CardListPreFiltersView _cardPreFitersView;
    private IRibbonControl _ribbonFilter;
    private CardFilterProperties<RFCardDataModel> _filterProps;

    #endregion
    #region events

    /// <summary>
    /// Occurs when [card type changed].
    /// </summary>
    public event EventHandler<CardTypeChangedEventArgs> CardTypeChanged;

    #endregion
    #region construction

    /// <summary>
    /// Initializes a new instance of the <see cref="CardListSummaryDataViewModel"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="cardlistsummaryParams"></param>
    public CardListSummaryDataViewModel(Huxley.RF.API.Core.Models.IRFServiceContext context, RFDataParameterCollection cardlistsummaryParams) :
      base(context, cardlistsummaryParams) { }

    #endregion

    #region instance data overrides

    /// <summary>
    /// Gets the data models.
    /// </summary>
    /// <param name="dataParameters">The data parameters.</param>
    /// <returns></returns>
    protected override ObservableCollection<RFCardDataModel> GetDataModels(RFDataParameterCollection dataParameters)
    {
      IEnumerable<int> cardFilter = null;
      DateTime? currency = null;
      DateTime? recent = null;

      // In batch mode the card selection and contact-date filters stay null, and the shared filter
      // state is reset, so the whole card list is loaded.
      var ispBatching = (dataParameters != null && dataParameters.IsReportBatchFlagOn);
      if (!ispBatching)
      {
        // Parameters are applied to the ribbon combo box and the card selection control before the
        // filter values are read, so what the ribbon shows matches the data.
        var cboCardType = ((CardListSummaryFilterRibbonView)PrimaryFiltersRibbonView).cmbFilterByCardType;        

        if (dataParameters != null)
        {
          if (dataParameters.ContainsKey("CardType"))
          {
            int cardTypeId = (int)dataParameters["CardType"];

            var cardTypeResult = cboCardType.Items.OfType<CardListSummaryFilterRibbonView.CardTypeFilterItem>().FirstOrDefault(c => c.Level == cardTypeId);

            cboCardType.SelectedItem = cardTypeResult;
          }

          if (dataParameters.ContainsKey("Cards"))
          {
            // A parameter that is not an IEnumerable<int> becomes null, which clears the card
            // selection.
            var cardSelectFilterFromParams = dataParameters["Cards"] as IEnumerable<int>;

            FilterProperties.CardSelectFilters = cardSelectFilterFromParams;

            ((CardListSummaryFilterRibbonView)PrimaryFiltersRibbonView).cardsSelControl.PreSelectedIds = cardSelectFilterFromParams;
          }
        }

        if (FilterProperties != null)
        {
          cardFilter = FilterProperties.CardSelectFilters;          
          // The recontact and last-contact dates are passed on as the recent and currency bounds
          // of the summary query.
          recent = FilterProperties.RecontactByFilter;
          currency = FilterProperties.LastContactBeforeFilter;
        }
      }
      else //batching
      {
        if (FilterProperties != null)
        {
          FilterProperties.ResetFilters();
          FilterProperties.CardSelectFilters = null;
        }
      }
      
      // The card type comes from the filter properties, not from the combo box, and the same value
      // is used in both batch and interactive modes.
      var retVal = RFDataViewModelFactory.GetCardListSummaryViewModels(cardFilter, recent, currency, FilterProperties.SelectedCardType);

      // The custom list and field models arrive with the result set and replace the previous ones
      // on every load.
      CustomListDataModel = retVal.CustomListDataModel;
      CustomFieldDataModel = retVal.CustomFieldDataModel;

      return new ObservableCollection<RFCardDataModel>(retVal);
    }

    /// <summary>
    /// Gets the default sorting.
    /// </summary>
    /// <returns></returns>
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
    /// Gets the pre filters ribbon if configured
    /// </summary>
    public override IReportPreFiltersView ReportPreFiltersView
    {
      get
      {
        return _cardPreFitersView ?? (_cardPreFitersView = new CardListPreFiltersView());
      }
    }

    /// <summary>
    /// Gets the primary filters ribbon, in a common format, if any. Later report versions will contain a field like this,
    /// but its not yet added so in the meantime, this is the only way
    /// </summary>
    public override IRibbonControl PrimaryFiltersRibbonView
    {
      // The ribbon view is created lazily and shared between loads, so the parameters applied to
      // its controls persist.
      get { return _ribbonFilter ?? (_ribbonFilter = new CardListSummaryFilterRibbonView(this)); }
    }

    #region ICardDataViewModel

    /// <summary>
    /// Gets the filter properties.
    /// </summary>
    /// <value>The filter properties.</value>
    public override ReportFilterProperties<RFCardDataModel> BaseFilterProperties
    {
      get { return FilterProperties as CardFilterProperties<RFCardDataModel>; }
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
        if (_filterProps == null)
        {
          _filterProps = new CardFilterProperties<RFCardDataModel>();
          // Attached once, when the filter properties are first created. New event args carrying
          // only the new value are raised, with this view model as the sender.
          _filterProps.CardTypeChanged += (target, args) =>
          {
            if (CardTypeChanged != null)
              CardTypeChanged(this, new CardTypeChangedEventArgs(args.NewValue));
          };
        }
        return _filterProps;
      }
    }

    #endregion

    #region ICustomListDataModel
    /// <summary>
    /// Gets the custom list data model.
    /// </summary>
    /// <value>The custom list data model.</value>
    public IRFCustomListDataModel CustomListDataModel { get; private set; }

    #endregion

    #region ICustomFieldDataModel

    /// <summary>
    /// Gets the custom field data model.
    /// </summary>
    /// <value>The custom field data model.</value>
    public IRFCustomFieldDataModel CustomFieldDataModel { get; private set; }

    #endregion

    #endregion


  }
}
