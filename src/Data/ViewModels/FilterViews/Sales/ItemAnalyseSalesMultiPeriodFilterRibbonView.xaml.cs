/*
 * Mirrors the item, zero-balance and analyse-mode filters of a multi-period item sales analysis
 * between ribbon controls and the view model's two property providers. Construction copies the
 * current provider values into the controls first and only then attaches change handlers, so the
 * initial values are not written back. After that, each control change is pushed into the matching
 * provider. A reset clears the item selector and reloads the other two controls from the
 * providers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
	/// <summary>
	/// Ribbon Filters view for items sales analyse - displays used filters
	/// </summary>
	public partial class ItemAnalyseSalesMultiPeriodFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// Cast with as, so this is null whenever the base view model does not implement the
		/// multi-period interface, as with the parameterless constructor's null; the selection and
		/// browse handlers check for that and then do nothing.
		/// </summary>
		public IItemAnalyseSalesMultiPeriodDataViewModel DataViewModel => base.DataViewModel as IItemAnalyseSalesMultiPeriodDataViewModel;

		public ItemAnalyseSalesMultiPeriodFilterRibbonView()
			: this(null)
		{
		}

		public ItemAnalyseSalesMultiPeriodFilterRibbonView(IItemAnalyseSalesDataViewModel saleViewModel) : base(saleViewModel)
		{
			this.InitializeComponent();
			this.InitialiseFilterItems();
		}

		private void InitialiseFilterItems()
		{
			if (this.DataViewModel != null)
			{
				this.itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemFilters;
				this.chkIncludeZeroBal.IsChecked = DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
				this.cmbAnalyseModeFilter.SelectedValue = DataViewModel.CustomFilterPropertyProvider.AnalyseMode;
			}
			this.itemsSelControl.EntitySelectionBrowseButtonClicked += itemsSelControl_EntitySelectionBrowseButtonClicked;
			this.itemsSelControl.EntitySelectionChanged += itemsSelControl_EntitySelectionChanged;
			this.chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
			this.chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
			this.cmbAnalyseModeFilter.SelectionChanged += cmbAnalyseModeFilter_SelectionChanged;
		}

		/// <summary>
		/// Handle analyse mode selection change
		/// </summary>
		private void cmbAnalyseModeFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.DataViewModel != null)
			{
				this.DataViewModel.CustomFilterPropertyProvider.AnalyseMode = cmbAnalyseModeFilter.SelectedValue.Value;
			}
		}

		/// <summary>
		/// Handle item filter selection change
		/// </summary>
		private void itemsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			if (this.DataViewModel != null)
			{
				this.DataViewModel.FilterPropertyProvider.ItemFilters = args.EntitySelection.SelectedEntityIds;
			}
		}

		/// <summary>
		/// Update selected items when selection popup opening
		/// </summary>
		private void itemsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			if (this.DataViewModel != null)
			{
				// Reloads the selector from the provider each time the popup opens, so it shows
				// the stored item filters rather than whatever the control last held.
				this.itemsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.ItemFilters;
			}
		}

		//Handle include zero balance change
		private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
		{
			// An indeterminate (null) check state is stored as false.
			this.DataViewModel.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.HasValue ? chkIncludeZeroBal.IsChecked.Value : false;
		}

		public override void OnFiltersReset()
		{
			itemsSelControl.ResetControl();
			// These are set after the handlers are attached, so a changed value raises them, and
			// they write the same value back into the providers.
			this.chkIncludeZeroBal.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
			this.cmbAnalyseModeFilter.SelectedValue = this.DataViewModel.CustomFilterPropertyProvider.AnalyseMode;
		}
	}
}
