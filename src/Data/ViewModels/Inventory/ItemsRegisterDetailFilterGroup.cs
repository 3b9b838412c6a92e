/*
 * Exposes three custom-list description filters for the items register detail report by reading
 * and writing them straight through to an item filter group passed in at construction. No values
 * are kept in this object, so any other holder of the same group sees each change at once. Reset
 * clears all three descriptions to empty strings through those same properties. The two search
 * methods give back no entities or ids.
 */
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Localisation;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Localisation.Resources;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    [Serializable]
    public class ItemsRegisterDetailFilterGroup : ReportEnityFilterGroup<RFItemsRegisterDetailDataModel>
    {
        private readonly RfItemFilterGroup _itemFilterGroup = new RfItemFilterGroup();

        public ItemsRegisterDetailFilterGroup(RfItemFilterGroup filters)
        {
            // The group passed in replaces the one created by the field initialiser, so every
            // property below works on the caller's instance; a null argument makes each later
            // property access throw a NullReferenceException.
            _itemFilterGroup = filters;
        }

        public override void Reset()
        {
            // Goes through the properties, so the shared group's descriptions are emptied, not a
            // copy of them.
            CustomListDesc1 = string.Empty;
            CustomListDesc2 = string.Empty;
            CustomListDesc3 = string.Empty;
        }

        public override IEnumerable<RFItemsRegisterDetailDataModel> SearchEntities()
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
                // Read from the shared group each time; nothing is cached here.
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
    }
}
