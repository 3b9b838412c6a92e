/*
 * Declares a serializable, member-less properties type for reconciliation detail rows, so the
 * detail view model has a concrete view-properties class to create and cache.
 */
using System;

using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    [Serializable]
    public class PayablesReconciliationDetailDataViewProperties : PayablesReconciliationBaseDataViewProperties<RFPayablesReconciliationDetailDataModel>
    {
        #region Fields
        #endregion

        #region Constructors
        #endregion

        #region Overrides
        #endregion

        #region Properties
        #endregion
    }
}
