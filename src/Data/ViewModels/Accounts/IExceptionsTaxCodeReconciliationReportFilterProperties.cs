namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    using System.Collections.Generic;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    /// <summary>
    /// Filter contract for the tax code reconciliation exceptions report, adding a zero-balance
    /// switch and an account id list to the common report filters.
    /// </summary>
    public interface IExceptionsTaxCodeReconciliationReportFilterProperties : IReportFilterProperties
    {
        /// <summary>
        /// Gets or sets a boolean value for including accounts with no transactions in the report
        /// </summary>
        bool IncludeZeroBalance { get; set; }

        /// <summary>
        /// Gets or sets a list of filters for accounts to be included on the report
        /// </summary>
        IEnumerable<int> AccountFilters { get; set; }
    }
}
