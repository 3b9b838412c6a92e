/*
 * Filter group for item analyse-sales reports, wrapping an RfItemFilterGroup. The three
 * CustomListDesc properties read and write straight through to the wrapped object and are marked
 * as string report filters, while the CustomListIndex values are kept only on this object. Reset
 * clears the descriptions to empty and sets the indices to -1.
 */
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class ItemFilterGroup : ReportEnityFilterGroup<RFItemAnalyseSalesBaseDataModel>
    {
        /// <summary>
        /// Backing filter object: a fresh one by default, replaced by the constructor argument when
        /// one is given.
        /// </summary>
        private RfItemFilterGroup _filterProperties = new RfItemFilterGroup();

        public ItemFilterGroup()
		{
        }

        /// <summary>
        /// Wraps the passed instance directly, so property changes made here show up in the
        /// caller's object.
        /// </summary>
        public ItemFilterGroup(RfItemFilterGroup filters)
        {
            this._filterProperties = filters;
        }

        public override void Reset()
        {
            _filterProperties.CustomListDesc1 = string.Empty;
            _filterProperties.CustomListDesc2 = string.Empty;
            _filterProperties.CustomListDesc3 = string.Empty;

            // After Reset the indices are -1, whereas a new instance starts them at 0 because they
            // are auto-properties.
            CustomListIndex1 = -1;
            CustomListIndex2 = -1;
            CustomListIndex3 = -1;
        }

        public override IEnumerable<RFItemAnalyseSalesBaseDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds() 
        {
            return null;
        }

        public int CustomListIndex1
        {
            get;
            set;
        }

        public int CustomListIndex2
        {
            get;
            set;
        }

        public int CustomListIndex3
        {
            get;
            set;
        }

        /// <summary>
        /// Marked as a string-typed report filter; the value is stored in the wrapped
        /// RfItemFilterGroup.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.String)]
        public string CustomListDesc1 
        {
            get { return _filterProperties.CustomListDesc1; }
            set { _filterProperties.CustomListDesc1 = value; }
        }

        [ReportFilterProperty(ReportFilterType.String)]
        public string CustomListDesc2 
        {
            get { return _filterProperties.CustomListDesc2; }
            set { _filterProperties.CustomListDesc2 = value; }
        }

        [ReportFilterProperty(ReportFilterType.String)]
        public string CustomListDesc3 
        {
            get { return _filterProperties.CustomListDesc3; }
            set { _filterProperties.CustomListDesc3 = value; }
        }
    }
}
