using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
	/// <summary>
	/// The i tax information reconciliation report filter properties.
	/// </summary>
	public interface ITaxInformationReconciliationReportFilterProperties : IReportFilterProperties
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether include zero balance.
        /// </summary>
        /// <value>
        /// The include zero balance.
        /// </value>
        bool IncludeZeroBalance { get; set; }

        /// <summary>
        /// Gets or sets the account filters.
        /// </summary>
        /// <value>
        /// The account filters.
        /// </value>
        IEnumerable<int> AccountFilters { get; set; }

        #endregion
    }
}
