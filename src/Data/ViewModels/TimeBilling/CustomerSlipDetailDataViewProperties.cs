/*
 * Holds a single SubtotalByGroup flag for the customer slip detail view, cleared by ResetFilters
 * and carried through custom serialization under the key "SubtotalByGroup".
 */
using System;
using System.Runtime.Serialization;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    [Serializable]
    public class CustomerSlipDetailDataViewProperties : BaseTimeBillingDataViewProperties, ISerializable
    {
        private bool _subtotalByGroup;

        public CustomerSlipDetailDataViewProperties()
        {
        }
        /// <summary>
        /// Clears the base filters first, then turns the flag off.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();
            SubtotalByGroup = false;
        }

        #region Serialize

        /// <summary>
        /// Reads back only the flag that GetObjectData writes; the key string must match on both
        /// sides.
        /// </summary>
        public CustomerSlipDetailDataViewProperties(
            SerializationInfo oInfo, StreamingContext oContext)
        {
            SubtotalByGroup = (bool)oInfo.GetValue("SubtotalByGroup", typeof(bool));
        }

        void ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo oInfo, System.Runtime.Serialization.StreamingContext context) 
		{ 
			oInfo.AddValue("SubtotalByGroup", this.SubtotalByGroup); 
		}
        #endregion
        /// <summary>
        /// Reports filters as present only while the subtotal flag is set.
        /// </summary>
        public override bool HasFilters
        {
            get { return SubtotalByGroup; }
        }

        public bool SubtotalByGroup
        {
            get
            {
                return _subtotalByGroup;
            }
            set
            {
                if (_subtotalByGroup != value)
                {
                    _subtotalByGroup = value;
                }
            }
        }
    }
}
