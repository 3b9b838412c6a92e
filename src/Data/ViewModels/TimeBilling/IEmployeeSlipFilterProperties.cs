using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{

/// <summary>
/// Filter contract for employee slip reports; each value in EmployeeSuppliers is an integer id.
/// </summary>
public interface IEmployeeSlipFilterProperties : IReportFilterProperties
{
    /// <summary>
    /// Gets or sets a list of employees
    /// </summary>
    IEnumerable<int> EmployeeSuppliers { get; set; }
}
}
