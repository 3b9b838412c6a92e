/*
 * Supplies the employee activity detail report. The view model keeps a lazily built date range
 * filter, filter properties, ribbon view and additional-filters view. It writes the chosen range
 * into FROMDATE and TODATE, and loads activity rows for that range only when both keys are
 * present. Loading also records the range in private FromDate and ToDate, which Period reads, so
 * Period stays empty until a load has run. The additional-filters window maps the four text fields
 * of the activity filter group to its view keys. The filter properties combine the employee ids
 * and those fields into one predicate over the rows.
 */
using System;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Business;
using VALNEVIK.Huxley.RF.API.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{

    public class EmployeesActivityDetailDataViewModel : ReportDataViewModel<RFEmployeesActivityDetailDataModel>
    {
        #region Private fields

        private ReportDateRangeFilter _dateRangeFilter;
        private EmployeesActivityDetailFilterProperties _filterProperties;
        private IRibbonControl _primaryFilterView;
        private EmployeeActivityDetailAdditionalFilters _additionalFiltersView;

        #endregion

        #region Constructor

        public EmployeesActivityDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
        }

        #endregion

        #region Overrides of ReportDataViewModel<TReportDataModel>

        protected override ObservableCollection<RFEmployeesActivityDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Returns null rather than an empty collection when the parameters are missing or lack
            // either date key, so no query runs until both keys have been written, for example by
            // GetDataParameters.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE")) { return null; }

            // Stores the loaded range on the view model so Period reflects the most recent load.
            FromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            ToDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            return
                new ObservableCollection<RFEmployeesActivityDetailDataModel>(
                    RFDataViewModelFactory.GetEmployeesActivityDetailViewModels((DateTime)FromDate, (DateTime)ToDate));
        }

        /// <summary>
        /// Default order groups rows by employee name, then by the payroll category type's sort
        /// order, then by category description.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
                {
                    new SortDescription("EmployeeName", ListSortDirection.Ascending),
                    new SortDescription("PayrollCategoryTypeSortOrder", ListSortDirection.Ascending),
                    new SortDescription("PayrollCategoryDescription", ListSortDirection.Ascending)
                };
        }

        /// <summary>
        /// Text appears only when both dates are set, as two short dates joined by " To " through
        /// the shared formatter. If either date is missing the result is an empty string.
        /// </summary>
        public string Period
        {
            get
            {
                if (this.FromDate.HasValue)
                {
                    if (this.ToDate.HasValue)
                        return string.Format("{0} To {1}",
                                             Formatter.Instance.ShortDate((DateTime)this.FromDate),
                                             Formatter.Instance.ShortDate((DateTime)this.ToDate));
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Set only inside GetDataModels, so both stay null before the first successful load.
        /// </summary>
        private DateTime? FromDate { get; set; }
        private DateTime? ToDate { get; set; }
        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Built once on first read and seeded from FROMDATE and TODATE. The defaults passed are
        /// the first of the client's current month and today, and PresumeReportIsSampling is passed
        /// as well. Later parameter changes do not reseed an existing instance.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // These are the two keys GetDataModels requires, so calling this before loading lets
            // the load run with the range chosen in the filter.
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);

            return DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first read with this view model and reused afterwards.
                return _primaryFilterView ?? (_primaryFilterView = new EmployeesActivityDetailFilterRibbonView(this));
            }
        }

        public override ReportFilterProperties<RFEmployeesActivityDetailDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public EmployeesActivityDetailFilterProperties FilterProperties
        {
            // Same lazy pattern. The one instance is shared with the base through
            // BaseFilterProperties and with the additional-filters window through its
            // DataViewModel.
            get { return _filterProperties ?? (_filterProperties = new EmployeesActivityDetailFilterProperties()); }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _additionalFiltersView ??
                    (_additionalFiltersView = new EmployeeActivityDetailAdditionalFilters(this));
            }
        }

        #endregion
    }

    public class EmployeeActivityDetailAdditionalFilters : AdditionalFiltersWindowViewModelBase<EmployeesActivityDetailDataViewModel, EmployeeActivityAdditionalFilterView>
    {
        #region Constructor

        public EmployeeActivityDetailAdditionalFilters(EmployeesActivityDetailDataViewModel dvm)
            : base(dvm) { }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the base class's data view model unchanged, under the same type.
        /// </summary>
        protected EmployeesActivityDetailDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel;
            }
        }

        #endregion

        #region Overrides of AdditionalFiltersWindowViewModelBase<EmployeesActivityDetailDataViewModel,EmployeeActivityAdditionalFilterView>

        /// <summary>
        /// Each entry pairs the activity filter group, one of its properties and the view's mapping
        /// key. The group is the instance BuildFilters reads, so values set through these entries
        /// reach the predicate.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var cg = this.DataViewModel.FilterProperties.EmployeeActivityFilterGroup;
            return new ResultCommittingList()
            {
                { cg, obj => obj.CustomListDesc1, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList1 },
                { cg, obj => obj.CustomListDesc2, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList2 },
                { cg, obj => obj.CustomListDesc3, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList3 },
                { cg, obj => obj.Identifier, EmployeeActivityAdditionalFilterView.MappingKeys.Identifier },
            };
        }
        #endregion
    }

    #region FILTERS
    #region Employee Activity Public Properties Filter

    [Serializable()]
    public class EmployeesActivityDetailFilterProperties : ReportFilterProperties<RFEmployeesActivityDetailDataModel>
    {
        #region Public Properties

        /// <summary>
        /// Null means no employee restriction. A non-null empty sequence matches no rows in
        /// BuildFilters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Entity, "Employees")]
        public System.Collections.Generic.IEnumerable<int> Employees { get; set; }

        private EmployeeActivityFilterGroup _employeeActivityFilterGroup;
        [ReportFilterProperty(ReportFilterType.ReportFilterGroup)]
        public EmployeeActivityFilterGroup EmployeeActivityFilterGroup
        {
            get { return _employeeActivityFilterGroup ?? (_employeeActivityFilterGroup = new EmployeeActivityFilterGroup()); }
        }

        #endregion

        #region Overrides of ReportFilterProperties<RFEmployeesActivityDetailDataModel>

        public override void ResetFilters()
        {
            // Clears the employee selection and asks the group to reset itself. The group object
            // stays in place, since its getter only creates one when the field is null.
            this.Employees = null;
            this.EmployeeActivityFilterGroup.Reset();
        }
        #endregion

        protected override System.Linq.Expressions.Expression<Func<RFEmployeesActivityDetailDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate and ANDs one clause per active filter, so with
            // nothing set every row passes.
            var filters = PredicateBuilder.True<RFEmployeesActivityDetailDataModel>();
            if (this.Employees != null)
                filters = filters.And(t => this.Employees.Contains(t.EmployeeId));

            if (this.EmployeeActivityFilterGroup != null)
            {
                // Null or empty fields add nothing. Filled ones require an exact match with the
                // row's CustomList1, CustomList2 or CustomList3.
                if (!string.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc1))
                    filters = filters.And(t => t.CustomList1 == this.EmployeeActivityFilterGroup.CustomListDesc1);
                if (!string.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc2))
                    filters = filters.And(t => t.CustomList2 == this.EmployeeActivityFilterGroup.CustomListDesc2);
                if (!string.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc3))
                    filters = filters.And(t => t.CustomList3 == this.EmployeeActivityFilterGroup.CustomListDesc3);
                // Each character of the filter must appear somewhere in the row's Identifier, with
                // order and adjacency ignored. "12" matches "2-1" but not "13", and rows with a
                // null or empty identifier are dropped.
                if (!string.IsNullOrEmpty(this.EmployeeActivityFilterGroup.Identifier))
                    filters =
                        filters.And(
                            t => !string.IsNullOrEmpty(t.Identifier) && this.EmployeeActivityFilterGroup.Identifier.All(c => t.Identifier.Contains(c)));
            }
            return filters;
        }

        #region Overrides of ReportFilterProperties<RFEmployeesActivityDetailDataModel>

        /// <summary>
        /// True only when the group exists and at least one of its four text fields holds text. The
        /// Employees selection does not enter this check.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return this.EmployeeActivityFilterGroup != null &&
                       (
                           !string.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc1) ||
                           !string.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc2) ||
                           !string.IsNullOrEmpty(this.EmployeeActivityFilterGroup.CustomListDesc3) ||
                           !string.IsNullOrEmpty(this.EmployeeActivityFilterGroup.Identifier)
                       );
            }
        }
        #endregion
    }
    #endregion
    #endregion
}
