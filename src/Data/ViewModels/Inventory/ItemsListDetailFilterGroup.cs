/*
 * Holds the three custom-list descriptions that the additional-filters window edits and that
 * BuildFilters compares against each row's item. Reset clears them to empty strings, which the
 * filter build treats the same as null, so a reset group adds no conditions.
 */
using System;
using System.Collections.Generic;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

using System.Linq.Expressions;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	[Serializable()]
	public class ItemsListDetailFilterGroup : ReportEnityFilterGroup<RFItemsListDetailDataModel>
	{
		/// <summary>
		/// ForeignCurrencyIds is not touched here, so it keeps its value across a reset.
		/// </summary>
		public override void Reset()
		{
			CustomListDesc1 = string.Empty;
			CustomListDesc2 = string.Empty;
			CustomListDesc3 = string.Empty;
		}

		public override IEnumerable<RFItemsListDetailDataModel> SearchEntities()
		{
			return null;
		}

		public override IEnumerable<int> SearchEntityIds()
		{
			return null;
		}

		/// <summary>
		/// Query-type filter properties; an empty or null value means no restriction on the
		/// matching item custom list.
		/// </summary>
		[ReportFilterProperty(ReportFilterType.Query)]
		public string CustomListDesc1 { get; set; }

		[ReportFilterProperty(ReportFilterType.Query)]
		public string CustomListDesc2 { get; set; }

		[ReportFilterProperty(ReportFilterType.Query)]
		public string CustomListDesc3 { get; set; }

		[ReportFilterProperty(ReportFilterType.Query)]
		public IEnumerable<int> ForeignCurrencyIds { get; set; }
	}
}
