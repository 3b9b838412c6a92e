/*
 * Code-behind for the categories history report's ribbon filter. It keeps the category selection
 * control and the data view model's CategoryFilter in step in both directions: the control is
 * preselected from the filter at start-up and on every browse click, and every selection change is
 * written back to the filter. Resetting filters clears only the control.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;



namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts.Categories
{
    /// <summary>
    /// Interaction logic for CategoriesHistoryFilterRibbonView.xaml
    /// </summary>
    public partial class CategoriesHistoryFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Constructor

        /// <summary>
        /// Runs the main constructor with a null data view model, where InitialiseFilterItems skips
        /// the preselection before ResetFilters runs.
        /// </summary>
        public CategoriesHistoryFilterRibbonView()
            : this(null)
        {
            this.ResetFilters();
        }

        public CategoriesHistoryFilterRibbonView(CategoriesHistoryDataViewModel categoriesHistoryDataViewModel)
            : base(categoriesHistoryDataViewModel)
        {
            // The view model must be stored before InitialiseFilterItems reads it for
            // preselection, and InitializeComponent must run first because it creates
            // categoriesSelControl from the XAML.
            CategoriesHistoryListDataViewModel = categoriesHistoryDataViewModel;
            this.InitializeComponent();
            InitialiseFilterItems();
            
        }

        #endregion
        CategoriesHistoryDataViewModel CategoriesHistoryListDataViewModel { get; set; }

        #region Private Methods
        /// <summary>
        /// Initialises filter items.
        /// </summary>
        private void InitialiseFilterItems()
        {
            if (CategoriesHistoryListDataViewModel != null)
                this.categoriesSelControl.PreSelectedIds = CategoriesHistoryListDataViewModel.FilterPropertyProvider.CategoryFilter;
            // Both handlers are attached whether or not a view model was supplied.
            this.categoriesSelControl.EntitySelectionBrowseButtonClicked += new EventHandler(categoriesSelControl_EntitySelectionBrowseButtonClicked);
            this.categoriesSelControl.EntitySelectionChanged += new EntitySelectionChangedHandler(categoriesSelControl_EntitySelectionChanged);
        }

        private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
           // Refreshes the preselection from the current filter on every browse click, so the
           // browser opens with the latest stored selection even if the filter changed elsewhere.
           this.categoriesSelControl.PreSelectedIds=CategoriesHistoryListDataViewModel.FilterPropertyProvider.CategoryFilter ;
              
        }

        private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
           
                // The ids stored here are what the next browse click preselects, completing the
                // round trip between control and filter.
                CategoriesHistoryListDataViewModel.FilterPropertyProvider.CategoryFilter = args.EntitySelection.SelectedEntityIds;
            
        }


        #endregion 
        #region Overrides
        /// <summary>
        /// Only the control is cleared here; the view model's CategoryFilter keeps its value until
        /// a selection change writes to it.
        /// </summary>
        public override void OnFiltersReset()
        {
            this.categoriesSelControl.ResetControl();
        }

            #endregion
    }
}
