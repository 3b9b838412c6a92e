using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive
{
    /// <summary>
    /// Provides a list of options which control the Report.
    /// </summary>
    public class PayrunActivityViewModelProperties : ReportDataViewProperties<RFPayrunActivityDataModel>
    {
        #region Fields

        /// <summary>
        /// Holds the range the report shows. The data view model replaces it with the pay run's
        /// dates on each load.
        /// </summary>
        private PayrollPeriodRange _payrollPeriod;

        #endregion Fields
        /// <summary>
        /// Sets the default properties values.
        /// </summary>
        internal void SetDefaultValue(PayrollPeriodRange defaultPayrollPeriod)
        {
        }

        /// <summary>
        /// Gets or sets the report period.
        /// </summary>
        public PayrollPeriodRange PayrollPeriod
        {
            get
            {
                return _payrollPeriod;
            }
            set
            {
                // Assigns only when the value differs under Equals, so setting an equal range
                // leaves the stored instance untouched.
                if (!Equals(_payrollPeriod, value))
                {
                    _payrollPeriod = value;
                    RaisePropertyChangedEvent("PayrollPeriod", value);
                }
            }
        }
    }
}
