/*
 * Budget variant of the generic profit and loss filter properties; it adds nothing and is marked
 * serializable.
 */
using System;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    [Serializable]
    public class ProfitAndLossBudgetFilterProperties : ProfitAndLossFilterProperties<RFProfitAndLossBudgetDataModel>
    {
    }
}
