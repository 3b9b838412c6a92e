/*
 * Builds the row filter for the multi-period activity sales analysis and holds the analyse mode as
 * an extra filter setting. The constructor and ResetFilters both set the mode back to dollars
 * sold, and HasFilters treats any other mode as an active filter. BuildFilters reads the start and
 * end period from the data view model passed to the constructor. That field is marked
 * non-serialized, so it is not carried through serialization.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
    using VALNEVIK.Huxley.Utilities.Linq;

    [Serializable]
    public class ActivityAnalyseSalesMultiPeriodFilterProperties : ActivityAnalyseSalesBaseFilterProperties<RFActivityAnalyseSalesMultiPeriodDataModel>, IActivityAnalyseSalesMultiPeriodFilterProperties
    {
        [NonSerialized]
        private ActivityAnalyseSalesMultiPeriodDataViewModel DataViewModel;

        public ActivityAnalyseSalesMultiPeriodFilterProperties(ActivityAnalyseSalesMultiPeriodDataViewModel dataViewModel)
        {
            this.DataViewModel = dataViewModel;
            this.AnalyseMode = AnalyseMode.DollarsSold;
        }

        public override void ResetFilters()
        {
            base.ResetFilters();
            this.AnalyseMode = AnalyseMode.DollarsSold;
        }

        protected override Expression<Func<RFActivityAnalyseSalesMultiPeriodDataModel, bool>> BuildFilters()
        {
            var predicate = PredicateBuilder.True<RFActivityAnalyseSalesMultiPeriodDataModel>();

            if (!IncludeZeroBalance)
            {
                // Periods are one-based, so start is a zero-based index. For example, StartPeriod
                // 3 and EndPeriod 5 give start 2 and length 3, so Take(5).Skip(2) looks at
                // elements 2 to 4, which are periods 3 to 5.
                var start = this.DataViewModel.StartPeriod - 1;
                var length = (this.DataViewModel.EndPeriod - this.DataViewModel.StartPeriod) + 1;

                if (AnalyseMode == AnalyseMode.DollarsSold)
                {
                    // A row is kept when any value in the selected window is nonzero. A mode other
                    // than the three handled here adds no zero-balance condition.
                    predicate = predicate.And(x => x.SalesPeriods.Take(start + length).Skip(start).Any(v => v != 0));
                }
                else if (AnalyseMode == AnalyseMode.CostOfSales)
                {
                    predicate = predicate.And(x => x.CostOfSalesPeriods.Take(start + length).Skip(start).Any(v => v != 0));
                }
                else if (AnalyseMode == AnalyseMode.UnitsSold)
                {
                    predicate = predicate.And(x => x.SoldUnitsPeriods.Take(start + length).Skip(start).Any(v => v != 0));
                }
            }
            
            if (this.ActivityFilters != null)
            {
                // A null list means no id restriction, while an empty list matches no rows. The
                // lambda captures this object, so the list is read when the predicate is
                // evaluated.
                predicate = predicate.And(t => this.ActivityFilters.Contains(t.Id));
            }

            return predicate;
        }

        public override bool HasFilters
        {
            get
            {
                return base.HasFilters || this.AnalyseMode != AnalyseMode.DollarsSold;
            }
        }

        [ReportFilterProperty(ReportFilterType.Opened)]
        public AnalyseMode AnalyseMode { get; set; }
    }
}
