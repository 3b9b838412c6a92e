/*
 * Loads payment summary verification rows for one payroll year and payment summary session,
 * optionally narrowed to selected employees. The first parameter collection given to GetDataModels
 * is cached. When it holds PAYROLLYEAR and PAYMENTSUMMARYSESSIONID, the year and session are read,
 * an EMPLOYEES entry is moved into the filter properties and removed, and the factory is queried.
 * GetDataParameters returns that cached collection so refreshes reuse it. The filter keeps
 * selected employees plus rows at or above the total id.
 */
using System;
using System.Collections.Concurrent;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.Utilities;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using System.Linq.Expressions;
using System.Linq;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class PaymentSummariesVerificationDataViewModel : ReportDataViewModel<RFPaymentSummariesVerificationDataModel>
    {
        #region :: Constructor ::
        
        /// <summary>
        /// Constructor
        /// </summary>
        public PaymentSummariesVerificationDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters) { }
        #endregion

        #region :: Private Variables ::
        
        // DataParameters
        private RFDataParameterCollection _dataParameters;

        // Payroll primary filter panel
        private Microsoft.Windows.Controls.Ribbon.IRibbonControl _primaryFilterView;

        #endregion

        #region :: Properties ::

        /// <summary>
        /// Set only by GetDataModels, so it stays 0 until a load succeeds. PeriodString reads it.
        /// </summary>
        private int PayrollYear { get; set; }

        private int PaymentSummarySessionId { get; set; }
        #endregion

        #region :: Overridden Methods ::

        /// <summary>
        /// Get collection of data models
        /// </summary>
        protected override ObservableCollection<RFPaymentSummariesVerificationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Only the first non-null collection is kept; collections passed on later calls are
            // ignored.
            if (_dataParameters == null)
                _dataParameters = dataParameters;

            // Both keys are required; if either is missing the method returns null.
            if (_dataParameters != null && _dataParameters.ContainsKey("PAYROLLYEAR") && _dataParameters.ContainsKey("PAYMENTSUMMARYSESSIONID"))
            {
                PayrollYear = GetReportParameter<int>("PAYROLLYEAR");
                PaymentSummarySessionId = GetReportParameter<int>("PAYMENTSUMMARYSESSIONID");

                if (_dataParameters.ContainsKey("EMPLOYEES"))
                {
                    // EMPLOYEES is moved into the filter properties and then removed from the
                    // cached collection. Later loads therefore keep the current employee selection
                    // and do not reapply the original list over it.
                    FilterProperties.Employees = GetReportParameter<IEnumerable<int>>("EMPLOYEES");
                    _dataParameters.Remove("EMPLOYEES");
                }

                // The employee selection is passed to the query as well, so the load is already
                // narrowed. Null means no employee restriction.
                var data = RFDataViewModelFactory.GetPaymentSummariesVerificationDataModels(PayrollYear, PaymentSummarySessionId, FilterProperties.Employees);
                if (data != null)
                    return new ObservableCollection<RFPaymentSummariesVerificationDataModel>(data);
            }
            return null;
        }

        /// <summary>
        /// Return our Data Parameters
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            // Returns the cached collection; until GetDataModels has run with parameters (the
            // report opened empty) it returns the report's own, so Refresh loads with them.
            return _dataParameters ?? DataParameters;
        }
        #endregion

        #region :: Primary Filter View ::

        /// <summary>
        /// Primary Filters Views (RIBBON) - Employee Selection
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            // Created on first access and reused after that.
            get { return this._primaryFilterView ?? (this._primaryFilterView = new PaymentSummaryVerificationFilterRibbonView(this)); }
        }
        #endregion

        #region :: Report Group View Helper Methods ::

        /// <summary>
        /// Get the report Ending Date for the main report group view
        /// </summary>
        public DateTime PayrollYearEndingDate
        {
            // Without a PAYROLLYEAR (the report opened empty) the current payroll year ends it.
            get { return global::VALNEVIK.Huxley.Utilities.DateUtility.PayrollYearEndDate(GetReportParameter("PAYROLLYEAR", RFDataViewModelFactory.CurrentPayrollYear)); }
        }

        /// <summary>
        /// Get the payroll year ending date as a string
        /// </summary>
        public string PeriodString
        {
            get
            {
                // Uses the PayrollYear property, which is 0 until the first successful load,
                // unlike PayrollYearEndingDate, which reads the parameter with a default. The date
                // is formatted with the default DateTime format of the current culture.
                DateTime yearEnd = Huxley.Utilities.DateUtility.PayrollYearEndDate(this.PayrollYear);
                return string.Format("Year Ending {0}", yearEnd.Date);
            }
        }
        #endregion

        #region :: Filter Functionality ::

        /// <summary>
        /// Base filtering and GetDataModels share the same FilterProperties instance.
        /// </summary>
        public override ReportFilterProperties<RFPaymentSummariesVerificationDataModel> BaseFilterProperties => FilterProperties;

        private PaymentSummaryVerificationFilterProperties _filterProperties;

        public PaymentSummaryVerificationFilterProperties FilterProperties => _filterProperties ?? (_filterProperties = new PaymentSummaryVerificationFilterProperties());
        #endregion
    }

    /// <summary>
    /// Filter properties for PaymentSummariesVerificationDataViewModel
    /// </summary>
    [Serializable]
    public class PaymentSummaryVerificationFilterProperties : ReportFilterProperties<RFPaymentSummariesVerificationDataModel>
    {
        #region :: Filter Properties ::

        [ReportFilterProperty(ReportFilterType.Employee, "Employees")]
        public IEnumerable<int> Employees { get; set; }

        #endregion

        #region :: Public Methods ::

        /// <summary>
        /// Null removes the employee restriction, so BuildFilters adds no clause.
        /// </summary>
        public override void ResetFilters() => Employees = null;

        protected override Expression<Func<RFPaymentSummariesVerificationDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFPaymentSummariesVerificationDataModel, bool>> filter = PredicateBuilder.True<RFPaymentSummariesVerificationDataModel>();

            // When Employees is set, a row passes if its employee id is in the list or is at or
            // above totalId, so total rows are never filtered out. Example: with Employees {5, 9},
            // employee 5 passes, employee 7 does not, and a row whose id equals totalId passes.
            // With an empty list, only the total rows remain.
            var totalId = PayrollUtility.PaySummaryVerificationTotalId;

            //  Filter By Selected Employees
            if (Employees != null)
                filter = filter.And(t => Employees.Contains(t.EmployeePaymentSummary.EmployeeId) || t.EmployeePaymentSummary.EmployeeId >= totalId);
            return filter;
        }
        #endregion
    }
}
