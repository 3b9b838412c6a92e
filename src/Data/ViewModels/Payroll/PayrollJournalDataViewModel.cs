/*
 * Supplies the payroll journal report with its rows, its date range and its filter views. The date
 * range filter is seeded from the FROMDATE and TODATE report parameters. GetDataParameters writes
 * the chosen dates back into those parameters, and GetDataModels then reads them, fetches rows
 * through RFDataViewModelFactory and keeps the dates in FromDate and ToDate for PeriodString. The
 * filter properties, the ribbon view and the additional-filters view are each created on first
 * access and cached, and the views are given this view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class PayrollJournalDataViewModel : ReportDataViewModel<RFPayrollJournalDataModel>, IEmployeeFilterDataViewModel
    {
        #region ----- Fields -----

        private ReportDateRangeFilter _dateRangeFilter;
        private PayrollJournalFilterProperties _filterProperties;
        private IRibbonControl _primaryFilterView;
        private PayrollJournalAdditionalFilters _additionalFiltersView;
        #endregion

        #region ----- Constructors -----

        public PayrollJournalDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
        }

        #endregion

        /// <summary>
        /// Loads rows only when both date parameters are present. Otherwise, or when the factory
        /// returns null, the result is null.
        /// </summary>
        protected override ObservableCollection<RFPayrollJournalDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if(dataParameters != null && dataParameters.ContainsKey("FROMDATE")
                && dataParameters.ContainsKey("TODATE"))
            {
                // The fallbacks passed here are the first day of the current month and today's
                // date for the client.
                FromDate = GetReportParameter(
                    "FROMDATE",
                    DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                ToDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

                var data = RFDataViewModelFactory.GetPayrollJournalDataModels(FromDate, ToDate);

                if (data != null)
                    return new ObservableCollection<RFPayrollJournalDataModel>(data);
            }

            return null;
        }

        /// <summary>
        /// Set only by GetDataModels, so both hold DateTime's default value until data has loaded.
        /// </summary>
        private DateTime FromDate { get; set; }
        private DateTime ToDate { get; set; }

        public string PeriodString
        {
            // Joins the loaded range as "<from> To <to>", with each date formatted by Formatter's
            // short-date form.
            get { return String.Format("{0} To {1}", Formatter.Instance.ShortDate(FromDate), Formatter.Instance.ShortDate(ToDate)); }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        /// <summary>
        /// Built once, from the report parameters current at first access, with the first of this
        /// month and today as fallbacks. PresumeReportIsSampling is passed through to the range
        /// setup.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if(_dateRangeFilter == null)
                {
                    var from = GetReportParameter(
                        "FROMDATE",
                        DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
                    var to = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(from, to, PresumeReportIsSampling);
                }

                return _dateRangeFilter;
            }
        }

        /// <summary>
        /// Must run before loading so that GetDataModels finds both date keys. After updating the
        /// shared DataParameters collection, it returns that collection.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);

            return DataParameters;
        }

        /// <summary>
        /// Exposes the employee id list for the employee filter ribbon; reads and writes go
        /// straight to FilterProperties.
        /// </summary>
        public IEnumerable<int> Employees
        {
            get { return FilterProperties.Employees; }
            set { FilterProperties.Employees = value; }
        }
       
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on the first request and reused after that; the ribbon view receives
                // this view model.
                return _primaryFilterView
                       ?? (_primaryFilterView = new EmployeesActivitySummaryFilterRibbonView(this));
            }
        }

        public override ReportFilterProperties<RFPayrollJournalDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public PayrollJournalFilterProperties FilterProperties
        {
            get { return _filterProperties ?? (_filterProperties = new PayrollJournalFilterProperties()); }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFiltersView ?? (_additionalFiltersView = new PayrollJournalAdditionalFilters(this)); }
        }
    }
}
