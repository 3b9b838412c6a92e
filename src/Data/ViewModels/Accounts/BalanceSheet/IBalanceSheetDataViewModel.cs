/*
 * Declares what balance sheet report view models expose: filter settings, display settings
 * including whole-dollar rounding, the account level and the 13th-period option.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

    public interface IBalanceSheetDataViewModel : IReportDataViewModel
    {
        IBalanceSheetReportFilterProperties FilterPropertyProvider { get; }
        IBalanceSheetDataViewProperties DataViewProperties { get; }
        int Level { get; }
        /// <summary>
        /// Implementations may fix this value; the multi-period spreadsheet view model always
        /// returns WithoutPeriod13 and ignores sets.
        /// </summary>
        Period13Options SelectedPeriod13Option { get; set; }
    }

    public interface IBalanceSheetDataViewProperties : IReportDataViewProperties
    {
        bool RoundToWholeDollar { get; set; }
    }
}
