/*
 * Item transactions filters: an item filter group, an optional source journal, selected item ids
 * and a period-13 option on top of the base report filters.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	/// <summary>
	///     The RF item transactions filter property provider.
	/// </summary>
	public interface IItemTransactionsFilterProperties : IReportFilterProperties
    {
       ItemTransactionsFilterGroup ItemFilterGroup { get; }

       /// <summary>
       /// Nullable, so null is a legal value distinct from any journal id.
       /// </summary>
       int? SelectedSourceJournal { get; set; }

       IEnumerable<int> SelectedItems { get; set; }

        Period13Options SelectedP13Option { get; set; }

    }
}
