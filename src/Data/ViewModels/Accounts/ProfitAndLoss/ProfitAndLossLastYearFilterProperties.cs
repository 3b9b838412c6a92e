/*
 * Holds the filter settings for the last-year profit and loss report. It adds no members of its
 * own: all behaviour comes from the generic profit and loss filter properties, typed to the
 * last-year row model. It is marked serializable.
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
    public class ProfitAndLossLastYearFilterProperties : ProfitAndLossFilterProperties<RFProfitAndLossLastYearDataModel>, IProfitAndLossReportFilterProperties, IReportFilterProperties
    {

    }
}
