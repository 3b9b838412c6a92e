/*
 * Closes the base purchase display properties over the summary data model and adds no members of
 * its own, giving SupplierPurchaseSummaryDataViewModel a concrete serializable type to create
 * lazily.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using System;
    using VALNEVIK.Huxley.RF.API.Reports.DataModels;
    using VALNEVIK.Huxley.RF.API.BusinessEntities.Purchases;
    using VALNEVIK.Huxley.RF.API.Services;
    using VALNEVIK.Huxley.RF.Presentation.API.Features.Reports.Services;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;

    [Serializable]
    public class SupplierPurchaseSummaryDataViewProperties : BasePurchaseDataViewProperties<RFSupplierPurchasesSummaryDataModel>
    {
        #region Public Consturctor

        public SupplierPurchaseSummaryDataViewProperties()
        {
        }

        #endregion
    }
}
