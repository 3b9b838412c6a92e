/*
 * Drives the employees activity summary report. It reads a from/to range from the report
 * parameters, fetches activity rows for that range, and exposes the filter properties, ribbon
 * views and additional-filters window that the report binds to. GetDataParameters writes the date
 * filter's From and To into the parameters. GetDataModels then reads them back into the private
 * FromDate and ToDate, which Period formats. The filter properties, views and date filter are
 * created on first access and cached, so an employee selection set through Employees lands in the
 * same object that BaseFilterProperties returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class EmployeesActivitySummaryDataViewModel : ReportDataViewModel<RFEmployeesActivitySummaryDataModel>, IEmployeeFilterDataViewModel
    {
        public EmployeesActivitySummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
            // When the report is only being sampled, the date range is not initialised here.
            if (this.PresumeReportIsSampling)
            {
                return;
            }

            if (reportParameters != null)
            {
                // If a parameter is missing, the defaults are the first day of the current client
                // month and today.
                var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                // The sampling flag passed here is false, because a sampled report returned above.
                this.DateRangeFilter.InitialiseDateRanges(fromDate, toDate, this.PresumeReportIsSampling);
            }
        }

        protected override System.Collections.ObjectModel.ObservableCollection<RFEmployeesActivitySummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Returns null, not an empty list, when either date parameter is missing.
            // GetDataParameters writes both keys.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                return null;
            }

            // Stores the loaded range in private properties so that Period describes the data that
            // was actually fetched.
            FromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            ToDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            return new ObservableCollection<RFEmployeesActivitySummaryDataModel>(RFDataViewModelFactory.GetEmployeesActivitySummaryViewModels(FromDate.Value, ToDate.Value));
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection { new SortDescription("EmployeeName", ListSortDirection.Ascending) };
        }


        /// <summary>
        /// Set only by GetDataModels. It stays null until data has been loaded, which leaves Period
        /// empty.
        /// </summary>
        private System.DateTime? FromDate { get; set; }

        private System.DateTime? ToDate { get; set; }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.DateRangeFilter;
            }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    // Built on first access with the same kind of defaults as the constructor: the
                    // current month's first day up to today.
                    var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    _dateRangeFilter = new ReportDateRangeFilter(this);

                    // Initialised as soon as it is created, so From and To are set before
                    // GetDataParameters reads them.
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, this.PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Copies the range currently in the date filter into the parameters. GetDataModels
            // returns null unless both keys are present, so this must run before data is fetched.
            this.SetReportParameter("FROMDATE", this.DateRangeFilter.From);
            this.SetReportParameter("TODATE", this.DateRangeFilter.To);
            return this.DataParameters;
        }

        #region IEmployeeFilterDataViewModel Members

        /// <summary>
        /// Implements the employee-filter contract by passing straight through to
        /// FilterProperties.Employees, so setting null clears the restriction.
        /// </summary>
        public IEnumerable<int> Employees
        {
            get
            {
                return this.FilterProperties.Employees;
            }
            set
            {
                this.FilterProperties.Employees = value;
            }
        }

        #endregion

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first access and reused afterwards.
                return _primaryFilterView ?? (_primaryFilterView = new EmployeesActivitySummaryFilterRibbonView(this));
            }
        }

        public override ReportFilterProperties<RFEmployeesActivitySummaryDataModel> BaseFilterProperties
        {
            get
            {
                return FilterProperties;
            }
        }

        /// <summary>
        /// Holds the search criteria for the report
        /// </summary>
        public EmployeesActivitySummaryFilterProperties FilterProperties
        {
            get
            {
                return _filterProperties ?? (_filterProperties = new EmployeesActivitySummaryFilterProperties());
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // The window's mappings reach FilterProperties.EmployeeActivityFilterGroup through
                // this view model, so committed values reach BuildFilters.
                return _additionalFiltersView ?? (_additionalFiltersView = new EmployeeActivitySummaryAdditionalFilters(this));
            }
        }

        /// <summary>
        /// The title comes from the pay-slip transaction type's custom label at the given index.
        /// </summary>
        public string GetCustomListTitle(int customListIndex)
        {
            return RFDataViewModelFactory.GetCustomLabel(TransactionType.PAY_SLIP, customListIndex).ListName;
        }
        
        /// <summary>
        /// The label comes from the pay-slip custom field at the given index.
        /// </summary>
        public string GetCustomFieldTitle(int fieldIndex)
        {
            return RFDataViewModelFactory.GetCustomFieldLabel(TransactionType.PAY_SLIP, fieldIndex);
        }

        public string Period
        {
            get
            {
                // Reflects the dates of the last data load, not the range currently selected in
                // the date filter.
                if (FromDate != null && ToDate != null)
                {
                    return Formatter.Instance.ShortDate(FromDate.Value) + " To " + Formatter.Instance.ShortDate(ToDate.Value);
                }

                return string.Empty;
            }
        }

        private ReportDateRangeFilter _dateRangeFilter;

        private EmployeesActivitySummaryFilterProperties _filterProperties;

        private IRibbonControl _primaryFilterView;

        private EmployeeActivitySummaryAdditionalFilters _additionalFiltersView;
    }
}
