/*
 * Backs a customer sales report that spans several fiscal periods. A lazily built fiscal-period
 * range filter holds the selected dates, and StartDate and EndDate read them from it.
 * GetDataParameters writes those dates into the report parameters as FROMDATE and TODATE, and
 * GetDataModels reads them back to load rows from the factory. StartPeriod and EndPeriod turn the
 * same dates into fiscal period numbers, which the filter properties use to pick a window of
 * period values. The ribbon views and the filter provider are each built on first access with this
 * view model and cached.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class CustomerAnalyseSalesMultiPeriodDataViewModel : AnalyseSalesBaseDataViewModel<RFCustomerAnalyseSalesMultiPeriodDataModel>
    {
        private ReportFiscalPeriodRangeFilter _DateFilter;
        private CustomerAnalyseSalesBaseFilterRibbonView _primaryFilterView;
        private IAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
        private AnalyseSalesBaseAdditionalFilters<RFCustomerAnalyseSalesMultiPeriodDataModel> _AdditionalFiltersView;
        public CustomerAnalyseSalesMultiPeriodDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            bool pss = this.PresumeReportIsSampling;
        }
        protected override ObservableCollection<RFCustomerAnalyseSalesMultiPeriodDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When either date key is absent, the filter's current dates are first written into
            // the stored report parameters, so the reads below find them.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
            }

            // A missing parameter falls back to the client's today, so with no stored dates both
            // ends become the same day and the range covers one day.
            DateTime from = GetReportParameter("FROMDATE", DateUtility.TodayForClient());
            DateTime to = GetReportParameter("TODATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFCustomerAnalyseSalesMultiPeriodDataModel>(RFDataViewModelFactory.GetCustomerAnalyseSalesMultiPeriodViewModels(from, to));
        }
        public override RFDataParameterCollection GetDataParameters()
        {
            // StartDate goes through DateFilter, which on first access is built from the stored
            // FROMDATE and TODATE values. The first call can therefore write back the same dates
            // it just read.
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            return DataParameters;
        }
        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }        
        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get 
            {
                // Built once. Its starting range comes from the stored parameters, or today when
                // none are stored, and later changes are read through From and To.
                if (_DateFilter == null)
                {
                    DateTime from = GetReportParameter("FROMDATE", DateUtility.TodayForClient());
                    DateTime to = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    // The filter is limited to the default transaction range and the current year.
                    IList<DateRestrictionType> types = new List<DateRestrictionType>();
                    types.Add(DateRestrictionType.DefaultTransaction);
                    types.Add(DateRestrictionType.CurrentYear);
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, true, true, from, to, PresumeReportIsSampling, true);
                    _DateFilter.DateRestrictions = types;
                    _DateFilter.OverridedFinacialYearText = "Analyse Sales for:";
                }
                return _DateFilter;
            }
        }
        public DateTime StartDate
        {
            get
            {
                return DateFilter.From;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return DateFilter.To;
            }
        }

        public  int StartPeriod
        {
            get
            {
                // The fiscal period is found from the last fiscal month and the current financial
                // year. The year output is discarded, so only the period number is returned.
                int period;
                int year;
                DateUtility.GetFinancialYearAndPeriod(StartDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out year, out period);
                return period;
            }
        }
        public  int EndPeriod
        {
            get
            {
                int period;
                int year;
                DateUtility.GetFinancialYearAndPeriod(EndDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out year, out period);
                return period;
            }
        }

        public int SelectedFinancialYear
        {
            get
            {
                return DateFilter.SelectedFinancialYear;
            }
        }
        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first request and then reused, so every caller shares one ribbon view
                // bound to this view model.
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new CustomerAnalyseSalesBaseFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }
        public override IAnalyseSalesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_analyseSaleFilterProperties == null)
                {
                    // Handing over this view model lets the filter provider read StartPeriod and
                    // EndPeriod when it builds its predicate.
                    _analyseSaleFilterProperties = new CustomerAnalyseSalesMultiPeriodFilterProperties(this);
                }
                return _analyseSaleFilterProperties;
            }
        }
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new AnalyseSalesBaseAdditionalFilters<RFCustomerAnalyseSalesMultiPeriodDataModel>(this);
                }
                return _AdditionalFiltersView;
            }
        }
        public string GetCustomListTitle(int customListIndex)
        {
            // The label is looked up under the customer list type, and only its list name is
            // returned.
            return RFDataViewModelFactory.GetCustomLabel((int)RFCustomListType.Customer, customListIndex).ListName;
        }
        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel((int)RFCustomListType.Customer, fieldIndex);
        }
    }
}
