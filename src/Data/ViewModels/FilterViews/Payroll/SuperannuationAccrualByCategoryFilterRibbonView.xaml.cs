using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for SuperannuationAccrualByCategoryFilterRibbonView.xaml
    /// </summary>
    public partial class SuperannuationAccrualByCategoryFilterRibbonView : IRibbonControl, IFilterAndReset
    {
        #region Private Fields

        private readonly SuperannuationAccrualByCategoryDataViewModel _superannuationViewModel;

        #endregion

        #region Life cycle

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperannuationAccrualByCategoryFilterRibbonView" /> class.
        /// </summary>
        /// <param name="superannuationViewModel">The superannuation view model.</param>
        /// <exception cref="ArgumentNullException">If input param is null</exception>
        public SuperannuationAccrualByCategoryFilterRibbonView(SuperannuationAccrualByCategoryDataViewModel superannuationViewModel)
        {
            // Checked before InitializeComponent, so a null argument fails before any controls are
            // created.
            if(superannuationViewModel == null)
                throw new ArgumentNullException("superannuationViewModel");

            _superannuationViewModel = superannuationViewModel;

            InitializeComponent();
            // Centralize the preselected id at one place
            categoriesCtrl.PreSelectedIds = GetPreselectedIds();

            // Handlers are attached after the preselection, so the initial assignment is not
            // treated as a user change.
            categoriesCtrl.EntitySelectionChanged += OnSuperannuationContributionTypeEntitySelectionChanged;
            categoriesCtrl.EntitySelectionBrowseButtonClicked += OnSuperannuationContributionTypeEntitySelectionBrowseButtonClicked;
        }

        #endregion

        #region Implementation of IFilterAndReset

        /// <summary>
        /// Has Custom filter conditions or not
        /// </summary>
        public bool HasFilters
        {
            // A null category list means no category filter; any non-null list, even an empty one,
            // counts as a filter.
            get { return GetPreselectedIds() != null; }
        }

        /// <summary>
        /// Is Valid tells current regions state is valid or not. FALSE indicates that the report can not be run due to some issue.
        /// For example, TIMESHEET report can only be run when EMPLOYEES filter + DATE RANGE  filter is applied
        /// </summary>
        public bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// This method is called when filter reset event is fired.
        /// </summary>
        public void OnFiltersReset()
        {
            // Only the control is cleared; the stored categories change only through the
            // selection-changed handler.
            categoriesCtrl.ResetControl() ;
        }


        /// <summary>
        /// Any special routine required to be executed when Reset to default eg: Uncheck the Create new jobindex.
        /// TRUE indicates successful execution and ready to accept FALSE indicates for unsuccessful execution 
        /// and hence shouldn't reset filters.
        /// </summary>
        /// <returns>True, if routine is executed successfully.</returns>
        public bool ResetFilters()
        {
            // Always allows the reset, since this view has no extra routine that could fail.
            return true;
        }

        #endregion


        #region Private Methods

        #region EventHandlers

        /// <summary>
        /// Called when [superannuation contribution type entity selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.EntitySelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnSuperannuationContributionTypeEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Selected ids go through UpdateSuperannuationCategories instead of being assigned
            // directly, unlike the other views, so the view model owns how the categories are
            // stored.
            IEnumerable<int> selectedCategoryIds = args.EntitySelection.SelectedEntityIds;
            _superannuationViewModel.UpdateSuperannuationCategories(selectedCategoryIds);   
        }
        /// <summary>
        /// Called when [superannuation contribution type entity selection browse button clicked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSuperannuationContributionTypeEntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            categoriesCtrl.PreSelectedIds = GetPreselectedIds() ;
        }

        #endregion

        /// <summary>
        /// Gets the preselected ids.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<int> GetPreselectedIds()
        {
            // The direct cast throws InvalidCastException if BaseFilterProperties is not a
            // SuperannuationCategoriesFilter, and a null reference if it is null.
            return ((SuperannuationCategoriesFilter) _superannuationViewModel.BaseFilterProperties).SuperannuationCategories;
        }

        #endregion
    }
}
