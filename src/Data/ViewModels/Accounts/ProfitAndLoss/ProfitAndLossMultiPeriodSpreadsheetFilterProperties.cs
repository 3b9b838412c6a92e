/*
 * Binds the generic profit-and-loss filter properties to the multi-period spreadsheet data model,
 * adding no members of its own.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    using System;

    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;

    /// <summary>
    /// SerializableAttribute is not inherited, so this subclass must carry it itself to be
    /// serializable at runtime.
    /// </summary>
    [Serializable]
    public class ProfitAndLossMultiPeriodSpreadsheetFilterProperties : ProfitAndLossFilterProperties<RFProfitAndLossMultiPeriodSpreadsheetDataModel>
    {
    }
}
