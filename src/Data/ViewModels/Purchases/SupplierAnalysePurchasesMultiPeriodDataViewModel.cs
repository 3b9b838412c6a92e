/*
 * Supplies the supplier multi-period purchase analysis report and its zero-balance filter. A
 * fiscal-period date filter, seeded from the FROMDATE and TODATE report parameters, holds the
 * chosen range. GetDataParameters writes that range back through SetReportParameter, and
 * GetDataModels reads the two dates and passes them to RFDataViewModelFactory for the rows.
 * StartPeriod and EndPeriod turn the range ends into financial-period numbers. The filter
 * properties class uses those numbers to test only the selected slots of each row's Periods
 * sequence.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.SaleOrder;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.Utilities.Sorting;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public class SupplierAnalysePurchasesMultiPeriodDataViewModel : AnalysePurchasesBaseDataViewModel<RFSupplierAnalysePurchasesMultiPeriodDataModel>
    {
        ReportFiscalPeriodRangeFilter _DateFilter;
        SupplierAnalysePurchasesBaseFilterRibbonView _primaryFilterView;

        IAnalysePurchasesBaseFilterProperties _analysePurchaseFilterProperties;
        AnalysePurchasesBaseAdditionalFilters<RFSupplierAnalysePurchasesMultiPeriodDataModel> _AdditionalFiltersView;

        public SupplierAnalysePurchasesMultiPeriodDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool isSampling = PresumeReportIsSampling;
        }


        protected override ObservableCollection<RFSupplierAnalysePurchasesMultiPeriodDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When either date key is missing, GetDataParameters stores the filter's From and To
            // as report parameters before the reads below. The reads go through
            // GetReportParameter, with the client's today as fallback, rather than through the
            // local collection.
            if (dataParameters == null || !dataParameters.ContainsKey(ReportParamKeys.FROMDATE)
                || !dataParameters.ContainsKey(ReportParamKeys.TODATE))
            {
                dataParameters = GetDataParameters();
            }

            DateTime fromDate = this.GetReportParameter(ReportParamKeys.FROMDATE, DateUtility.TodayForClient());
            DateTime toDate = this.GetReportParameter(ReportParamKeys.TODATE, DateUtility.TodayForClient());

            return new ObservableCollection<RFSupplierAnalysePurchasesMultiPeriodDataModel>(RFDataViewModelFactory.GetSupplierAnalysePurchasesMultiPeriodViewModels(fromDate, toDate));
        }

        public override VALNEVIK.Huxley.RF.API.Core.ViewModels.RFDataParameterCollection GetDataParameters()
        {
            // Unlike the FY comparison report, this writes into the DataParameters collection and
            // returns that collection rather than building a new one.
            SetReportParameter(ReportParamKeys.FROMDATE, StartDate);
            SetReportParameter(ReportParamKeys.TODATE, EndDate);

            return this.DataParameters;
        }

        #region DateRange View

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateFilter;
            }
        }


        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                // Built once, seeded from the stored report dates or from today when they are
                // absent. A range already held in the report parameters is therefore the filter's
                // starting range.
                if (_DateFilter == null)
                {
                    DateTime startDate = this.GetReportParameter(ReportParamKeys.FROMDATE, DateUtility.TodayForClient());
                    DateTime endDate = this.GetReportParameter(ReportParamKeys.TODATE, DateUtility.TodayForClient());
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.LastNYearsAndXMonths);
                    dateRestrictions.Add(DateRestrictionType.CurrentYearPlusLastMonthCurrentYearLater);
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, true, true, startDate, endDate, this.PresumeReportIsSampling, true);
                    _DateFilter.DateRestrictions = dateRestrictions;
                    _DateFilter.OverridedFinacialYearText = "Analyse Purchases for:";  
                }
              
                return _DateFilter;
            }
           
        }

        public DateTime StartDate
        {
            get
            {
                return this.DateFilter.From;
            }
        }
        public DateTime EndDate
        {
            get
            {
                return this.DateFilter.To;
            }
        }
        public int StartPeriod
        {
            get
            {
                int finYear;
                int finPeriod;


                // Only the period number is returned; the financial year from the same call is
                // discarded.
                DateUtility.GetFinancialYearAndPeriod(this.StartDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out finYear, out finPeriod);

                return finPeriod;
            }
        }
        public int EndPeriod
        {
            get
            {
                int finYear;
                int finPeriod;


                DateUtility.GetFinancialYearAndPeriod(this.EndDate, false, RFDataViewModelFactory.LastFiscalMonth, RFDataViewModelFactory.CurrentFinancialYear, out finYear, out finPeriod);

                return finPeriod;
            }
        }

        public int SelectedFinancialYear
        {
            get
            {
                return this.DateFilter.SelectedFinancialYear;
            }
        }

        #endregion

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new SupplierAnalysePurchasesBaseFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        public override IAnalysePurchasesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_analysePurchaseFilterProperties == null)
                {
                    // This view model is passed in so that BuildFilters can read StartPeriod and
                    // EndPeriod when the filter is built.
                    _analysePurchaseFilterProperties = new SupplierAnalysePurchasesMultiPeriodFilterProperties(this);
                }

                return _analysePurchaseFilterProperties;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_AdditionalFiltersView == null)
                {
                    _AdditionalFiltersView = new AnalysePurchasesBaseAdditionalFilters<RFSupplierAnalysePurchasesMultiPeriodDataModel>(this);
                }

                return _AdditionalFiltersView;
            }
        }

        /// <summary>
        /// Returns the custom list label for the list at customListIndex.
        /// </summary>
        /// <param name="customListIndex">The index of the list to be returned.</param>
        /// <returns></returns>
        public string GetCustomListTitle(int customListIndex)
        {
            // The first argument is fixed at 3 in both label lookups; the index is passed through
            // unchanged.
            return RFDataViewModelFactory.GetCustomLabel(3, customListIndex).ListName;
        }

        /// <summary>
        /// Returns the custom field label for the field at fieldIndex.
        /// </summary>
        /// <param name="fieldIndex">The index of the field to be returned.</param>
        /// <returns></returns>
        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel(3, fieldIndex);
        }
    }

    /// <summary>
    /// Adds to the base filter a test that drops rows whose selected periods are all zero, unless
    /// IncludeZeroBalance is set.
    /// </summary>
    [Serializable]
    public class SupplierAnalysePurchasesMultiPeriodFilterProperties : AnalysePurchasesBaseFilterProperties<RFSupplierAnalysePurchasesMultiPeriodDataModel>
    {
        /// <summary>
        /// The view model is left out of serialization, so a deserialized copy holds null in this
        /// field.
        /// </summary>
        [NonSerialized]
        private SupplierAnalysePurchasesMultiPeriodDataViewModel DataViewModel;
        
        public SupplierAnalysePurchasesMultiPeriodFilterProperties(SupplierAnalysePurchasesMultiPeriodDataViewModel dataViewModel)
        {
            this.DataViewModel = dataViewModel;
        }
       

        protected override Expression<Func<RFSupplierAnalysePurchasesMultiPeriodDataModel, bool>> BuildFilters()
        {
            // The base conditions always apply. The period test is joined to them with And, so a
            // row must pass both.
            Expression<Func<RFSupplierAnalysePurchasesMultiPeriodDataModel, bool>> baseFilter = base.BuildFilters();

            if (!IncludeZeroBalance)
            {
                // Period numbers become a zero-based window. Example: StartPeriod 3 and EndPeriod
                // 5 give skipCount 2 and takeLength 3, so positions 2, 3 and 4 are tested. If
                // EndPeriod is below StartPeriod, takeLength is zero or less, Take yields nothing,
                // and Any rejects every row.
                int skipCount = DataViewModel.StartPeriod - 1;
                // Computing both values into locals fixes them when the filter is built. The
                // expression captures these integers rather than reading the view model each time
                // it is evaluated.
                int takeLength = DataViewModel.EndPeriod - DataViewModel.StartPeriod + 1;
                // A row is kept when at least one value in the window is non-zero. Zero in every
                // selected period, or a window lying past the end of Periods, removes it.
                baseFilter = baseFilter.And(a => a.Periods.Skip(skipCount).Take(takeLength)
                                                            .Any(v => v != 0m));
            }

            return baseFilter;
        }
    }
}
