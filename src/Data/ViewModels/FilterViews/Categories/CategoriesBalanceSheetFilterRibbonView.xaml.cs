/*
 * Keeps a balance-sheet filter ribbon in step with a CategoriesBalanceSheetDataViewModel. The
 * ribbon holds a categories selection control, a consolidated checkbox, a round-to-dollar checkbox
 * and a transaction-period combo box. When a model is present, the constructor copies the model's
 * stored values into the controls first and subscribes the handlers afterwards, so those initial
 * assignments are not written back. From then on each handler copies one control's value into
 * FilterPropertyProvider or DataViewProperties. HasFilters adds the category preselection and the
 * two checkboxes to the base check.
 */
using System;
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
	/// Interaction logic for CategoriesBalanceSheetFilterRibbonView.xaml
	/// </summary>
	public partial class CategoriesBalanceSheetFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// Uses `as`, so this is null when DataViewModel is missing or of another type. The
		/// constructor relies on that to skip setup, while the handlers and OnFiltersReset
		/// dereference it without a check.
		/// </summary>
		private CategoriesBalanceSheetDataViewModel CategoriesBalanceSheetDataViewModel
		{
			get { return DataViewModel as CategoriesBalanceSheetDataViewModel; }
		}

		/// <summary>
		/// Read directly from the combo box, not from the model.
		/// </summary>
		public Period13Options Period13Option
		{
			get { return cmbFilterByTransaction.SelectedPeriod13Option; }
		}

		/// <summary>
		/// Passes null through to the main constructor, which then skips InitialiseFilterItems.
		/// </summary>
		public CategoriesBalanceSheetFilterRibbonView() : this(null)
		{
        }

		public CategoriesBalanceSheetFilterRibbonView(CategoriesBalanceSheetDataViewModel categoriesBalanceSheetDataViewModel)
			: base(categoriesBalanceSheetDataViewModel)
		{
			InitializeComponent();

			// With a null model, as from the parameterless constructor, the controls keep their
			// XAML defaults and no handlers are attached.
			if (CategoriesBalanceSheetDataViewModel != null)
				InitialiseFilterItems();
		}

		/// <summary>
		/// Resets the category control and reloads both checkboxes from the model, but leaves the
		/// transaction combo as it is. If a checkbox value changes here, its attached handler
		/// writes that same value back to the model.
		/// </summary>
		public override void OnFiltersReset()
		{
			categoriesSelControl.ResetControl();
			chkConsolidated.IsChecked = CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.IsConsolidated;
			chkRoundDollar.IsChecked = CategoriesBalanceSheetDataViewModel.DataViewProperties.RoundToWholeDollar;
		}

		private void InitialiseFilterItems()
		{
			categoriesSelControl.PreSelectedIds = CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.CategoriesFilters;
			chkConsolidated.IsChecked = CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.IsConsolidated;
			chkRoundDollar.IsChecked = CategoriesBalanceSheetDataViewModel.DataViewProperties.RoundToWholeDollar;
			cmbFilterByTransaction.SelectedPeriod13Option = CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.DisplayTransaction;

			//Event Registration
			categoriesSelControl.EntitySelectionBrowseButtonClicked += categoriesSelControl_EntitySelectionBrowseButtonClicked;
			categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;
			cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
			chkConsolidated.Checked += chkConsolidated_Checked;
			chkConsolidated.Unchecked += chkConsolidated_Unchecked;
			chkRoundDollar.Checked += chkRoundDollar_Checked;
			// Both directions share one handler, which reads IsChecked rather than assuming
			// checked.
			chkRoundDollar.Unchecked += chkRoundDollar_Checked;
		}

		private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.DisplayTransaction = cmbFilterByTransaction.SelectedPeriod13Option;
		}

		private void chkRoundDollar_Checked(object sender, RoutedEventArgs e)
		{
			// GetValueOrDefault turns an indeterminate (null) state into false.
			CategoriesBalanceSheetDataViewModel.DataViewProperties.RoundToWholeDollar = chkRoundDollar.IsChecked.GetValueOrDefault();
		}

		private void chkConsolidated_Unchecked(object sender, RoutedEventArgs e)
		{
			CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.IsConsolidated = false;
		}

		private void chkConsolidated_Checked(object sender, RoutedEventArgs e)
		{
			CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.IsConsolidated = true;
		}

		private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			// Refreshes the preselection from the model just before browsing, so the picker opens
			// with the currently stored category ids.
			categoriesSelControl.PreSelectedIds = CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.CategoriesFilters;
		}

		private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			// Only the model is updated here; PreSelectedIds changes only at initialisation and on
			// browse.
			CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.CategoriesFilters = args.EntitySelection.SelectedEntityIds;
		}

		public override bool HasFilters
		{
			get
			{
				// The local controls are inspected only when the base reports no filters. Example:
				// base false, PreSelectedIds empty and round-dollar checked gives true.
				var returnValue = base.HasFilters;
				if (!returnValue)
				{
					// A null or empty preselection counts as no category filter.
					var hasCatFilters = categoriesSelControl.PreSelectedIds != null && categoriesSelControl.PreSelectedIds.Any();
					var hasOptionsFilters = chkRoundDollar.IsChecked.GetValueOrDefault() || chkConsolidated.IsChecked.GetValueOrDefault();
					returnValue = hasCatFilters || hasOptionsFilters;
				}
				return returnValue;
			}
		}
	}
}
