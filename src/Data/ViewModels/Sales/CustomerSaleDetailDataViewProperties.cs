/*
 * Holds the PrintItemTotals option for the customer sale detail report and serializes it through
 * ISerializable, under the PRINT_ITEM_TOTALS key defined on CustomerSaleDetailDataViewModel.
 */
using System;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	[Serializable]
	public class CustomerSaleDetailDataViewProperties : BaseSaleDataViewProperties<RFCustomerSaleDetailDataModel>, ISerializable
	{
		private bool _printItemTotals;

		public CustomerSaleDetailDataViewProperties()
		{
            _printItemTotals = false;
        }

        /// <summary>
        /// Deserialization constructor: reads the flag back under the same key that GetObjectData
        /// writes. If the key is missing, GetValue throws.
        /// </summary>
        public CustomerSaleDetailDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            PrintItemTotals = (bool)oInfo.GetValue(CustomerSaleDetailDataViewModel.PRINT_ITEM_TOTALS,
                                                   typeof(bool));
        }

        #region ISerializable Members

        /// <summary>
        /// Writes only the PrintItemTotals flag.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue(CustomerSaleDetailDataViewModel.PRINT_ITEM_TOTALS, PrintItemTotals);
        }

        #endregion

		/// <summary>
		/// Resets the base filters, then turns item totals off.
		/// </summary>
		public override void ResetFilters()
		{
            base.ResetFilters();
            PrintItemTotals = false;
        }

		/// <summary>
		/// Reports filters as active only while PrintItemTotals is true.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
                return PrintItemTotals;
			}
		}

		public bool PrintItemTotals
		{
			get
			{
				return _printItemTotals;
			}

			set
			{
				if (_printItemTotals != value)
				{
					_printItemTotals = value;
				}
			}
		}
	}
}
