// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss.

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss
{
    public enum ProfitAndLossType
    {
        Income,
        MoreIncome,
        NetProfitLoss,
        Tax,
        GrossProfit,
        OperatingProfit,
        NetProfit,
        TradingProfit,
        NetProft,
        Gross,
        Operating,
        Net,
    }
}
