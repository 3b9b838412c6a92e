/*
 * Builds the aged receivables summary report view with the same flow as the detail ageing view,
 * but it loads RFReceivablesAgeingSummaryDataModel rows through
 * GetReceivablesAgeingSummaryDataModels. Each load first makes sure ASOFDATE is set from the date
 * filter. It then passes that date, the invoice-terms flag, the zero-balance flag and the selected
 * cards to the factory. Filter objects, ribbon views and view properties are created once on first
 * access and cached. Default sorting is by customer name only, and OnSorting is not overridden
 * here.
 */
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
  public class ReceivablesAgeingSummaryDataViewModel : ReceivablesBaseDataViewModel<RFReceivablesAgeingSummaryDataModel>
  {
    private ReceivablesAgeingSummaryDataViewProperties _dataViewProperties;

    public ReceivablesAgeingSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
      : base(context, dataParameters)
    {
      // The subscription keeps the footer-total visibility in step with each filter change.
      DataFiltersChanged += OnDataFiltersChanged;

      // The result is thrown away; the read only forces the getter to run while the object is
      // being constructed.
      var _ = this.PresumeReportIsSampling;
    }

    private void OnDataFiltersChanged(object sender, EventArgs e)
    {
      // In multi-currency mode the footer total is hidden while original currencies are shown and
      // shown again otherwise. Without multi-currency the flag is not touched.
      if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
        this.DataViewProperties.HideFooterTotal = this.FilterPropertyProvider.IsUsingOriginalCurrency;
    }

    public override ReceivablesBaseDataViewProperties<RFReceivablesAgeingSummaryDataModel> DataViewProperties
    {
      get
      {
        if (_dataViewProperties == null)
        {
          _dataViewProperties = new ReceivablesAgeingSummaryDataViewProperties();
        }
        return _dataViewProperties;
      }
    }

    protected override ObservableCollection<RFReceivablesAgeingSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
    {
      // When ASOFDATE is missing, GetDataParameters writes it from the date filter as a side
      // effect. The stored report parameter, not the argument, supplies the date below.
      if (dataParameters == null || !((Dictionary<string, object>) dataParameters).ContainsKey("ASOFDATE"))
        dataParameters = GetDataParameters();

      // The fallback to today's client date applies only if no ASOFDATE was stored.
      var asofDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
      var useInvoiceTerms = FilterPropertyProvider.UseInvoiceTerms;
      var includeZero = FilterPropertyProvider.IncludeZeroBalance;

      return
        new ObservableCollection<RFReceivablesAgeingSummaryDataModel>(
          DataModelsService.RFDataViewModelFactory.GetReceivablesAgeingSummaryDataModels(
            asofDate,
            useInvoiceTerms,
            includeZero,
            FilterPropertyProvider.CardFilters));
    }

    public override RFDataParameterCollection GetDataParameters()
    {
      // The DateFilter getter may build the filter at this point, seeded from the current ASOFDATE
      // or today's date.
      SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
      return base.DataParameters;
    }

    private IReportPreFiltersView _preFilters;

    public override IReportPreFiltersView ReportPreFiltersView
    {
      get
      {
        return
          _preFilters ??
          (_preFilters = new FilterViews.Common.AsOfSDateWithCustomerSelectionPreFilter(this));
      }
    }

    /// <summary>
    /// Replaces the cached pre-filter. A null value makes ReportPreFiltersView rebuild the default
    /// customer-selection pre-filter on its next read.
    /// </summary>
    public void SetReportPreFiltersView(IReportPreFiltersView view)
    {
      _preFilters = view;
    }

    public override SortDescriptionCollection GetDefaultSorting()
    {
      // A single key is used: customer name, ascending.
      var defaultAgedAccountsDetailSorting = new SortDescriptionCollection();

      var customerNameSortDescription = new SortDescription("CardName", ListSortDirection.Ascending);

      defaultAgedAccountsDetailSorting.Add(customerNameSortDescription);
      return defaultAgedAccountsDetailSorting;
    }

    private FilterViews.Common.ReportAsOfDateFilter _DateFilter;

    public override IRibbonControl DateRangeFilterView
    {
      get { return DateFilter; }
    }
    public FilterViews.Common.ReportAsOfDateFilter DateFilter
    {
      get
      {

               // The filter is built once; a later change to ASOFDATE does not re-seed an existing
               // filter.
               if (_DateFilter == null)
               {
                  _DateFilter = new FilterViews.Common.ReportAsOfDateFilter(this);
                  _DateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);

                }
                return _DateFilter;
            }
        }
        public DateTime? AsOf
        {
          // The cast holds because DateRangeFilterView returns DateFilter, unless a subclass
          // overrides it with another control type.
          get { return ((VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.ReportAsOfDateFilter)this.DateRangeFilterView).AsOfDate; }
        }
    private ReceivablesBaseFilterRibbonView _primaryFilterView;

    public override IRibbonControl PrimaryFiltersRibbonView
    {
      get
      {
        return
          _primaryFilterView ??
          (_primaryFilterView = new ReceivablesBaseFilterRibbonView(this));
      }
    }

    public override void ResetFilters()
    {
      // The provider's reset runs before the base class reset.
      FilterPropertyProvider.ResetFilters();
      base.ResetFilters();
    }

    private IReceivablesBaseFilterProperties _receivablesFilterProperties;


    public override IReceivablesBaseFilterProperties FilterPropertyProvider
    {
      get
      {
        // CardFilters is seeded from SELECTEDCARDS only when the provider is created, and it stays
        // null when that parameter is absent.
        if (_receivablesFilterProperties == null)
        {
          _receivablesFilterProperties = new ReceivablesBaseFilterProperties<RFReceivablesAgeingSummaryDataModel>();
          _receivablesFilterProperties.CardFilters = GetReportParameter("SELECTEDCARDS", default(IEnumerable<int>));
        }

        return _receivablesFilterProperties;
      }
    }

    /// <summary>
    /// Instances built with this constructor have no DataFiltersChanged handler, so HideFooterTotal
    /// is never updated by filter changes.
    /// </summary>
    public ReceivablesAgeingSummaryDataViewModel()
    {
    }

    private ReceivablesBaseAdditionalFilters<RFReceivablesAgeingSummaryDataModel> _AdditionalFiltersView;

       public override IReportAdditionalFiltersView AdditionalFiltersView
    {
      get
      {
        return _AdditionalFiltersView ??
               (_AdditionalFiltersView = new ReceivablesBaseAdditionalFilters<RFReceivablesAgeingSummaryDataModel>(this));
      }
    }
    #region SummaryView

    /// <summary>
    /// Maps index 0 to 3 onto Period1Title to Period4Title of the current summary row; for example,
    /// index 0 gives Period1Title. A null view, a current item that is not a summary model, or any
    /// other index yields an empty string.
    /// </summary>
    public string GetPeriodTitle(int periodIndex)
    {
      string periodTitle = string.Empty;
      if (DataCollectionView != null)
      {
        var model = DataCollectionView.CurrentItem as RFReceivablesAgeingSummaryDataModel;
        if (model == null) return string.Empty;
        if (periodIndex == 0)
        {
          periodTitle = model.Period1Title;
        }
        if (periodIndex == 1)
        {
          periodTitle = model.Period2Title;
        }
        if (periodIndex == 2)
        {
          periodTitle = model.Period3Title;
        }
        if (periodIndex == 3)
        {
          periodTitle = model.Period4Title;
        }
      }

      return periodTitle;
    }
    #endregion

    }

  /// <summary>
  /// A serializable closed generic type with no members beyond the base.
  /// </summary>
  [Serializable]
  public class ReceivablesAgeingSummaryDataViewProperties : ReceivablesBaseDataViewProperties<RFReceivablesAgeingSummaryDataModel>
  {

  }
}
