/*
 * Connects the payables summary-with-tax filter ribbon to an IPayablesDataViewModel's filter
 * property provider, covering only the card selection and the identifier text. The constructor
 * fills both controls from the provider when a view model is present, then attaches handlers that
 * copy each edit back. OnFiltersReset clears both controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Data.Enums;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
	/// <summary>
	/// Interaction logic for PayablesSummaryWithTaxFilterRibbonView.xaml
	/// </summary>
	public partial class PayablesSummaryWithTaxFilterRibbonView : ReportPrimaryFiltersView
	{
		public PayablesSummaryWithTaxFilterRibbonView(IPayablesDataViewModel PayablesSummaryWithTaxDataViewModel)
            : base(PayablesSummaryWithTaxDataViewModel)
		{
			InitializeComponent();

			this.InitialiseFilterItems();
		}

        public PayablesSummaryWithTaxFilterRibbonView() :this(null) { }


		public IPayablesDataViewModel DataViewModel
		{
			// Null when the view model held by the base does not implement IPayablesDataViewModel.
			get { return base.DataViewModel as IPayablesDataViewModel; }
		}

		/// <summary>
		/// Reads from DataViewModel only when it is set; the parameterless constructor passes null.
		/// </summary>
		private void InitialiseFilterItems()
		{
			if (this.DataViewModel != null)
			{
				this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
				this.txtIdentifier.Text = this.DataViewModel.FilterPropertyProvider.Identifier;
			}

 
			// Handlers are attached even with no view model. They are attached after the initial
			// values are set, so loading the controls does not write to the provider.
			this.cardsSelControl.EntitySelectionBrowseButtonClicked += this.cardsSelControl_EntitySelectionBrowseButtonClicked;
			this.cardsSelControl.EntitySelectionChanged += this.cardsSelControl_EntitySelectionChanged;
			
			txtIdentifier.TextChanged += this.IdentifierChanged;

		}

		private void cardsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			if (this.DataViewModel != null)
			{
				this.DataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
			}
		}

		private void cardsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			if (this.DataViewModel != null)
			{
				// Refreshes the preselection from the card ids last stored by
				// cardsSelControl_EntitySelectionChanged.
				this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
			}
		}

        private void IdentifierChanged(object sender, TextChangedEventArgs e)
        {
            this.DataViewModel.FilterPropertyProvider.Identifier = this.txtIdentifier.Text;
        }

		public override void OnFiltersReset()
		{
			this.cardsSelControl.ResetControl();
			// Clearing the text raises TextChanged, so IdentifierChanged stores an empty
			// Identifier in the provider.
			this.txtIdentifier.Text = string.Empty;
		}
	}
}
