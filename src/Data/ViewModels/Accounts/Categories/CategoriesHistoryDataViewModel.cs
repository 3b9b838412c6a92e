/*
 * Supplies the categories history report. Its rows come from the factory's categories history
 * list. Filtering goes through one lazily created CategoriesHistoryFilterProperties instance,
 * which is exposed both as FilterPropertyProvider and as the base class's BaseFilterProperties.
 * The primary ribbon filter view is built once around this view model. Whenever the user has
 * chosen a sort, account number, account type and category number keys are added to it, and the
 * constructor clears the filters unless the report is presumed to be sampling.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Categories;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts.Categories;



namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Categories
{
    public class CategoriesHistoryDataViewModel :
        ReportDataViewModel<RFCategoriesHistoryDataModel>, ICategoriesHistoryDataViewModel
    {
        #region Readonly & Static Fields

        private IRibbonControl _primaryFilterView;

        #endregion

        #region Constructors

        public CategoriesHistoryDataViewModel(RFDataParameterCollection accountParams)
            : base(accountParams)
        {
            // When the report is presumed to be sampling, the constructor returns early, so
            // ResetFilters is not called and the filter provider is not created at this point.
            if (PresumeReportIsSampling)
                return;

            ResetFilters();
        }

        #endregion


        #region Protected Methods

        protected override ObservableCollection<RFCategoriesHistoryDataModel>
            GetDataModels(RFDataParameterCollection dataParameters)
        {

            // The rows come from the factory call alone; the dataParameters argument takes no part
            // in choosing them.
            IEnumerable<RFCategoriesHistoryDataModel> accountDataModels = RFDataViewModelFactory.GetCategoriesHistoryViewModels();
            return new ObservableCollection<RFCategoriesHistoryDataModel>(accountDataModels);
        }

        protected override void OnSorting()
        {
            // With no user sort, control passes to DefaultSortingWhenNoSorting. Otherwise each
            // missing key is inserted at index 0 in turn, so the last one inserted ends up first.
            // A sort by Amount alone becomes AccountNumber, AccountType, CategoryNumber, Amount. A
            // sort by AccountType descending becomes AccountNumber, CategoryNumber, AccountType
            // descending.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // CATEGORY NUMBER
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CategoryNumber"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CategoryNumber", ListSortDirection.Ascending));
                }

                // ACCOUNT CLASSIFICATION
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "AccountType"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("AccountType", ListSortDirection.Ascending));
                }

                // ACCOUNT NUMBER
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "AccountNumber"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("AccountNumber", ListSortDirection.Ascending));
                }
                return;
            }
            DefaultSortingWhenNoSorting();
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                   {
                       new SortDescription("CategoryNumber", ListSortDirection.Ascending),
                       new SortDescription("AccountType", ListSortDirection.Ascending),
                       new SortDescription("AccountNumber", ListSortDirection.Ascending)
                   };
        }

        #endregion

        #region Public Properties
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first access and cached, so every caller gets the same ribbon view
                // bound to this view model.
                return _primaryFilterView ??
                       (_primaryFilterView = new CategoriesHistoryFilterRibbonView(this));
            }
        }

        public override void ResetFilters()
        {
            // The provider's CategoryFilter is cleared before the base reset runs. Reading
            // FilterPropertyProvider here also creates the provider if it does not exist yet.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }
        #endregion


        #region Explicit Properties

        /// <summary>
        /// Returns the same instance as FilterPropertyProvider, so the base class and callers of
        /// the typed property share one filter state.
        /// </summary>
        public override ReportFilterProperties<RFCategoriesHistoryDataModel> BaseFilterProperties
        { get { return FilterPropertyProvider; } }

        public CategoriesHistoryFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_categoriesHistoryFilterProperties == null)
                {
                    _categoriesHistoryFilterProperties = new CategoriesHistoryFilterProperties();
                }
                return _categoriesHistoryFilterProperties;
            }
        } private CategoriesHistoryFilterProperties _categoriesHistoryFilterProperties;

        #endregion
    }
}
