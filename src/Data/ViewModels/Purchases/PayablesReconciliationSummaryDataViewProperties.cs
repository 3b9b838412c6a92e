/*
 * Gives the reconciliation summary view model a serializable, member-less properties type for
 * ageing summary rows, built on the payables base view properties.
 */
using System;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public class PayablesReconciliationSummaryDataViewProperties : PayablesBaseDataViewProperties<RFPayablesAgeingSummaryDataModel>
    {
    }
}
