using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Jobs
{
    /// <summary>
    /// The IJobsFilterProperties interface.
    /// </summary>
    public interface IJobsFilterProperties : IReportFilterProperties
    {
        #region Properties

        /// <summary>
        /// Gets or sets the job filters.
        /// </summary>
        /// <value>
        /// The job filters.
        /// </value>
        IEnumerable<int> JobsFilters { get; set; }

        #endregion
    }
}
