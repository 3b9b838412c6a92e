namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    /// <summary>
    /// Balance sheet spreadsheet view models use the base balance sheet contract with no extra
    /// members.
    /// </summary>
    public interface IBalanceSheetSpreadsheetDataViewModel : IBalanceSheetDataViewModel
    {
    }
}
