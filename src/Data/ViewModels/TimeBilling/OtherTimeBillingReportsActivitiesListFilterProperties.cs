/*
 * Holds the activities list filter state, an activity type and an optional set of activity IDs,
 * and turns the ID set into a LINQ predicate. The companion data view class implements
 * ISerializable with empty members, so it writes and reads no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    [Serializable]
    public class ActivitiesListFilterProperties : ReportFilterProperties<RFActivityLogBaseDataModel>, IActivitiesListFilterProperties
    {

        public override void ResetFilters()
        {
            ActivitiesFilter = null;
            ActivityType = ActivityType.All;
        }

        /// <summary>
        /// A null ActivitiesFilter keeps every row. A model without an ActivityID is compared as 0,
        /// so it passes only if the list contains 0. A non-null empty list rejects every row.
        /// </summary>
        protected override Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters()
        {
            var pred = PredicateBuilder.True<RFActivityLogBaseDataModel>();

            if (ActivitiesFilter != null)
            {
                pred = pred.And(t => ActivitiesFilter.Contains(t.ActivityID.HasValue ? t.ActivityID.Value : 0));
            }

            return pred;
        }

        /// <summary>
        /// True only for a non-null list holding at least one ID, so an empty list counts as no
        /// filter here.
        /// </summary>
        public override bool HasFilters
        {
            get 
            { 
                return (this.ActivitiesFilter != null && this.ActivitiesFilter.Count() > 0); 
            }
        }

        #region Filter Properties
        [ReportFilterProperty]
        public ActivityType ActivityType { get; set; }

        [ReportFilterProperty]
        public IEnumerable<int> ActivitiesFilter { get; set; }
        #endregion
    }


    [Serializable]
    public class ActivitiesListDataViewProperties : ReportDataViewProperties<RFActivityLogBaseDataModel>, ISerializable
    {
        public ActivitiesListDataViewProperties() { }
        public ActivitiesListDataViewProperties(SerializationInfo oInfo, StreamingContext oContext) { }
        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context) { }
    }
}
