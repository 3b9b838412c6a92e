/*
 * Holds the activity sale detail report's print-card-totals option and serializes it by hand
 * through ISerializable. Only that flag is stored, under the view model's PRINT_CARD_TOTALS key.
 */
using System;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class ActivitySaleDetailDataViewProperties : BaseSaleDataViewProperties<RFActivitySaleDetailDataModel>, System.Runtime.Serialization.ISerializable
    {
        private bool _printCardTotals;

        public ActivitySaleDetailDataViewProperties()
        {
        }

        /// <summary>
        /// Deserialization constructor: GetValue throws a SerializationException if the key is
        /// absent, so a stream without the flag cannot be loaded.
        /// </summary>
        public ActivitySaleDetailDataViewProperties(System.Runtime.Serialization.SerializationInfo oInfo, System.Runtime.Serialization.StreamingContext oContext)
        {
            this.PrintCardTotals = (bool)oInfo.GetValue(ActivitySaleDetailDataViewModel.PRINT_CARD_TOTALS, typeof(bool));
        }
        #region ISerializable Members

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo oInfo, System.Runtime.Serialization.StreamingContext context)
        {
            oInfo.AddValue(ActivitySaleDetailDataViewModel.PRINT_CARD_TOTALS, this.PrintCardTotals);
        }
        #endregion


        /// <summary>
        /// Clears the base filters first, then turns the card totals option off.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();
            PrintCardTotals = false;
        }

        public override bool HasFilters
        {
            get
            {
                // Reports filters only when PrintCardTotals is true.
                return this.PrintCardTotals;
            }
        }

        public bool PrintCardTotals
        {
            get { return _printCardTotals; }
            set
            {
                if (_printCardTotals == value) return;
                _printCardTotals = value;
            }
        }
    }


}
