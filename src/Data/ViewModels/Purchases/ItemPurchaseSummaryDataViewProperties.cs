#region Usings

// Default
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Display options for the summary report. Through its own ISerializable implementation it
    /// persists only GroupBy.
    /// </summary>
    [Serializable]
    public class ItemPurchaseSummaryDataViewProperties : BaseItemPurchasesDataViewProperties<RFItemPurchasesSummaryDataModel>, ISerializable
    {
        #region Members

        /// <summary>
        /// Starts at the enum's default value until it is set or deserialized.
        /// </summary>
        private ItemGroupBy _groupBy;
        #endregion Memebers

        #region Constructor
        
        public ItemPurchaseSummaryDataViewProperties()
        {
        }

        /// <summary>
        /// Deserialization constructor. It reads only GroupBy, so every other property keeps its
        /// default.
        /// </summary>
        public ItemPurchaseSummaryDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            GroupBy = (ItemGroupBy)oInfo.GetValue("GroupBy", typeof(ItemGroupBy));
        }
        #endregion Constructor

        #region Methods

        #region ISerializable Members

        /// <summary>
        /// The key "GroupBy" must match the one read in the deserialization constructor.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue("GroupBy", this.GroupBy);
        }

        #endregion ISerializable Members

        /// <summary>
        /// Runs the base reset first, then sets GroupBy to Item, which makes HasFilters false.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();
            this.GroupBy = ItemGroupBy.Item;
        }
        #endregion Methods
        #region Properties
        
        /// <summary>
        /// Any grouping other than Item counts as a set filter. ShowGrandTotal is not considered.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return GroupBy != ItemGroupBy.Item; ;
            }
        }

        
        /// <summary>
        /// The setter writes only when the value changes and raises no notification.
        /// </summary>
        public ItemGroupBy GroupBy
        {
            get
            {
                return _groupBy;
            }
            set
            {
                if (_groupBy != value)
                {
                    _groupBy = value;
                }
            }
        }

        #endregion Properties
    }
}
