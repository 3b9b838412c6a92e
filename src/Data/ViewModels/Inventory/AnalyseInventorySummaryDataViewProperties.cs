/*
 * Holds the report's GroupBy choice and saves it through custom serialization under the key
 * defined on the data view model. ResetFilters returns it to Item, and HasFilters reports true
 * only when another grouping is chosen.
 */
using System;
using System.Linq;
using System.Windows;
using System.Runtime.Serialization;
using VALNEVIK.Huxley.Report.API;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.DataModels.Totals;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Users.ApplicationProfiles;
using VALNEVIK.Huxley.RF.Core.Users.RecentMenu;
using VALNEVIK.Huxley.RF.API.Reports.Attributes;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class AnalyseInventorySummaryDataViewProperties : ReportDataViewProperties<RFAnalyseInventorySummaryDataModel>, ISerializable
    {
        private ItemGroupBy _groupBy;

        public AnalyseInventorySummaryDataViewProperties()
        {
        }

        /// <summary>
        /// Restoring constructor called by the serializer. It reads only GroupBy and uses the
        /// parameterless base constructor.
        /// </summary>
        public AnalyseInventorySummaryDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            GroupBy = (ItemGroupBy)oInfo.GetValue(AnalyseInventorySummaryDataViewModel.GroupBy, typeof(ItemGroupBy));
        }

        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            // Writes only GroupBy; the key must match the one read in the restoring constructor,
            // or restoring fails.
            oInfo.AddValue(AnalyseInventorySummaryDataViewModel.GroupBy, GroupBy);
        }

        public override void ResetFilters()
        {
            base.ResetFilters();
            GroupBy = ItemGroupBy.Item;
        }

        public override bool HasFilters
        {
            get { return GroupBy != ItemGroupBy.Item;}
        }
        public ItemGroupBy GroupBy
        {
            get { return _groupBy; }
            set
            {
                if (_groupBy != value)
                {
                    _groupBy = value;
                }
            }
        }
    }
}
