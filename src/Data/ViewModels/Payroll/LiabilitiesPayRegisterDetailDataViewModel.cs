/*
 * Builds the liabilities pay register detail report for a date range. GetDataParameters copies the
 * period and dates from the ribbon date filter into the report parameters, and GetDataModels reads
 * FROMDATE and TODATE back, with defaults, to fetch rows from RFDataViewModelFactory. Rows sort by
 * category type, category name, employee, date paid and event id, and OnSorting puts the two
 * category keys in front of a user sort unless they are already present. A separate
 * filter-properties class narrows rows to one payroll category type, where Tax also lets Help and
 * Medicare rows through.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class LiabilitiesPayRegisterDetailDataViewModel : ReportDataViewModel<RFLiabilitiesPayRegisterDetailDataModel>
    {
        #region :: Constructor ::

        /// <summary>
        /// Starts with an "All" entry under key 0, the value that the filter properties below treat
        /// as "no type filter". The constructor appends the shared category type entries after it,
        /// so "All" stays first in each instance's list.
        /// </summary>
        public readonly List<CategoryTypeItem> TypeDescriptionDictionary =
            new List<CategoryTypeItem>()
            {
                new CategoryTypeItem()
                {
                    Key=0,
                    Value="All"
                }
            };

        public LiabilitiesPayRegisterDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
            // Field initialisers run before the constructor body, so the shared entries are added
            // after "All" and not before it. AddRange fills this instance's list and leaves the
            // source list as it is.
            TypeDescriptionDictionary.AddRange(PayrollLiabilityByCategoryDataViewModel.TypeDescriptionDictionary);
        }

        #endregion

        #region :: Overriden Implementation ::

        protected override ObservableCollection<RFLiabilitiesPayRegisterDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A null collection returns null without loading. The dates are not read from this
            // argument; they come through the FromDate and ToDate getters.
            if (dataParameters != null)
            {
                if (FromDate.HasValue && ToDate != null)
                {
                    // With no parameters set, FromDate falls back to the first day of the current
                    // month (client time) and ToDate to today passed through
                    // SetTimeForDateToFilter.
                    var data = RFDataViewModelFactory.GetRFPayLiabilitiesPayRegisterDetail(this.FromDate.Value, this.ToDate.Value);
                    if (data != null)
                        return new ObservableCollection<RFLiabilitiesPayRegisterDetailDataModel>(data);
                }
            }
            // Reached when no parameter collection was given or the factory returned null.
            return null;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Writes the ribbon selection back into the report parameters so that the next
            // GetDataModels call sees it through FromDate and ToDate. The first read of
            // DateRangeFilter builds the filter from the current parameters.
            SetReportParameter("PERIOD", DateRangeFilter.Period);
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);

            return DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // A new collection is built on each call. The first two keys match the ones OnSorting
            // puts in front of user sorts.
            return new SortDescriptionCollection()
            {
                new SortDescription("PayrollCategory.CategoryTypeDesc", ListSortDirection.Ascending),
                new SortDescription("PayrollCategory.CategoryName", ListSortDirection.Ascending),
                new SortDescription("EmployeeName", ListSortDirection.Ascending),
                new SortDescription("DatePaid", ListSortDirection.Ascending),
                new SortDescription("EventId", ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// Example: a user sort on EmployeeName alone first gets CategoryName inserted at index 0,
        /// then CategoryTypeDesc inserted at index 0, giving [CategoryTypeDesc, CategoryName,
        /// EmployeeName]. The order of the two checks is what puts the type ahead of the name. A
        /// key the user already has stays where it is. With no sort at all, the default sorting is
        /// applied instead.
        /// </summary>
        protected override void OnSorting()
        {
            //  Always Sort By Category Name First
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "PayrollCategory.CategoryName"))
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("PayrollCategory.CategoryName", ListSortDirection.Ascending));
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "PayrollCategory.CategoryTypeDesc"))
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("PayrollCategory.CategoryTypeDesc", ListSortDirection.Ascending));
            }
            else
                DefaultSortingWhenNoSorting();
        }
        #endregion

        #region :: Report Parameters ::

        public PayrollReportPeriod Period
        {
            // Falls back to LastPeriod when no PERIOD parameter is set.
            get { return GetReportParameter<PayrollReportPeriod>("PERIOD", PayrollReportPeriod.LastPeriod); }
        }

        public DateTime? FromDate
        {
            get
            {
                return GetReportParameter<DateTime>("FROMDATE", global::VALNEVIK.Huxley.Utilities.DateUtility.GetFirstDayOfThisMonth(global::VALNEVIK.Huxley.Utilities.DateUtility.NowForClient()));
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return GetReportParameter<DateTime>("TODATE", global::VALNEVIK.Huxley.Utilities.DateUtility.SetTimeForDateToFilter(global::VALNEVIK.Huxley.Utilities.DateUtility.TodayForClient()));
            }
        }
        #endregion

        #region :: Group Views ::

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        private ReportPayrollPeriodRangeFilter _dateRangeFilter;

        public ReportPayrollPeriodRangeFilter DateRangeFilter
        {
            get
            {
                // Built once, from the parameters present on first access. Later parameter changes
                // do not rebuild it; from then on it is the source that GetDataParameters reads.
                if (_dateRangeFilter == null)
                {
                    // Sampling is turned off here, unlike the shared base class; the dates are set
                    // directly.
                    _dateRangeFilter = new ReportPayrollPeriodRangeFilter(this, Period, FromDate, ToDate, isReportSampling: false, isSetDateDirectly: true);
                    _dateRangeFilter.InitialiseDateRanges(FromDate, ToDate, isReportSampling: false);
                }
                return _dateRangeFilter;
            }
        }

        // Payroll Category Types Filter View - Primary Filter Panel
        private LiabilitiesPayRegisterPayrollCategoryTypesFilterRibbonView _primaryFilterView;

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            // Created on first access with this view model as its owner and reused after that.
            get { return this._primaryFilterView ?? (this._primaryFilterView = new LiabilitiesPayRegisterPayrollCategoryTypesFilterRibbonView(this)); }
        }
        #endregion

        #region :: Filter Functionality ::

        /// <summary>
        /// Base filtering goes through the same lazily created FilterProperties instance that the
        /// ribbon view and ResetFilters use.
        /// </summary>
        public override ReportFilterProperties<RFLiabilitiesPayRegisterDetailDataModel> BaseFilterProperties => FilterProperties;

        private LiabilitiesPayRegisterDetailFilterProperties _filterProperties;

        public LiabilitiesPayRegisterDetailFilterProperties FilterProperties => _filterProperties ?? (_filterProperties = new LiabilitiesPayRegisterDetailFilterProperties());

        public override void ResetFilters()
        {
            // Clears this report's category type selection before the base reset runs.
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }
        #endregion
    }

    [Serializable]
    public class LiabilitiesPayRegisterDetailFilterProperties : ReportFilterProperties<RFLiabilitiesPayRegisterDetailDataModel>
    {
        #region :: Constructors ::

        public LiabilitiesPayRegisterDetailFilterProperties()
        {
            // 0 stands for no category type selected, so a new instance filters nothing.
            MarkedPayrollCategoryType = 0;
        }
        #endregion

        #region :: Filter Management ::

        public override bool HasFilters => MarkedPayrollCategoryType != 0;

        public override void ResetFilters()
        {
            MarkedPayrollCategoryType = 0;
        }
        #endregion

        #region :: Methods ::

        protected override Expression<Func<RFLiabilitiesPayRegisterDetailDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate so that clauses can be added with And. When no
            // type is selected, every row passes.
            Expression<Func<RFLiabilitiesPayRegisterDetailDataModel, bool>> filter = PredicateBuilder.True<RFLiabilitiesPayRegisterDetailDataModel>();
            
            if (MarkedPayrollCategoryType != 0)
            {
                // Tax acts as a group. Example: with Tax marked, a row whose category type is
                // Medicare passes. Any other marked type matches only rows of exactly that type,
                // compared as integers.
                if (MarkedPayrollCategoryType == PayrollCategoryType.Tax)
                    filter = filter.And(t => (int)t.PayrollCategory.CategoryType == (int)PayrollCategoryType.Tax || (int)t.PayrollCategory.CategoryType == (int)PayrollCategoryType.Help || (int)t.PayrollCategory.CategoryType == (int)PayrollCategoryType.Medicare);
                else
                    filter = filter.And(t => (int)t.PayrollCategory.CategoryType == (int)MarkedPayrollCategoryType);
            }

            return filter;
        }
        #endregion

        #region :: Properties ::

        public PayrollCategoryType MarkedPayrollCategoryType { get; set; }
        #endregion
    }
}
