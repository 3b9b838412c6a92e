/*
 * Serves a category list report by loading all category rows from RFDataViewModelFactory and
 * optionally narrowing them to a set of category ids. The constructor copies a CATEGORY_IDS
 * parameter into a lazily created CategoryListFilterProperties. That object builds the predicate
 * and reports whether a filter is active, and the base class reaches it through
 * BaseFilterProperties. Rows are sorted by CategoryNumber, and ResetFilters clears the selection
 * before the base reset.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class CategoryListDataViewModel : ReportDataViewModel<RFCategoryListDataModel>
    {
        #region Data

        // ReSharper disable InconsistentNaming
        private IRibbonControl _primaryFilterView;
        // ReSharper restore InconsistentNaming

        #endregion
        #region Constructor

        public CategoryListDataViewModel(IRFServiceContext context, RFDataParameterCollection categoryParams)
            : base(context, categoryParams)
        {
            if (categoryParams != null && categoryParams.ContainsKey("CATEGORY_IDS"))
            {
                // The as cast gives null when the value is not an IEnumerable<int>, which leaves
                // the category filter off rather than throwing.
                var categoryNumbers = categoryParams["CATEGORY_IDS"] as IEnumerable<int>;
                // Reading FilterProperties here creates the filter object during construction.
                FilterProperties.CategoryNumber = categoryNumbers;
            }
            bool presumSampling = PresumeReportIsSampling;
        }

        #endregion

        #region Data Sources

        protected override ObservableCollection<RFCategoryListDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The data parameters are not used; narrowing to categories happens only through
            // FilterProperties.
            return new ObservableCollection<RFCategoryListDataModel>(RFDataViewModelFactory.GetCategoryListViewModels());
        }

        #endregion

        #region Sorting

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
                       {
                           new SortDescription("CategoryNumber", ListSortDirection.Ascending)
                       };
        }

        #endregion

        #region Filter Views
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new CategoryFilterRibbonView(this); 
                }
                return _primaryFilterView;
            }
        }


        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                return base.AdditionalFiltersView;
            }
        }

        #endregion
        #region Filter Properties

        public override ReportFilterProperties<RFCategoryListDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        private CategoryListFilterProperties _filterProps;
        public CategoryListFilterProperties FilterProperties
        {
            get
            {
                if (_filterProps == null)
                {
                    // Unlike the account reports, the filter object is not seeded from a report
                    // parameter; any category selection arrives through the constructor.
                    _filterProps = new CategoryListFilterProperties();
                }
                return _filterProps;
            }
        }
        #endregion

        #region Reset Filters

        public override void ResetFilters()
        {
            // Sets CategoryNumber to null; because CATEGORY_IDS is only read in the constructor,
            // the original selection is not restored afterwards.
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }

        #endregion
    }


    #region Category List Filter Properties

    /// <summary>
    /// Category List Filter Properties 
    /// </summary>
    [Serializable()]
    public class CategoryListFilterProperties : ReportFilterProperties<RFCategoryListDataModel>
    {
        #region Construction

        public CategoryListFilterProperties()
        {
        }

        #endregion

        #region Filters

        /// <summary>
        /// Filter by selected categories
        /// </summary>
        [ReportFilterProperty(ReportFilterType.ComplexValue, "Categories")]
        public IEnumerable<int> CategoryNumber { get; set; }


        #endregion


        #region Reset Filters

        public override void ResetFilters()
        {
            CategoryNumber = null;
        }

        #endregion

        #region Query Builder

        /// <summary>
        /// Build the query predicate
        /// </summary>
        /// <returns>Expression to compare incoming records</returns>
        protected override Expression<Func<RFCategoryListDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate so each condition can be added with And.
            Expression<Func<RFCategoryListDataModel, bool>> predicate = PredicateBuilder.True<RFCategoryListDataModel>();

            if (CategoryNumber != null)
            {
                // The ids in CategoryNumber are compared with each row's Id. A null list includes
                // every row, while an empty list includes none.
                predicate = predicate.And(c => CategoryNumber.Contains(c.Id));
            }
            return predicate;
        }
        #endregion


        public override bool HasFilters
        {
            get
            {
                // An empty CategoryNumber list still counts as an active filter, because only null
                // turns it off.
                return base.HasFilters == true ||
                        CategoryNumber != null;
            }
        }
    }
    #endregion

}
