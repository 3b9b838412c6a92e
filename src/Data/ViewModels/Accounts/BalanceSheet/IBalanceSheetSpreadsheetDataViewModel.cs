namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    /// <summary>
    /// Balance sheet spreadsheet view models extend the base balance sheet contract; this part adds
    /// no members, the per-period ones are in IBalanceSheetSpreadsheetDataViewModel.Periods.cs.
    /// </summary>
    public partial interface IBalanceSheetSpreadsheetDataViewModel : IBalanceSheetDataViewModel
    {
    }
}
