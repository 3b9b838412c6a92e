/*
 * Filter properties for multi-period item sales analysis. They build a predicate that optionally
 * drops items whose values are all zero within the selected period window, and that optionally
 * limits rows to chosen item ids. The window comes from the data view model's StartPeriod and
 * EndPeriod, read each time filters are built. The analyse mode picks which per-period array is
 * checked. The mode is kept in the shared FilterProperties object and is DollarsSold after
 * construction and after a reset.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Report.API.FilterProperties;
using VALNEVIK.Huxley.Report.API.FilterProperties.Sales;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    [Serializable]
    public class ItemAnalyseSalesMultiPeriodFilterProperties : ItemAnalyseSalesBaseFilterProperties<RFItemAnalyseSalesMultiPeriodDataModel, RfItemAnalyseSalesMultiPeriodFilterProperties>, IItemAnalyseSalesMultiPeriodFilterProperties
    {
        public ItemAnalyseSalesMultiPeriodFilterProperties(IItemAnalyseSalesMultiPeriodDataViewModel dataViewModel)
        {
            _dataViewModel = dataViewModel;
            // Setting the mode creates FilterProperties on first access.
            AnalyseMode = AnalyseMode.DollarsSold;
        }

        public override void ResetFilters()
        {
            base.ResetFilters();
            AnalyseMode = AnalyseMode.DollarsSold;
        }

        protected override System.Linq.Expressions.Expression<Func<RFItemAnalyseSalesMultiPeriodDataModel, bool>> BuildFilters()
        {
            var filter = PredicateBuilder.True<RFItemAnalyseSalesMultiPeriodDataModel>();

            if (!IncludeZeroBalance)
            {
                // Periods are 1-based: StartPeriod 3 and EndPeriod 5 give skip 2 and take 3, so
                // array positions 3 to 5 are checked, and a row passes if any of them is nonzero.
                var skipCount = _dataViewModel.StartPeriod - 1;
                var takeLength = _dataViewModel.EndPeriod - _dataViewModel.StartPeriod + 1;

                // The mode picks the array to test; a null array fails the row, and a mode outside
                // these three adds no zero-balance condition.
                if (AnalyseMode == AnalyseMode.DollarsSold)
                    filter = filter.And((Expression<Func<RFItemAnalyseSalesMultiPeriodDataModel, bool>>)(a => a.SalesPeriods != null && a.SalesPeriods.Skip(skipCount).Take(takeLength).Any(v => v != (decimal)0)));
                else if (AnalyseMode == AnalyseMode.CostOfSales)
                    filter = filter.And((Expression<Func<RFItemAnalyseSalesMultiPeriodDataModel, bool>>)(a => a.CostOfSalesPeriods != null && a.CostOfSalesPeriods.Skip(skipCount).Take(takeLength).Any(v => v != (decimal)0)));
                else if (AnalyseMode == AnalyseMode.UnitsSold)
                    filter = filter.And((Expression<Func<RFItemAnalyseSalesMultiPeriodDataModel, bool>>)(a => a.SoldUnitsPeriods != null && a.SoldUnitsPeriods.Skip(skipCount).Take(takeLength).Any(v => v != (decimal)0)));
            }

            if (ItemFilters != null)
            {
                // The lambda reads ItemFilters when the predicate runs, not when it is built. A
                // null list adds no condition, while an empty list matches no row.
                filter = filter.And((Expression<Func<RFItemAnalyseSalesMultiPeriodDataModel, bool>>)(t => ItemFilters.Contains(t.Id)));
            }
                        
            return filter;
        }

        /// <summary>
        /// A mode other than the default also counts as an active filter.
        /// </summary>
        public override bool HasFilters => base.HasFilters || AnalyseMode != AnalyseMode.DollarsSold;

        /// <summary>
        /// Not serialized, so a deserialized instance has no view model for period bounds.
        /// </summary>
        [NonSerialized]
        readonly IItemAnalyseSalesMultiPeriodDataViewModel _dataViewModel;

        [ReportFilterProperty(ReportFilterType.Primary)]
        public AnalyseMode AnalyseMode
        {
            // The analyse mode is stored in FilterProperties, not in this class; both enums keep one order.
            get { return (AnalyseMode)FilterProperties.AnalyseMode; }
            set { FilterProperties.AnalyseMode = (AnalyseSalesMode)value; }
        }
    }
}
