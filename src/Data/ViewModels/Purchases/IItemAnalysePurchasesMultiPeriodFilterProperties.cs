/*
 * Multi-period item purchase analysis filters: wrapped report API filter properties, a
 * zero-balance switch, item id filters, an item filter group and the analysis mode.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Report.API.FilterProperties.Purchases;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public interface IItemAnalysePurchasesMultiPeriodFilterProperties : IReportFilterProperties
    {
        #region Properties

        /// <summary>
        /// The global:: prefix resolves from the root namespace, so a nested namespace of the same
        /// name cannot shadow this type.
        /// </summary>
        global::VALNEVIK.Huxley.Report.API.FilterProperties.Purchases.RfItemAnalysePurchasesMultiPeriodFilterProperties FilterProperties { get; }

        bool IncludeZeroBalance { get; set; }

        IEnumerable<int> ItemFilters { get; set; }

        ItemFilterGroup ItemFilterGroup { get; }

        ItemAnalysePurchasesMode AnalyseMode { get; set; }

        #endregion
	}
}
