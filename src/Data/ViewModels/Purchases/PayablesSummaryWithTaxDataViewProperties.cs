/*
 * Declares a serializable, member-less view-properties type for summary-with-tax rows, inheriting
 * all behaviour from the payables base view properties; the summary-with-tax view model creates
 * and caches it.
 */
using System;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public class PayablesSummaryWithTaxDataViewProperties : PayablesBaseDataViewProperties<RFPayablesSummaryWithTaxDataModel>
    {
    }
}
