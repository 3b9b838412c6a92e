/*
 * Declares the filter settings a balance sheet report reads: an account level and whether
 * zero-balance accounts are included.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface IBalanceSheetReportFilterProperties : IReportFilterProperties
    {
        int LevelFilter { get; set; }
        bool IncludeZeroBalance { get; set; }
    }
}
