using System;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base
{
    /// <summary>
    /// A abstract class to provide UI Data view properties which control multiple areas of UI behavior from the model itself.
    /// </summary>
    /// <typeparam name="DM"></typeparam>
    [Serializable]
    public abstract class ReportDataViewProperties<DM> : IReportDataViewProperties
        where DM : class, IRFDataModel
    {
        /// <summary>
        /// The event's backing field is not serialized, so a deserialized copy starts with no
        /// subscribers.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event ReportDataViewPropertyChangedEventHandler DataViewPropertyChanged;

        /// <summary>
        /// Subscribers get the tag and new value; nothing is raised when no one subscribes.
        /// </summary>
        protected void RaisePropertyChangedEvent(string propertyTag, object newValue)
        {
            if (DataViewPropertyChanged != null)
            {
                DataViewPropertyChanged(this, new ReportDataViewPropertyChangedEventArgs(propertyTag, newValue));
            }
        }

        /// <summary>
        /// Property which evaluate any filter and sort expressions set to the report.
        /// </summary>
        public virtual bool HasFilters
        {
            // Default implementation: no data view filters, so HasFilters on the report ignores
            // this source unless overridden.
            get { return false; }
        }


        public virtual void ResetFilters()
        {
        }

        /// <summary>
        /// Provide data model type
        /// </summary>
        public Type ModelType { get { return typeof(DM); } }
    }
}
