using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// A payroll report data view model whose ribbon filters its rows by employee; the
    /// <see cref="EmployeesActivitySummaryFilterRibbonView"/> reads and writes the selection through it.
    /// </summary>
    public interface IEmployeeFilterDataViewModel : IReportDataViewModel
    {
        /// <summary>
        /// Gets or sets the ids of the selected employees; null means no employee restriction.
        /// </summary>
        IEnumerable<int> Employees { get; set; }
    }
}
