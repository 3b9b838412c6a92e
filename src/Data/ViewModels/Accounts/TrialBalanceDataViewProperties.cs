/*
 * Holds the trial balance view setting for rounding to whole dollars. It reports the setting as an
 * active filter and can reset it. It serializes the flag under the key constant defined on
 * TrialBalanceDataViewModel.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    using System;
    using System.Runtime.Serialization;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    
    [Serializable]
    public class TrialBalanceDataViewProperties : ReportDataViewProperties<RFTrialBalanceDataModel>, ISerializable
    {
        private bool _roundToWholeDollar;

        public TrialBalanceDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            // GetValue throws a SerializationException if the key is absent, so the stored data
            // must contain the flag.
            this.RoundToWholeDollar = (bool)oInfo.GetValue(TrialBalanceDataViewModel.ROUND_WHOLEDOLLAR, typeof(bool));
        }

        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue(TrialBalanceDataViewModel.ROUND_WHOLEDOLLAR, this.RoundToWholeDollar);
        }

        public TrialBalanceDataViewProperties()
        {
            this.RoundToWholeDollar = false;
        }

        public override void ResetFilters()
        {
            // Resetting turns rounding off, which also makes HasFilters false.
            this.RoundToWholeDollar = false;
        }

        public override bool HasFilters
        {
            // The view counts as filtered only while rounding is on.
            get { return this.RoundToWholeDollar; }
        }

        public bool RoundToWholeDollar
        {
            get
            {
                return this._roundToWholeDollar;
            }
            set 
            {
                // Assigning the same value again leaves the field unchanged.
                if (this._roundToWholeDollar != value)
                {
                    this._roundToWholeDollar = value;
                }
            }
        }
    }
}
