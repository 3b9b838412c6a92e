#region Usings

// Default
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Presentation.API.Common.Dialogs;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

#endregion Usings

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Display options for the detail report. It implements ISerializable itself, so only the
    /// values written in GetObjectData persist.
    /// </summary>
    [Serializable]
    public class ItemPurchaseDetailDataViewProperties : BaseItemPurchasesDataViewProperties<RFItemPurchasesDetailDataModel>, ISerializable
    {        
        public ItemPurchaseDetailDataViewProperties()
        {   
        }

        /// <summary>
        /// Deserialization constructor. It reads only PrintCardTotals, so every other property
        /// keeps its default after a round trip.
        /// </summary>
        public ItemPurchaseDetailDataViewProperties(SerializationInfo oInfo, StreamingContext oContext) 
        {
            PrintCardTotals = (bool)oInfo.GetValue("PrintCardTotals", typeof(bool));            
        }
        
        #region ISerializable Members
        
        /// <summary>
        /// Writes only PrintCardTotals. The key string must match the one read in the
        /// deserialization constructor.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue("PrintCardTotals", this.PrintCardTotals);            
        }
        #endregion ISerializable Members
        #region Methods
        
        /// <summary>
        /// Runs the base reset first, then clears the detail-only option.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();
            this.PrintCardTotals = false;            
        }

        #endregion Methods

        #region Properties
        
        /// <summary>
        /// Depends only on PrintCardTotals. ShowGrandTotal and any base state are not considered.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return PrintCardTotals;
            }
        }
        
        public bool PrintCardTotals
        {
            get; set;
        }

        #endregion Properties
    }    
}
