/*
 * Backs the payroll timesheet report, which shows one week of timesheets for a chosen date and
 * optional employees. GetDataParameters writes the as-of date filter and the EMPLOYEES list into
 * report parameters. GetDataModels reads the ASOFDATE parameter, fetches the timesheets, and takes
 * the week's start, end and first weekday from the first row, which PeriodString then formats.
 * Filter properties, the ribbon view and the additional filters view are created lazily on first
 * access and cached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class PayrollTimesheetDataViewModel : ReportDataViewModel<RFPayrollTimesheetDataModel>, IEmployeeFilterDataViewModel
    {
        private ReportAsOfDateFilter _dateFilter;
        private PayrollTimesheetFilterProperties _filterProperties;
        private IRibbonControl _primaryFilterView;
        private PayrollTimesheetAdditionalFilters _additionalFiltersView;
        private DateTime ReportDate { get; set; }

        public PayrollTimesheetDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            // A preset EMPLOYEES parameter seeds the employee filter only when it is an
            // IEnumerable<int>; other values are ignored.
            if (dataParameters != null && dataParameters.ContainsKey("EMPLOYEES"))
            {
                var selectedEmployees = dataParameters["EMPLOYEES"] as IEnumerable<int>;
                if (selectedEmployees != null)
                {
                    FilterProperties.Employees = selectedEmployees;
                }
            }
            // The factory value serves until a load with rows replaces it with the first
            // timesheet's weekday.
            FirstDayOfWeek = RFDataViewModelFactory.FirstDayOfWeek;
        }

        protected override ObservableCollection<RFPayrollTimesheetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Without an ASOFDATE parameter, GetDataParameters fills it from the date filter,
            // whose lazy creation uses the same first-of-month default.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                GetDataParameters();
            }

            ReportDate = GetReportParameter("ASOFDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));

            var timesheets = RFDataViewModelFactory.GetPayrollTimesheetsDataModels(ReportDate);

            // All rows are taken to share one week, so only the first is read. With no rows,
            // StartDate, EndDate and FirstDayOfWeek keep their earlier values.
            if (timesheets != null && timesheets.Count() > 0)
            {
                StartDate = timesheets.First().StartDate;
                EndDate = timesheets.First().EndDate;
                FirstDayOfWeek = timesheets.First().FirstDayOfWeek;
            }
            return new ObservableCollection<RFPayrollTimesheetDataModel>(timesheets);
        }

        private DateTime StartDate { get; set; }

        private DateTime EndDate { get; set; }

        public DayOfWeek FirstDayOfWeek
        {
            get;
            private set;
        }
        
        public string PeriodString
        {
            get
            {
                // The start year appears only when the week crosses a year. For example, 28 Dec to
                // 3 Jan gives "Week of 28 Dec, Y1 - 3 Jan, Y2 ", while 3 to 9 Mar gives "Week of 3
                // Mar - 9 Mar, Y " with a trailing space. Month names follow the current culture.
                string betweenDates = StartDate.Year == EndDate.Year ? string.Empty : (", " + StartDate.Year);
                return string.Format("Week of {0} {1}{2} - {3} {4}, {5} ",StartDate.Day,StartDate.ToString("MMM"),betweenDates,EndDate.Day,EndDate.ToString("MMM"),EndDate.Year);
            }
        }

        public override IRibbonControl DateRangeFilterView => DateFilter;

        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                if (_dateFilter == null)
                {
                    // Defaults to the first day of the client's current month when no ASOFDATE
                    // parameter exists. It is read only once, since the filter is cached.
                    var currentFilterDate = GetReportParameter("ASOFDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    _dateFilter = new ReportAsOfDateFilter(this);
                    _dateFilter.InitialiseDate(currentFilterDate, PresumeReportIsSampling);
                    _dateFilter.SetDatePickerLabel("Timesheet Date: ");
                }
                return _dateFilter;
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Stores the picked date and the employee selection so that a later GetDataModels
            // call, and the constructor of a new view model given these parameters, see them.
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
            SetReportParameter("EMPLOYEES", FilterProperties.Employees);
            return DataParameters;
        }

        protected override void OnSorting()
        {

            // A user sort keeps its order with the employee name inserted in front unless it is
            // already present, so rows stay grouped by employee.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "EmpDtls.EmpName"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("EmpDtls.EmpName", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }

        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
            {
                new SortDescription("EmpDtls.EmpName", ListSortDirection.Ascending),
                new SortDescription("PayrollCategoryDesc", ListSortDirection.Ascending)            
            };
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _primaryFilterView ?? (_primaryFilterView = new EmployeesActivitySummaryFilterRibbonView(this));
            }
        }

        public override ReportFilterProperties<RFPayrollTimesheetDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public PayrollTimesheetFilterProperties FilterProperties
        {
            get { return _filterProperties ?? (_filterProperties = new PayrollTimesheetFilterProperties()); }
        }

        /// <summary>
        /// Passes through to FilterProperties.Employees, so the constructor, GetDataParameters and
        /// any user of this property share one list.
        /// </summary>
        public IEnumerable<int> Employees
        {
            get
            {
                return FilterProperties.Employees;
            }
            set
            {
              FilterProperties.Employees = value;
            }
        }
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return _additionalFiltersView ?? (_additionalFiltersView = new PayrollTimesheetAdditionalFilters(this));
            }
        }
    }
}
