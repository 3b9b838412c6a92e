/*
 * Binds the GST filter properties to detail rows of type RFGstDetailDataModel and adds no settings
 * of its own.
 */
using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.Utilities;
using System.Runtime.Serialization;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    [Serializable]
    public class GstDetailFilterProperties
        : GstBaseFilterProperties<RFGstDetailDataModel>, ISerializable
    {
        public GstDetailFilterProperties() { }
        public GstDetailFilterProperties(SerializationInfo oInfo, StreamingContext oContext) : base(oInfo, oContext) { }

        /// <summary>
        /// The explicit interface member forwards to the inherited GetObjectData, so it writes the
        /// same keys that the base serialization constructor reads.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }
    }
}
