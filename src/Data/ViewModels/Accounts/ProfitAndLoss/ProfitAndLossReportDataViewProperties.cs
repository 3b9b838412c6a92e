/*
 * Holds the profit and loss view option to round amounts to whole dollars. ResetFilters turns it
 * off, it is the only value behind HasFilters and HasProperties, and custom serialization carries
 * it through.
 */
using System;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    [Serializable]
    public class ProfitAndLossReportDataViewProperties<DM> : ReportDataViewProperties<DM>, IProfitAndLossDataViewProperties, ISerializable where DM : RFProfitAndLossBaseDataModel
    {
        private bool _roundToWholeDollar;

        /// <summary>
        /// Serialization constructor: it reads back only the RoundToWholeDollar value written by
        /// GetObjectData, so the key names in both places must match.
        /// </summary>
        public ProfitAndLossReportDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            RoundToWholeDollar = (bool)oInfo.GetValue("RoundToWholeDollar", typeof(bool));
        }

        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue("RoundToWholeDollar", RoundToWholeDollar);
        }

        public override void ResetFilters()
        {
            RoundToWholeDollar = false;
        }

        /// <summary>
        /// HasFilters and HasProperties are both true exactly when rounding is on.
        /// </summary>
        public override bool HasFilters { get { return RoundToWholeDollar; } }

        public virtual bool HasProperties { get { return RoundToWholeDollar; } }

        public ProfitAndLossReportDataViewProperties()
        {
        }

        public bool RoundToWholeDollar
        {
            get { return _roundToWholeDollar; }
            set
            {
                if (_roundToWholeDollar != value)
                    _roundToWholeDollar = value;
            }
        }
    }
}
