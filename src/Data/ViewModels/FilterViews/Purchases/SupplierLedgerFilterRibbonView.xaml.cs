/*
 * Ties the supplier ledger filter ribbon to a SupplierLedgerDataViewModel's filter property
 * provider for the card selection and the identifier text. The constructor loads both controls
 * from the provider when a view model was given, then attaches handlers so later edits flow back
 * to the provider. The parameterless constructor passes null and only attaches the handlers.
 * OnFiltersReset clears the card selection and the identifier.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Data.Enums;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.ValidationRules;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Resources.ViewModels.Dialog;
using VALNEVIK.Huxley.RF.Core.Services.Presentation.Commands;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.Dialog;
using VALNEVIK.Huxley.RF.Core.Presentation.Views.Dialog.More;
using VALNEVIK.Huxley.RF.Core.Services.Presentation.Dialog;
using VALNEVIK.Huxley.RF.Core.Services;
using VALNEVIK.Huxley.RF.Core.Services.Presentation.Base;
using VALNEVIK.Huxley.RF.Core.Services.Services.API;
using VALNEVIK.Huxley.RF.Core.Services.Services.Rendering;
using VALNEVIK.Huxley.RF.Core.Services.Services.Rendering.Base;
using VALNEVIK.Huxley.RF.Core.Services.Services.Rendering.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
	/// <summary>
	/// Interaction logic for SupplierLedgerFilterRibbonView.xaml
	/// </summary>
	public partial class SupplierLedgerFilterRibbonView : ReportPrimaryFiltersView
	{
        public SupplierLedgerFilterRibbonView(SupplierLedgerDataViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();

			this.InitialiseFilterItems();
		}
        public SupplierLedgerFilterRibbonView() : this(null) { }

        public SupplierLedgerDataViewModel DataViewModel
		{
			// Null when base.DataViewModel is null or is not a SupplierLedgerDataViewModel; in
			// that case InitialiseFilterItems skips reading the provider.
			get { return base.DataViewModel as SupplierLedgerDataViewModel; }
		}


		private void InitialiseFilterItems()
		{
			if (this.DataViewModel != null)
			{
				this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
				this.txtIdentifier.Text = this.DataViewModel.FilterPropertyProvider.Identifier;
			}


			// Attached after the controls are filled, so the initial values are not written back
			// to the provider.
			this.cardsSelControl.EntitySelectionBrowseButtonClicked += this.cardsSelControl_EntitySelectionBrowseButtonClicked;
			this.cardsSelControl.EntitySelectionChanged += this.cardsSelControl_EntitySelectionChanged;

			txtIdentifier.TextChanged += this.IdentifierChanged;
		}	

		private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			if (DataViewModel != null)
			{
				// Stores the ids the user picked; the browse handler reads them back.
				DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
			}
		}

		private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			if (DataViewModel != null)
			{
				// Restores the preselection to the card ids the provider last received from
				// cardsSelControl_EntitySelectionChanged.
				cardsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CardFilters;
			}
		}

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            this.DataViewModel.FilterPropertyProvider.Identifier = this.txtIdentifier.Text;
        }

		public override void OnFiltersReset()
		{
			this.cardsSelControl.ResetControl();
			// Setting Text to empty raises TextChanged, so IdentifierChanged also clears
			// Identifier in the provider.
			this.txtIdentifier.Text = string.Empty;
		}
	}
}
