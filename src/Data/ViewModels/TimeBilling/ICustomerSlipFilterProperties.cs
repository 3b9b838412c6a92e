/*
 * Adds one settable set of integer customer ids to the common report filter properties.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public interface ICustomerSlipFilterProperties : IReportFilterProperties
    {
        IEnumerable<int> CustomersFilter { get; set; }
    }
}
