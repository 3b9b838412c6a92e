/*
 * Drives the general ledger summary report with lazily created ribbon and pre-filter views, as the
 * detail report does. GetDataModels ensures FROMDATE, TODATE and 13OPTION are stored, then fetches
 * rows from the factory by date range and period option only. Account and activity filtering is
 * left to the predicate built by GeneralLedgerSummaryFilterProperties, which is exposed as
 * BaseFilterProperties. No running balance is computed here.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
  public class GeneralLedgerSummaryDataViewModel : ReportDataViewModel<RFGeneralLedgerSummaryDataModel>
    {
        private GeneralLedgerSummaryFilterRibbonView _primaryFilterView;
        private ReportDateRangeFilter _DateRangeFilter;
        private ReportDateRangeWithAccountCombo _preFilters;
        private GeneralLedgerSummaryFilterProperties _generalLedgerSummaryFilterProperties;

        public GeneralLedgerSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
        {
        }

        protected override ObservableCollection<RFGeneralLedgerSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If any of the three keys is missing, GetDataParameters writes all three from the
            // filter views. The reassigned local is not read again; the values below come through
            // GetReportParameter.
            if (dataParameters == null ||
               !dataParameters.ContainsKey("FROMDATE") ||
               !dataParameters.ContainsKey("TODATE") ||
               !dataParameters.ContainsKey("13OPTION")) //Updates DataParemeters with default values
            {
                dataParameters = GetDataParameters();
            }

            // Start defaults to the first of the month from NowForClient, while end defaults to
            // TodayForClient.
            var startDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            var endDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            // No fallback is given, so this read relies on the check above having stored 13OPTION.
            var option = GetReportParameter<Period13Options>("13OPTION");

            return new ObservableCollection<RFGeneralLedgerSummaryDataModel>(
                RFDataViewModelFactory.GetGeneralLedgerSummaryViewModels(startDate, endDate, option));
        }

  /// <summary>
  /// Writes the current filter selection into the parameters. A first call creates the date filter
  /// and ribbon, seeding the date filter from the stored dates before overwriting them.
  /// </summary>
  public override RFDataParameterCollection GetDataParameters()
  {
      SetReportParameter("FROMDATE", DateRangeFilter.From);
      SetReportParameter("TODATE", DateRangeFilter.To);
      SetReportParameter("13OPTION", PrimaryFilter.Period13Option);

      return DataParameters;
  }

  /// <summary>
  /// Summary rows carry AccountType and FormattedAccountNumber directly, so no Account. prefix is
  /// used.
  /// </summary>
  public override SortDescriptionCollection GetDefaultSorting()
  {
      return new SortDescriptionCollection
             {
                 new SortDescription("AccountType", ListSortDirection.Ascending), 
                 new SortDescription("FormattedAccountNumber", ListSortDirection.Ascending)
             };
  }

  public override IRibbonControl PrimaryFiltersRibbonView
  {
      get { return PrimaryFilter; }
  }
  
  private GeneralLedgerSummaryFilterRibbonView PrimaryFilter
  {
      get
      {
          // Created once per view model and handed this view model.
          if (_primaryFilterView == null)
          {
              _primaryFilterView = new GeneralLedgerSummaryFilterRibbonView(this);
          }
          return _primaryFilterView;
      }
  }

  public override IRibbonControl DateRangeFilterView
  {
      get { return DateRangeFilter; }
  }

  private ReportDateRangeFilter DateRangeFilter
  {
      get
        {
            // On first access, the filter is seeded from stored dates or month-to-date defaults,
            // restricted to month ends, and given the sampling flag. Later calls reuse the
            // instance.
            if (_DateRangeFilter == null)
            {
                var startDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                var endDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                IList<DateRestrictionType> datesRestrictions = new List<DateRestrictionType>();
                datesRestrictions.Add(DateRestrictionType.EndOfMonth);
                _DateRangeFilter = new ReportDateRangeFilter(this);
                _DateRangeFilter.DateRestrictions = datesRestrictions;
                _DateRangeFilter.InitialiseDateRanges(startDate, endDate, PresumeReportIsSampling);
            }
            return _DateRangeFilter;
            
        }
    }

    public DateTime? StartDate
    {
        get { return DateRangeFilter.From; }
    }

    public DateTime? EndDate
    {
        get { return DateRangeFilter.To; }
    }

    public Period13Options P13Option
    {
        get { return PrimaryFilter.Period13Option; }
    }

    //Kept to Override Base Class
    public override ReportFilterProperties<RFGeneralLedgerSummaryDataModel> BaseFilterProperties
    {
        get
        {
            return FilterPropertyProvider;
        }
    }

    public override IReportPreFiltersView ReportPreFiltersView
    {
        get
        {
            if (_preFilters == null)
            {
                _preFilters = new ReportDateRangeWithAccountCombo(this)
                {
                    DateRestrictions = new List<DateRestrictionType> { DateRestrictionType.EndOfMonth }
                };
                // Adds an accounts filter named ExcludeCurrentYearEarningAccount with the value
                // true, as the detail report does.
                _preFilters.AddAccountsFilter("ExcludeCurrentYearEarningAccount", true);
            }
            return _preFilters;
        }
    }

    public GeneralLedgerSummaryFilterProperties FilterPropertyProvider
    {
        get {
            // Built once from the SELECTEDACCOUNTS parameter; later parameter changes do not
            // affect it.
            return _generalLedgerSummaryFilterProperties ??
                    (
                        _generalLedgerSummaryFilterProperties = new GeneralLedgerSummaryFilterProperties
                                                                {
                                                                AccountFilters = GetReportParameter<IEnumerable<int>>("SELECTEDACCOUNTS")
                                                                }
                    );
        }
    }
  }
}
