// Stand-in for the host's enumerations in VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet.

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet
{
    public enum BalanceSheetType
    {
        Asset,
        NetAssets,
        Assets,
    }
}
