/*
 * Drives the payroll category transactions report. A date range filter, built from FROMDATE and
 * TODATE with fallbacks of the first of the current month and today, supplies the range that
 * GetDataParameters writes back into the parameters. GetDataModels reads that range and fetches
 * transactions from the data factory. The ribbon view, additional filters window, pre-filter view,
 * date filter and filter properties are each created on first access and cached in fields. The
 * filter properties are seeded with job IDs from the SELECTEDJOBS parameter. Sorting always puts
 * the category description first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{


    public class PayrollCategoryTransactionsDataViewModel: ReportDataViewModel<RFPayrollCategoryTransactionDataModel>
    {
        private PayrollCategoryTransactionsFilterRibbonView _primaryFilterView;

        private PayrollCategoryTransactionAditionalFilter _additionalFilterView;

        private PayrollCategoryTransactionsFilterProperties _filterProperties;

        private IReportPreFiltersView _preFilters;
        /// <summary>
        /// Holds the range filter whose From and To values become the FROMDATE and TODATE
        /// parameters.
        /// </summary>
        private ReportDateRangeFilter _dateFilter;   

        public PayrollCategoryTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
        : base(context, dataParams)
        {
            // Without parameters the date filter is not set up here; it is built instead on first
            // access to DateFilter.
            if (dataParams == null)
                return;

            var startDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var endDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            // Reading DateFilter here creates the filter on first access, and it already
            // initialises itself from the same two parameters before this second call runs.
            DateFilter.InitialiseDateRanges(startDate, endDate, PresumeReportIsSampling);
        }

        /// <summary>
        /// Leaves the date filter to be created by the first read of DateFilter.
        /// </summary>
        public PayrollCategoryTransactionsDataViewModel()
        {
        }
        

        protected override ObservableCollection<RFPayrollCategoryTransactionDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Returns null unless both date keys are present, so nothing loads until
            // GetDataParameters or the caller has supplied them.
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                // Call Service/API and retrieve the Data Model from the database 
                var dataModels = RFDataViewModelFactory.GetPayrollCategoryTransactionDataModels(fromDate, toDate);

                return new ObservableCollection<RFPayrollCategoryTransactionDataModel>(dataModels);
            }
            return null;
        }


        /// <summary>
        /// Writes the date filter's current From and To values under the two keys that
        /// GetDataModels checks for.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            base.SetReportParameter("FROMDATE", DateFilter.From);
            base.SetReportParameter("TODATE", DateFilter.To);
            return base.DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new PayrollCategoryTransactionsFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override Huxley.RF.API.Reports.ViewModels.IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFilterView == null)
                {
                    _additionalFilterView = new PayrollCategoryTransactionAditionalFilter(this);
                }
                return _additionalFilterView;
            }
        }

        public override ReportFilterProperties<RFPayrollCategoryTransactionDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        /// <summary>
        /// On first read, JobIds is seeded from SELECTEDJOBS and stays null when that parameter is
        /// absent. Setting null makes the next read build a fresh instance from the parameters.
        /// </summary>
        public PayrollCategoryTransactionsFilterProperties FilterProperties
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new PayrollCategoryTransactionsFilterProperties
                    {
                        JobIds = GetReportParameter("SELECTEDJOBS", (IEnumerable<int>)null)
                    };
                }
                return _filterProperties;
            }
            set
            {
                _filterProperties = value;
            }
        }


        public override Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView ReportPreFiltersView
        {
            // Cached after creation. A value supplied through SetReportPreFiltersView takes its
            // place, and setting null there makes the next read create a new one.
            get { return _preFilters ?? (_preFilters = new ReportDateRangeWithJobCombo((Huxley.RF.API.Reports.ViewModels.IReportDataViewModel)this, true)); }
        }

        /// <summary>
        /// Setting ReportPreFiltersView for test purpose only.
        /// </summary>
        public void SetReportPreFiltersView(Huxley.RF.API.Reports.ViewModels.IReportPreFiltersView value)
        {
            _preFilters = value;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        /// <summary>
        /// Built only once, seeded from the FROMDATE and TODATE parameters or, when they are
        /// absent, from the first day of the current month and today.
        /// </summary>
        private ReportDateRangeFilter DateFilter
        {
            get
            {
                if (_dateFilter == null)
                {
                    var startDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var endDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    _dateFilter = new ReportDateRangeFilter((IReportDataViewModel)this);
                    _dateFilter.InitialiseDateRanges(startDate, endDate, PresumeReportIsSampling);
                }
                return _dateFilter;
            }
        }

        /// <summary>
        /// Reads the parameter directly, so it can differ from StartDate, which reflects the
        /// filter's current selection, until GetDataParameters copies the selection back.
        /// </summary>
        public DateTime FromDate
        {
            get { return GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient())); }
        }

        public DateTime ToDate
        {
            // The fallback date is passed through SetTimeForDateToFilter, unlike the fallbacks
            // used elsewhere in this class.
            get { return GetReportParameter("TODATE", DateUtility.SetTimeForDateToFilter(DateUtility.TodayForClient())); }
        }

        public DateTime? StartDate
        {
            get { return DateFilter.From; }
        }

        public DateTime? EndDate
        {
            get { return DateFilter.To; }
        }

        /// <summary>
        /// Keeps the category description as the primary sort key. If the user sorts by another
        /// column, the category key is inserted ahead of it, so rows stay grouped by category and
        /// the user's column orders rows within each group. If the category is already first, its
        /// direction is left unchanged.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {

                if (DataCollectionView.SortDescriptions[0].PropertyName != "PayrollCategory.CategoryDescription")
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription(
                                "PayrollCategory.CategoryDescription", ListSortDirection.Ascending
                                ));
                }
            }
            else
            {
                // With no sort descriptions present, the choice of order is left to the base
                // class.
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Example: two rows with the same category description and the same Date are ordered by
        /// IdNumber, lowest first.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
                       {
                           new SortDescription("PayrollCategory.CategoryDescription", ListSortDirection.Ascending), 
                           new SortDescription("Date", ListSortDirection.Ascending),
                           new SortDescription("IdNumber", ListSortDirection.Ascending)
                       };
        }
    }
}
