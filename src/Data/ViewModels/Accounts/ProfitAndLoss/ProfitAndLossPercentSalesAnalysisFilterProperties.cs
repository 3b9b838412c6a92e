/*
 * Filter settings for the percent-of-sales analysis report, declaring no members. Everything comes
 * from the generic profit and loss filter properties, typed to that report's row model, plus the
 * two report filter interfaces; marked serializable.
 */
using System;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.API.Core.Models;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    [Serializable]
    public class ProfitAndLossPercentSalesAnalysisFilterProperties : ProfitAndLossFilterProperties<RFProfitAndLossPercentSalesAnalysisDataModel>, IProfitAndLossReportFilterProperties, IReportFilterProperties
    {
    }
}
