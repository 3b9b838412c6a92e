/*
 * Holds display state for the category summary report, mainly the payroll period range, and raises
 * a change event when that range is replaced.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    using System;
    using API.Core.ViewModels;
    using RF.Data.Models.DataModels.Payroll;
    using RF.Reports.Data.ViewModels.Base;

    [Serializable]
    public class PayrollCategorySummaryDataViewModelProperties: ReportDataViewProperties<RFPayrollCategorySummaryDataModel>
      
    {

        private PayrollPeriodRange _payrollPeriod;

        internal void SetDefaultValue( PayrollPeriodRange defaultPayrollPeriod)
        {
        }

        public PayrollPeriodRange PayrollPeriod
        {
            get
            {
                return _payrollPeriod;
            }
            set
            {
                // The event is raised only when the value compares unequal with !=, so reassigning
                // the current range raises nothing.
                if (_payrollPeriod != value)
                {
                    _payrollPeriod = value;
                    RaisePropertyChangedEvent("PayrollPeriod", value);
                }
            }
        }

      
    }
}
