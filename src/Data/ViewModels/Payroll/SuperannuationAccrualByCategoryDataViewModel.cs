/*
 * Loads superannuation accruals for a date range and filters them by payroll category id.
 * GetDataModels queries the factory only when parameters are given and both FromDate and ToDate
 * from the base class have values; otherwise it returns an empty collection. Category ids reach
 * SuperannuationCategoriesFilter through UpdateSuperannuationCategories. That filter's predicate
 * keeps rows whose category is in the list, and PeriodString formats the same range for display.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    /// <summary>
    /// Superannuation category accrual report data view model
    /// </summary>
    public class SuperannuationAccrualByCategoryDataViewModel : PayrollReportDataViewModelBase<RFSuperannuationAccrualByFundDetailDataModel>
    {
        private VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll.SuperannuationAccrualByCategoryFilterRibbonView _primaryFilterView;
        /// <summary>
        /// The last collection returned by GetDataModels; it is only written there.
        /// </summary>
        private ObservableCollection<RFSuperannuationAccrualByFundDetailDataModel> _dataModels;
        private SuperannuationCategoriesFilter _filterProperties;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public SuperannuationAccrualByCategoryDataViewModel(IRFServiceContext context, RFDataParameterCollection codeParams)
            : base(context, codeParams)
        {
        }


        /// <summary>
        /// Report Period
        /// </summary>
        public string PeriodString
        {
            get
            {
                // Both ends of the range are needed; if either is missing the period text is
                // empty.
                if (FromDate.HasValue && ToDate.HasValue)
                {
                    return string.Format("{0} To {1}", Formatter.Instance.ShortDate(FromDate.Value),
                                         Formatter.Instance.ShortDate((ToDate.Value)));
                }

                return string.Empty;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first read and reused.
                return _primaryFilterView ??
                       (_primaryFilterView = new SuperannuationAccrualByCategoryFilterRibbonView(this));
            }
        }

        public override VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base.ReportFilterProperties<RFSuperannuationAccrualByFundDetailDataModel> BaseFilterProperties
        {
            // This getter is where the filter object is created, so it must be read before
            // UpdateSuperannuationCategories is called.
            get { return _filterProperties ?? (_filterProperties = new SuperannuationCategoriesFilter()); }
        }


        /// <summary>
        /// Returns a collection of SortDescriptions used as defaults for the view model.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // The first key is a nested property path, so rows group by the category description
            // of their fund detail group. They then sort by employee name and pay period end.
            return new SortDescriptionCollection
                   {
                       new SortDescription("SuperannuationFundDetailGroup.PayrollCategoryDescription",
                                           ListSortDirection.Ascending),
                       new SortDescription("EmployeeName", ListSortDirection.Ascending),
                       new SortDescription("PayPeriodEnd", ListSortDirection.Ascending)
                   };
        }


        protected override ObservableCollection<RFSuperannuationAccrualByFundDetailDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            // An empty collection, not null, is returned when the parameters or either date are
            // missing, so the view shows no rows and no query is made.
            if (dataParameters == null
                || !FromDate.HasValue || !ToDate.HasValue)
            {
                return new ObservableCollection<RFSuperannuationAccrualByFundDetailDataModel>();
            }

            IEnumerable<RFSuperannuationAccrualByFundDetailDataModel> models =
                DataModelsService.RFDataViewModelFactory
                                   .GetSuperannuationAccrualByFundDetailViewModels(FromDate.Value, ToDate.Value);

            // Kept in a field as well as returned.
            _dataModels = new ObservableCollection<RFSuperannuationAccrualByFundDetailDataModel>(models);

            return _dataModels;
        }

        public void UpdateSuperannuationCategories(IEnumerable<int> ids)
        {
            // Writes straight to the backing field, which is null until BaseFilterProperties has
            // been read. Nothing here re-applies the filter.
            _filterProperties.SuperannuationCategories = ids;
        }
    }

    /// <summary>
    /// Serializable filter state; SuperannuationCategories set to null means all categories.
    /// </summary>
    [Serializable]
    public class SuperannuationCategoriesFilter:ReportFilterProperties<RFSuperannuationAccrualByFundDetailDataModel>
    {
        [ReportFilterProperty(ReportFilterType.IdList, "CategoryList")]
        public IEnumerable<int> SuperannuationCategories { get; set; }


        public override void ResetFilters()
        {
            SuperannuationCategories = null;
        }

        protected override System.Linq.Expressions.Expression<Func<RFSuperannuationAccrualByFundDetailDataModel, bool>> BuildFilters()
        { 
            // An always-true seed, so with no category list every row passes.
            System.Linq.Expressions.Expression<Func<RFSuperannuationAccrualByFundDetailDataModel, bool>> filter = PredicateBuilder.True<RFSuperannuationAccrualByFundDetailDataModel>();

            if (SuperannuationCategories != null)
            {
                // An empty list, unlike null, keeps no row. The list is read through this each
                // time the predicate runs.
                filter = filter.And(t => SuperannuationCategories.Contains(t.PayrollCategoryId));
            }

            return filter;
        }

    }
}
