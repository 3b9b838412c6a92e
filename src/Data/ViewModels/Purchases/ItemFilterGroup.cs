/*
 * Adapts the host's item filter group for purchase reports. The three custom list descriptions are
 * stored in the wrapped RfItemFilterGroup, while the three indexes live only on this object. Reset
 * clears the descriptions to empty and the indexes to -1. Both entity search methods return null.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	[Serializable]
	public class ItemFilterGroup : ReportEnityFilterGroup<RFItemAnalysePurchasesMultiPeriodDataModel>
	{
		private readonly RfItemFilterGroup _filterProperties;

		/// <summary>
		/// Creates its own empty host group, so the description properties have a backing object.
		/// </summary>
		public ItemFilterGroup()
			: this(new RfItemFilterGroup())
		{
		}

		public ItemFilterGroup(RfItemFilterGroup filterProperties)
		{
			_filterProperties = filterProperties;
		}

		public override void Reset()
		{
			CustomListDesc1 = String.Empty;
			CustomListIndex1 = -1;
			CustomListDesc2 = String.Empty;
			CustomListIndex2 = -1;
			CustomListDesc3 = String.Empty;
			CustomListIndex3 = -1;
		}

		public override IEnumerable<RFItemAnalysePurchasesMultiPeriodDataModel> SearchEntities()
		{
			return null;
		}

		public override IEnumerable<int> SearchEntityIds()
		{
			return null;
		}

		/// <summary>
		/// Unlike the descriptions, the indexes are not written to the host group, so only the
		/// descriptions reach the stored filter properties.
		/// </summary>
		public Int32 CustomListIndex1 { get; set; }

		public Int32 CustomListIndex2 { get; set; }

		public Int32 CustomListIndex3 { get; set; }

		[ReportFilterProperty(ReportFilterType.FilterGroup)]
		public String CustomListDesc1
		{
			get { return _filterProperties.CustomListDesc1; }
			set { _filterProperties.CustomListDesc1 = value; }
		}

		[ReportFilterProperty(ReportFilterType.FilterGroup)]
		public String CustomListDesc2
		{
			get { return _filterProperties.CustomListDesc2; }
			set { _filterProperties.CustomListDesc2 = value; }
		}

		[ReportFilterProperty(ReportFilterType.FilterGroup)]
		public String CustomListDesc3
		{
			get { return _filterProperties.CustomListDesc3; }
			set { _filterProperties.CustomListDesc3 = value; }
		}
	}
}
