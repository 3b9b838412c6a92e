/*
 * Binds a categories profit-and-loss report's filter ribbon to its data view model, covering
 * category selection, consolidation, whole-dollar rounding and the transaction display option.
 * With a model, InitialiseFilterItems first copies stored values into the controls and only then
 * attaches handlers, which write later user changes back to FilterPropertyProvider or
 * DataViewProperties. HasFilters and OnFiltersReset extend the base ribbon's filter state with
 * these controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories
{
    /// <summary>
    /// Interaction logic for CategoriesProfitAndLossFilterRibbonView.xaml
    /// </summary>
    public partial class CategoriesProfitAndLossFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Uses "as", so it is null when no model was passed or the model is another type.
        /// </summary>
        private CategoriesProfitAndLossDataViewModel CategoriesProfitAndLossDataViewModel { get { return DataViewModel as CategoriesProfitAndLossDataViewModel; } }

        public CategoriesProfitAndLossFilterRibbonView()
            : this(null)
        { }

        public CategoriesProfitAndLossFilterRibbonView(CategoriesProfitAndLossDataViewModel categoriesProfitAndLossDataViewModel)
            : base(categoriesProfitAndLossDataViewModel)
        {
            InitializeComponent();
            if (CategoriesProfitAndLossDataViewModel != null)
                InitialiseFilterItems();
        }

        /// <summary>
        /// Values are pushed into the controls before any handler is attached, so these initial
        /// assignments do not trigger handlers writing them back.
        /// </summary>
        private void InitialiseFilterItems()
        {
            categoriesSelControl.PreSelectedIds = CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.CategoriesFilters;
            chkConsolidated.IsChecked = CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.IsConsolidated;
            chkRoundDollar.IsChecked = CategoriesProfitAndLossDataViewModel.DataViewProperties.RoundToWholeDollar;
            cmbFilterByTransaction.SelectedPeriod13Option = CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.DisplayTransaction;
            categoriesSelControl.EntitySelectionBrowseButtonClicked += categoriesSelControl_EntitySelectionBrowseButtonClicked;
            categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
            // Checked and Unchecked share one handler that reads the box's current state, so a
            // single method covers both directions.
            chkConsolidated.Checked += chkConsolidated_Checked;
            chkConsolidated.Unchecked += chkConsolidated_Checked;
            chkRoundDollar.Checked += chkRoundDollar_Checked;
            chkRoundDollar.Unchecked += chkRoundDollar_Checked;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.DisplayTransaction = cmbFilterByTransaction.SelectedPeriod13Option;
        }

        private void chkRoundDollar_Checked(object sender, RoutedEventArgs e)
        {
            // GetValueOrDefault maps an indeterminate (null) state to false.
            CategoriesProfitAndLossDataViewModel.DataViewProperties.RoundToWholeDollar = chkRoundDollar.IsChecked.GetValueOrDefault();
        }

        private void chkConsolidated_Checked(object sender, RoutedEventArgs e)
        {
            CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.IsConsolidated = chkConsolidated.IsChecked.GetValueOrDefault();
        }

        private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            categoriesSelControl.PreSelectedIds = CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.CategoriesFilters;
        }

        private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.CategoriesFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// True when the base reports filters, any categories are preselected, or either checkbox
        /// is ticked; a ticked rounding box alone counts as a filter.
        /// </summary>
        public override bool HasFilters
        {
            // PreSelectedIds is set only at initialisation and on browse clicks, so this reflects
            // the selection as of the last browse.
            get { return base.HasFilters || (categoriesSelControl.PreSelectedIds != null && categoriesSelControl.PreSelectedIds.Any()) || chkRoundDollar.IsChecked.GetValueOrDefault() || chkConsolidated.IsChecked.GetValueOrDefault();  }
        }

        /// <summary>
        /// Reloading the checkboxes fires their handlers, which write the same model values
        /// straight back.
        /// </summary>
        public override void OnFiltersReset()
        {
            categoriesSelControl.ResetControl();
            chkRoundDollar.IsChecked = CategoriesProfitAndLossDataViewModel.DataViewProperties.RoundToWholeDollar;
            chkConsolidated.IsChecked = CategoriesProfitAndLossDataViewModel.FilterPropertyProvider.IsConsolidated;
        }
    }
}
