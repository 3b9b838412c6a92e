/*
 * Serializable activity-log-detail variant of the base time billing view properties, adding no
 * members of its own.
 */
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    [Serializable]
    public class ActivityLogDetailDataViewProperties : BaseTimeBillingDataViewProperties
    {
        public ActivityLogDetailDataViewProperties()
        {
        }        
    }
}
