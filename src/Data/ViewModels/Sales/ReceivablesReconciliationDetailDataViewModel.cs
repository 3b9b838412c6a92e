/*
 * Builds the receivables reconciliation detail report view on the reconciliation base view model,
 * loading RFReceivablesReconciliationDetailDataModel rows through
 * GetReceivablesReconciliationDetailDataModels. A load first makes sure ASOFDATE is set from the
 * lazily created date filter. It then passes that date, the invoice-terms flag and the
 * zero-balance flag to the factory. Pre-filter, ribbon, additional-filter and view-property
 * objects are created on first access and cached. Sorting keeps customer name as a key and
 * defaults to customer, open status, date and invoice, while a filter-change handler may hide the
 * footer total in multi-currency mode.
 */
using System;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Microsoft.Windows.Controls.Ribbon;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
  public class ReceivablesReconciliationDetailDataViewModel : ReceivablesReconciliationBaseDataViewModel<RFReceivablesReconciliationDetailDataModel>
  {
    /// <summary>
    /// The field is typed as the concrete pre-filter and this class has no setter for it, so the
    /// pre-filter is always the default one built on first read.
    /// </summary>
    private FilterViews.Common.AsOfSDateWithCustomerSelectionPreFilter _preFiltersBase;

        /// <summary>
        /// This is the only constructor, so every instance subscribes to DataFiltersChanged.
        /// </summary>
        public ReceivablesReconciliationDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
      : base(context, dataParameters)
    {
      DataFiltersChanged += OnDataFiltersChanged;

      // The value is discarded; the read only runs the getter during construction.
      var _ = this.PresumeReportIsSampling;
    }

    protected override ObservableCollection<RFReceivablesReconciliationDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
    {
      // GetDataParameters runs only when ASOFDATE is missing, and it writes the date filter's
      // as-of date into the report parameters. The next line reads that stored value rather than
      // the argument.
      if (dataParameters == null || !((Dictionary<string, object>) dataParameters).ContainsKey("ASOFDATE"))
        dataParameters = GetDataParameters();

      // Today's client date is used only if ASOFDATE is still not stored.
      var asofDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
      var useInvoiceTerms = FilterPropertyProvider.UseInvoiceTerms;
      var includeZero = FilterPropertyProvider.IncludeZeroBalance;

      // The factory receives three inputs: the date, the invoice-terms flag and the zero-balance
      // flag. The card selection held by FilterPropertyProvider is not among them.
      return
        new ObservableCollection<RFReceivablesReconciliationDetailDataModel>(
          DataModelsService.RFDataViewModelFactory.GetReceivablesReconciliationDetailDataModels(
            asofDate,
            useInvoiceTerms,
            includeZero));
    }

    public override RFDataParameterCollection GetDataParameters()
    {
      // Reading DateFilter can create the filter here, seeded from the existing ASOFDATE or
      // today's date.
      SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
        return base.DataParameters;
    }

    

    protected override void OnSorting()
    {
      // For example, a user sort on Invoice becomes CardName, Invoice. If CardName is already
      // present in any position, the sort is left as it is. An empty sort falls back to the
      // default sorting.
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
      // The keys take precedence in this order, all ascending: customer name, open status, date,
      // invoice.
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

     public override IReportPreFiltersView ReportPreFiltersView
    {
      get
      {
        return
          _preFiltersBase ??
          (_preFiltersBase = new FilterViews.Common.AsOfSDateWithCustomerSelectionPreFilter(this));
      }
    }
    
    public FilterViews.Common.ReportAsOfDateFilter DateFilter
    {
      get
      {

               // The filter is built once, and later ASOFDATE changes do not re-initialise an
               // existing filter.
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
          // The cast works because DateRangeFilterView returns DateFilter, unless a subclass
          // overrides it with another control type.
          get { return ((VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.ReportAsOfDateFilter)this.DateRangeFilterView).AsOfDate; }
        }

    private ReceivablesReconciliationBaseFilterRibbonView _primaryFilterView;

    public override IRibbonControl PrimaryFiltersRibbonView
    {
      get
      {
        return
          _primaryFilterView ??

          (_primaryFilterView = new ReceivablesReconciliationBaseFilterRibbonView(this));
      }
    }

    public override void ResetFilters()
    {
      // The provider is reset before the base class reset.
      FilterPropertyProvider.ResetFilters();
      base.ResetFilters();
    }

    private IReceivablesReconciliationBaseFilterProperties _receivablesFilterProperties;

    public override IReceivablesReconciliationBaseFilterProperties FilterPropertyProvider
    {
      get
      {
        if (_receivablesFilterProperties == null)
        {
          // The object initializer seeds CardFilters from SELECTEDCARDS only at creation; the
          // value is null when the parameter is absent.
          _receivablesFilterProperties = new ReceivablesReconciliationBaseFilterProperties<RFReceivablesReconciliationDetailDataModel>
          {
            CardFilters = GetReportParameter("SELECTEDCARDS", default(IEnumerable<int>))
          };
        }

        return _receivablesFilterProperties;
      }
    }

    #region data view
    private void OnDataFiltersChanged(object sender, EventArgs e)
    {
      // IsUsingOriginalCurrency is read through IReceivablesBaseFilterProperties. The explicit
      // cast throws InvalidCastException if the provider object does not implement that interface.
      // Without multi-currency, HideFooterTotal is not touched.
      if (DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
        this.DataViewProperties.HideFooterTotal = ((IReceivablesBaseFilterProperties)this.FilterPropertyProvider).IsUsingOriginalCurrency;
    }

    private ReceivablesReconciliationDetailDataViewProperties _dataViewProperties;


    public override ReceivablesReconciliationBaseDataViewProperties
      <RFReceivablesReconciliationDetailDataModel> DataViewProperties
    {
      get
      {
        if (_dataViewProperties == null)
        {
          // The properties object is created on first read and reused afterwards.
          _dataViewProperties = new ReceivablesReconciliationDetailDataViewProperties();
        }
        return _dataViewProperties;
      }
    }

    private ReceivablesReconciliationBaseAdditionalFilters<RFReceivablesReconciliationDetailDataModel> _AdditionalFiltersView;

    public override IReportAdditionalFiltersView AdditionalFiltersView
    {
      get
      {
        // The additional-filters view is built on first access with this view model as its owner.
        return _AdditionalFiltersView ??
               (_AdditionalFiltersView = new ReceivablesReconciliationBaseAdditionalFilters<RFReceivablesReconciliationDetailDataModel>(this));
      }
    }

    #endregion

    #region SummaryView

    /// <summary>
    /// Returns Period1Title to Period4Title of the current reconciliation row for index 0 to 3; for
    /// example, index 3 gives Period4Title. Any other index, a null view, or a current item of
    /// another type gives an empty string.
    /// </summary>
    public string GetPeriodTitle(int periodIndex)
    {
      string periodTitle = string.Empty;
      if (DataCollectionView != null)
      {
        var model = DataCollectionView.CurrentItem as RFReceivablesReconciliationDetailDataModel;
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
  /// A serializable closed generic type with no members of its own.
  /// </summary>
  [Serializable]
  public class ReceivablesReconciliationDetailDataViewProperties : ReceivablesReconciliationBaseDataViewProperties<RFReceivablesReconciliationDetailDataModel>
  {

  }
}
