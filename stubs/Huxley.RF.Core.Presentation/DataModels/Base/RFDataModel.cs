// Stand-in for the host's data models (VALNEVIK.Huxley.RF.Data.Models.DataModels.Base).
using System;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Data.Models.DataModels.Base
{
    /// <summary>The journal entry a transaction line belongs to (the session and transaction journal rows' group key).</summary>
    public class RFJournalDataModel : RFDataModel
    {
        public DateTime? DateOccured { get; set; }
    }

    public interface IHasStateDataModel
    {
        bool IsActiveState { get; }
    }

    public class RFDataModel : IRFDataModel
    {
        public int Id { get; set; }
        public bool IsP13FlagOn { get; set; }
        public string P13Mark { get; set; }
        public bool IsUsingOriginalCurrency { get; set; }

        /// <summary>Key of a report's grand-total group: the same for every row.</summary>
        public string GrandTotal
        {
            get { return string.Empty; }
        }

        /// <summary>Takes the value of every settable property that this model shares with the source (a subtotal row its header's).</summary>
        protected void CopyFrom(RFDataModel source)
        {
            foreach (var property in source.GetType().GetProperties())
            {
                if (property.CanWrite && property.DeclaringType.IsInstanceOfType(this))
                {
                    property.SetValue(this, property.GetValue(source));
                }
            }
        }
    }
}
