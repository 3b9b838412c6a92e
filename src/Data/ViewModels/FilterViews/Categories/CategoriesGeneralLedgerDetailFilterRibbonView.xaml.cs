/*
 * Keeps a general-ledger detail filter ribbon in step with a
 * CategoriesGeneralLedgerDetailDataViewModel. The ribbon has accounts and categories selection
 * controls, a transaction-period combo box and a source-journal combo box. InitialiseFilterItems
 * loads each control from FilterPropertyProvider before attaching the handlers, and the handlers
 * then write selections back. The _notTrigger flag lets OnFiltersReset set the source-journal
 * combo without its handler writing to the model.
 */
using System;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories
{
	/// <summary>
	/// Interaction logic for CategoriesGeneralLedgerDetailFilterRibbonView.xaml
	/// </summary>
	public partial class CategoriesGeneralLedgerDetailFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// True only while OnFiltersReset runs. Only the source-journal handler checks it.
		/// </summary>
		private bool _notTrigger;

		public CategoriesGeneralLedgerDetailFilterRibbonView() : this(null)
		{
			// Runs after the main constructor, which with a null model has skipped
			// InitialiseFilterItems.
			ResetFilters();
		}

		public CategoriesGeneralLedgerDetailFilterRibbonView(IReportDataViewModel categoriesGeneralLedgerDetailDataViewModel)
			: base(categoriesGeneralLedgerDetailDataViewModel)
		{
			InitializeComponent();

			// The direct cast passes null through, but a non-null model of another type throws
			// InvalidCastException.
			if (CatGLDataViewModel != null)
				InitialiseFilterItems();
		}

		/// <summary>
		/// Gets period13option.
		/// </summary>
		public Period13Options Period13Option
		{
			get { return cmbFilterByTransaction.SelectedPeriod13Option; }
		}

		//Note this is just a convenience function to miminize casting, if there is a need to optimze this, revert it back to non conenience function
		private CategoriesGeneralLedgerDetailDataViewModel CatGLDataViewModel
		{
			get
			{
				// Every handler goes through this cast, so each one needs a model of this type to
				// be present.
				return (CategoriesGeneralLedgerDetailDataViewModel)DataViewModel;
			}
		}

		public override void OnFiltersReset()
		{
			// Set before touching the controls so cmbFilterSourceJournal_SelectionChanged returns
			// early during the reset.
			_notTrigger = true;
			acctsSelControl.ResetControl();
			categoriesSelControl.ResetControl();
			// The transaction handler ignores _notTrigger, so a change here writes the same
			// DisplayTransaction back to the model.
			cmbFilterByTransaction.SelectedPeriod13Option = CatGLDataViewModel.FilterPropertyProvider.DisplayTransaction;
			cmbFilterSourceJournal.SelectedValue = CatGLDataViewModel.FilterPropertyProvider.SourceJournal;
			// Cleared last so that later user changes to the source journal reach the model again.
			_notTrigger = false;
		}

		/// <summary>
		/// Initialise filter items.
		/// </summary>
		private void InitialiseFilterItems()
		{
			// Values are assigned before the handlers below are attached, so loading them does not
			// write back to the model.
			acctsSelControl.PreSelectedIds = CatGLDataViewModel.FilterPropertyProvider.AccountFilters;
			categoriesSelControl.PreSelectedIds = CatGLDataViewModel.FilterPropertyProvider.CategoriesFilters;
			cmbFilterByTransaction.SelectedPeriod13Option = CatGLDataViewModel.FilterPropertyProvider.DisplayTransaction;
			cmbFilterSourceJournal.SelectedValue = CatGLDataViewModel.FilterPropertyProvider.SourceJournal;

			//Event Registration
			acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
			acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;
			categoriesSelControl.EntitySelectionBrowseButtonClicked += categoriesSelControl_EntitySelectionBrowseButtonClicked;
			categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;
			cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
			cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
		}

		private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			CatGLDataViewModel.FilterPropertyProvider.DisplayTransaction = cmbFilterByTransaction.SelectedPeriod13Option;
		}

		private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_notTrigger)
				return;
			// This requires SelectedValue to hold a boxed SourceJournalTypes, because it is
			// unboxed directly.
			CatGLDataViewModel.FilterPropertyProvider.SourceJournal = (SourceJournalTypes)cmbFilterSourceJournal.SelectedValue;
		}

		private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			CatGLDataViewModel.FilterPropertyProvider.CategoriesFilters = args.EntitySelection.SelectedEntityIds;
		}

		private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			// Reloads the stored category ids just before browsing, so the picker opens with the
			// current selection.
			categoriesSelControl.PreSelectedIds = CatGLDataViewModel.FilterPropertyProvider.CategoriesFilters;
		}

		private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			CatGLDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
		}

		private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			// Does the same for accounts, so the picker reflects AccountFilters.
			acctsSelControl.PreSelectedIds = CatGLDataViewModel.FilterPropertyProvider.AccountFilters;
		}
	}
}
