/*
 * Builds the aged receivables detail report view. Each data load reads the as-of date and the
 * current filter settings, asks RFDataViewModelFactory for the rows, and wraps them in an
 * ObservableCollection. Filter objects, ribbon views and view properties are created on first
 * access and then reused, so the ASOFDATE and SELECTEDCARDS report parameters are read into them
 * only at creation. GetDataParameters copies the date filter's value back into ASOFDATE, and
 * GetDataModels then reads it. Sorting adds customer name as the leading key when a user sort
 * lacks it, and a filter-change handler can hide the footer total in multi-currency mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
  public class ReceivablesAgeingDetailDataViewModel : ReceivablesBaseDataViewModel<RFReceivablesAgeingDetailDataModel>
  {
    private ReceivablesAgeingDetailDataViewProperties _dataViewProperties;

    /// <summary>
    /// This parameterless constructor does not subscribe to DataFiltersChanged, so the footer-total
    /// rule in OnDataFiltersChanged never runs for instances built this way.
    /// </summary>
    public ReceivablesAgeingDetailDataViewModel()
    {
    }

    public ReceivablesAgeingDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
      : base(context, dataParameters)
    {
      // The subscription makes the footer-total visibility get re-evaluated every time the filters
      // change.
      DataFiltersChanged += OnDataFiltersChanged;

      // The value is discarded; the read only makes the getter run during construction, before
      // DateFilter later passes the same property to InitialiseDate.
      var _ = this.PresumeReportIsSampling;
    }

    private void OnDataFiltersChanged(object sender, EventArgs e)
    {
      // Outside multi-currency mode HideFooterTotal is left as it is. Inside it, the total is
      // hidden exactly while amounts are shown in their original currencies: switching to original
      // currency sets it to true, and switching back sets it to false.
      if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
        this.DataViewProperties.HideFooterTotal = this.FilterPropertyProvider.IsUsingOriginalCurrency;
    }

    public override ReceivablesBaseDataViewProperties<RFReceivablesAgeingDetailDataModel> DataViewProperties
    {
      get
      {
        // The properties object is created on first read, and the same instance is returned
        // afterwards.
        return _dataViewProperties ?? (_dataViewProperties = new ReceivablesAgeingDetailDataViewProperties());
      }
    }

    protected override ObservableCollection<RFReceivablesAgeingDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
    {
      // A null collection, or one without ASOFDATE, triggers GetDataParameters, which stores the
      // date filter's as-of date as ASOFDATE. The next line reads that stored report parameter,
      // not the argument.
      if (dataParameters == null || !((Dictionary<string, object>) dataParameters).ContainsKey("ASOFDATE"))
        dataParameters = GetDataParameters();

      // Today's client date is used only if ASOFDATE is still absent.
      var asofDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
      var useInvoiceTerms = FilterPropertyProvider.UseInvoiceTerms;
      var includeZero = FilterPropertyProvider.IncludeZeroBalance;

      // The card selection is seeded once from SELECTEDCARDS and is passed through even when it is
      // null.
      return new ObservableCollection<RFReceivablesAgeingDetailDataModel>(DataModelsService.RFDataViewModelFactory.GetReceivablesAgeingDetailDataModels(asofDate, useInvoiceTerms, includeZero, FilterPropertyProvider.CardFilters));
    }

    private IReportPreFiltersView _preFiltersBase;

    /// <summary>
    /// Replaces the cached pre-filter view. Passing null makes the next read of
    /// ReportPreFiltersView build the default customer-selection pre-filter again.
    /// </summary>
    public void SetReportPreFiltersView(IReportPreFiltersView prefFilterView)
    {
      _preFiltersBase = prefFilterView;
    }

    public override IReportPreFiltersView ReportPreFiltersView
    {
      get
      {
        return _preFiltersBase ??
               (_preFiltersBase =
                 new FilterViews.Common.AsOfSDateWithCustomerSelectionPreFilter(this));
      }
    }
    public override RFDataParameterCollection GetDataParameters()
    {
        // Reading DateFilter can create it here, initialised from the stored ASOFDATE or today's
        // date, so on a first call the value written back matches what was already there.
        SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
        return base.DataParameters;
    }

    protected override void OnSorting()
    {
      // For example, a user sort on Date alone becomes CardName, Date. A sort that already
      // contains CardName anywhere is left unchanged, even when CardName is not first.
      if (DataCollectionView.SortDescriptions.Count > 0)
      {
        // if this is not sorted by CardName, add the CardName sorting to the 1st item.
        if (!DataCollectionView.SortDescriptions.Any(s => (s.PropertyName == "CardName")))
        {
          DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CardName", ListSortDirection.Ascending));
        }
      }
      else
      {
        DefaultSortingWhenNoSorting();
      }
    }

    public override SortDescriptionCollection GetDefaultSorting()
    {
      // The keys apply in this order of precedence: customer name, open status, date, invoice, all
      // ascending.
      var defaultAgedAccountsDetailSorting = new SortDescriptionCollection();

      var customerNameSortDescription = new SortDescription("CardName", ListSortDirection.Ascending);
      var invoiceStatusSortDescription = new SortDescription("OpenStatus", ListSortDirection.Ascending);
      var dateSortDescription = new SortDescription("Date", ListSortDirection.Ascending);
      var invoiceSortDescription = new SortDescription("Invoice", ListSortDirection.Ascending);

      defaultAgedAccountsDetailSorting.Add(customerNameSortDescription);
      defaultAgedAccountsDetailSorting.Add(invoiceStatusSortDescription);
      defaultAgedAccountsDetailSorting.Add(dateSortDescription);
      defaultAgedAccountsDetailSorting.Add(invoiceSortDescription);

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

               // The filter is built only once, so later changes to the ASOFDATE parameter do not
               // re-initialise an existing filter.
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
          // DateRangeFilterView returns DateFilter, so this cast succeeds unless a subclass
          // overrides DateRangeFilterView with another control type.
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
      // The filter properties are reset before the base reset runs.
      FilterPropertyProvider.ResetFilters();
      base.ResetFilters();
    }

    private IReceivablesBaseFilterProperties _receivablesFilterProperties;

    public override IReceivablesBaseFilterProperties FilterPropertyProvider
    {
      get
      {
        // SELECTEDCARDS is read only when the provider is first built. If the parameter is absent,
        // CardFilters gets the default of null.
        if (_receivablesFilterProperties == null)
        {
          _receivablesFilterProperties = new ReceivablesBaseFilterProperties<RFReceivablesAgeingDetailDataModel>();
          _receivablesFilterProperties.CardFilters = GetReportParameter("SELECTEDCARDS", default(IEnumerable<int>));
        }

        return _receivablesFilterProperties;
      }
    }

    private ReceivablesBaseAdditionalFilters<RFReceivablesAgeingDetailDataModel> _AdditionalFiltersView;

        public override IReportAdditionalFiltersView AdditionalFiltersView
    {
      get
      {
        return _AdditionalFiltersView ??
               (_AdditionalFiltersView = new ReceivablesBaseAdditionalFilters<RFReceivablesAgeingDetailDataModel>(this));
      }
    }

    #region SummaryView

    /// <summary>
    /// Returns the title of ageing period 0 to 3 from the current row of DataCollectionView; for
    /// example, index 2 gives Period3Title. Any other index, a null view, or a current item that is
    /// not a detail model gives an empty string.
    /// </summary>
    public string GetPeriodTitle(int periodIndex)
    {
      string periodTitle = string.Empty;
      if (DataCollectionView != null)
      {
        var model = DataCollectionView.CurrentItem as RFReceivablesAgeingDetailDataModel;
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
  /// A serializable closed generic type that adds no members of its own.
  /// </summary>
  [Serializable]
  public class ReceivablesAgeingDetailDataViewProperties : ReceivablesBaseDataViewProperties<RFReceivablesAgeingDetailDataModel>
  {

  }
}
