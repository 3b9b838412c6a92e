/*
 * Adapts an item filter group for the items register summary report, passing its three custom-list
 * descriptions through to the group handed to the constructor. Reset empties those descriptions on
 * that shared group. ForeignCurrencyIds is held only on this object; Reset leaves it unchanged.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// Represents report property filter for item register summary report.
    /// </summary>
    [Serializable]
    public class ItemsRegisterSummaryFilterGroup : ReportEnityFilterGroup<RFItemsRegisterSummaryDataModel>
    {
        private readonly RfItemFilterGroup _itemFilterGroup = new RfItemFilterGroup();

        public ItemsRegisterSummaryFilterGroup(RfItemFilterGroup filterGroup)
        {
            // Replaces the default instance, so all description reads and writes act on the
            // caller's group.
            _itemFilterGroup = filterGroup;
        }
        
        public override void Reset()
        {
            // Writes through the properties, so the shared group is cleared; ForeignCurrencyIds
            // keeps its value.
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        public override IEnumerable<RFItemsRegisterSummaryDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        [ReportFilterProperty(ReportFilterType.GenericFilter)]
        public String CustomListDesc1
        {
            get
            {
                // Passes straight through to the wrapped group; a null group makes this throw.
                return _itemFilterGroup.CustomListDesc1;
            }
            set
            {
                _itemFilterGroup.CustomListDesc1 = value;
            }
        }

        [ReportFilterProperty(ReportFilterType.GenericFilter)]
        public String CustomListDesc2
        {
            get
            {
                return _itemFilterGroup.CustomListDesc2;
            }
            set
            {
                _itemFilterGroup.CustomListDesc2 = value;
            }
        }

        [ReportFilterProperty(ReportFilterType.GenericFilter)]
        public String CustomListDesc3
        {
             get
            {
                return _itemFilterGroup.CustomListDesc3;
           }
            set
            {
                _itemFilterGroup.CustomListDesc3 = value;
            }
        }

        [ReportFilterProperty(ReportFilterType.GenericFilter)]
        public IEnumerable<int> ForeignCurrencyIds { get; set; }
    }
}
