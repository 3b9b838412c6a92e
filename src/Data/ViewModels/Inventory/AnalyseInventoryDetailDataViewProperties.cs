using System;
using System.Runtime.Serialization;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.Tasking;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.ViewModels.Inventory.Pickers;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// This class encapsulates all the data view properties for
    /// the Analyse Inventory Detail Report
    /// </summary>
    [Serializable]
    public class AnalyseInventoryDetailDataViewProperties : ReportDataViewProperties<RFAnalyseInventoryDetailDataModel>, ISerializable
    {
        #region Properties 
        /// <summary>
        /// Defaults to the first ItemGroupBy member until set or deserialized.
        /// </summary>
        private ItemGroupBy _groupBy;
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AnalyseInventoryDetailDataViewProperties class
        /// </summary>
        public AnalyseInventoryDetailDataViewProperties()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Handles deserialization of properties from persistence store
        /// </summary>
        /// <param name="oInfo">Serialization info</param>
        /// <param name="oContext">Streaming context</param>
        public AnalyseInventoryDetailDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
            : base()
        {
            // Only GroupBy is restored; any base view properties are not part of this serialized
            // state.
            this.GroupBy = (ItemGroupBy)oInfo.GetValue(AnalyseInventoryDetailDataViewModel.GROUP_BY, typeof(ItemGroupBy));
        }

        #region Serialization
        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            // The key must match the one read in the deserialization constructor.
            oInfo.AddValue(AnalyseInventoryDetailDataViewModel.GROUP_BY, this.GroupBy);
        }
        #endregion
        #region Overridden methods

        #region ResetFilters

        public override void ResetFilters()
        {
            base.ResetFilters();
            // A reset always returns grouping to by-item.
            this.GroupBy = ItemGroupBy.Item;
        }
        #endregion

        #region HasFilters

        public override bool HasFilters
        {
            get
            {
                // Grouping by anything other than item counts as a filter here.
                return GroupBy != ItemGroupBy.Item;
            }
        }

        #endregion


        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets the group by of the report, possible values are group by item or group by location
        /// </summary>
        public ItemGroupBy GroupBy
        {
            set
            {
                if (_groupBy != value)
                {
                    _groupBy = value;
                }
            }

            get { return _groupBy; }
        }
        #endregion
    }
}
