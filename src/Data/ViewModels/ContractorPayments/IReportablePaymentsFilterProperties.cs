/*
 * Reportable payments filters: the base report filters plus a settable collection of integer
 * supplier ids.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.ContractorPayments
{
    public interface IReportablePaymentsFilterProperties : IReportFilterProperties
    {
        IEnumerable<int> Suppliers { get; set; }
    }
}
