/*
 * Holds the display options of the supplier purchase detail report, adding a PrintItemTotals
 * option to the base purchase display properties. Custom serialization writes and reads only that
 * option, under the PRINT_ITEM_TOTALS key. The option alone decides HasFilters and is cleared by
 * ResetFilters.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    using VALNEVIK.Huxley.RF.API.Reports.DataModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;

    using System;
    using System.Runtime.Serialization;
    using VALNEVIK.Huxley.RF.API.Services;
    using VALNEVIK.Huxley.RF.Presentation.API.Features.Reports.Services;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

    [Serializable]
    public class SupplierPurchaseDetailDataViewProperties : BasePurchaseDataViewProperties<RFSupplierPurchasesDetailDataModel>, ISerializable
    {
        #region Public Consturctor

        public SupplierPurchaseDetailDataViewProperties()
        {
        }

        #endregion

        #region ISerialeze 

        /// <summary>
        /// Deserialization restores only PrintItemTotals, and state from the base class is not read
        /// here. GetValue throws SerializationException if the key is absent.
        /// </summary>
        public SupplierPurchaseDetailDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            PrintItemTotals = (bool)oInfo.GetValue(SupplierPurchaseDetailDataViewModel.PRINT_ITEM_TOTALS, typeof(bool));
        }

        #endregion

        #region ISerialize implementation

        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue(SupplierPurchaseDetailDataViewModel.PRINT_ITEM_TOTALS, PrintItemTotals);
        }

        #endregion

        #region Print options

        private bool _printItemTotals;
        public bool PrintItemTotals
        {
            get
            {
                return _printItemTotals;
            }
            set
            {
                // Assigns only on an actual change and raises no change notification.
                if (_printItemTotals != value)
                {
                    _printItemTotals = value;
                    
                }
            }
        }
        #endregion
        #region Overrides of BasePurchaseDataViewProperties<RFSupplierPurchasesDetailDataModel>

        public override void ResetFilters()
        {
            base.ResetFilters();
            PrintItemTotals = false;
        }

        /// <summary>
        /// Ignores the base result: only PrintItemTotals counts, so HasFilters is false right after
        /// ResetFilters.
        /// </summary>
        public override bool HasFilters => PrintItemTotals;

        #endregion
    }
}
