/*
 * Item purchase filters: base report filters plus a settable collection of integer item ids.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	public interface IItemPurchaseFilterProperties :  IReportFilterProperties
	{
		/// <summary>
		/// The contract sets no rule for null or empty.
		/// </summary>
		IEnumerable<int> ItemFilters { get; set; }
	}
}
