/*
 * Binds the payables report filter ribbon to the filter property provider of an
 * IPayablesDataViewModel. Each control is first loaded from the provider, then its change events
 * write the user's edits back. The constructor decides whether the currency controls appear and
 * which grid row the zero-balance checkbox takes, and loads the controls only when a payables view
 * model is present. Loading runs with _notTriggerEvent set, so the ageing-method combo's handler
 * ignores it. OnFiltersReset later reloads the controls from the provider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
	public partial class PayablesBaseFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// True only while InitialiseFilterItems loads the controls.
		/// cmbFilterByAgeingMethod_SelectionChanged returns early while it is set, so setting
		/// SelectedIndex from the provider does not write UseBillTerms back.
		/// </summary>
		private bool _notTriggerEvent;

		public PayablesBaseFilterRibbonView(IReportDataViewModel purchaseViewModel)
			: base(purchaseViewModel)
		{
			InitializeComponent();

			// GetType compares the exact runtime type, so a subclass of
			// PayablesReconciliationSummaryDataViewModel takes the else branch. A null view model
			// also takes it, because ?. yields null.
			if (DataModelsService.RFDataViewModelFactory.IsMulticurrencyEnabled && purchaseViewModel?.GetType() == typeof(PayablesReconciliationSummaryDataViewModel))
			{
				this.chkShowOriginatingCurrency.Visibility = Visibility.Visible;
				this.txtCurrencies.Visibility = Visibility.Visible;
				this.currenciesSelControl.Visibility = Visibility.Visible;
				this.chkIncludeZeroBal.SetValue(Grid.RowProperty, 2);
			}
			else
			{
				this.chkShowOriginatingCurrency.Visibility = Visibility.Collapsed;
				txtCurrencies.Visibility = Visibility.Collapsed;
				this.currenciesSelControl.Visibility = Visibility.Collapsed;
				this.chkIncludeZeroBal.SetValue(Grid.RowProperty, 1);
			}

			// DataViewModel is null when no view model was passed or when it does not implement
			// IPayablesDataViewModel. InitialiseFilterItems reads the provider without further
			// checks, so it runs only past this test.
			if (this.DataViewModel != null)
			{
				this.InitialiseFilterItems();
			}
		}
		public PayablesBaseFilterRibbonView() : this(null) { }

		public IPayablesDataViewModel DataViewModel
		{
			get { return base.DataViewModel as IPayablesDataViewModel; }
		}

		public IPayablesBaseFilterProperties FilterProperties
		{
			// Reads base.DataViewModel directly rather than the cast DataViewModel property. The
			// result is null when ReportFilterProperties does not implement
			// IPayablesBaseFilterProperties.
			get { return base.DataViewModel.ReportFilterProperties as IPayablesBaseFilterProperties; }
		}

		private void InitialiseFilterItems()
		{
			this._notTriggerEvent = true;
			// Controls are filled before any handler is attached below, so these assignments do
			// not echo back into the provider.
			this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
			this.txtIdentifier.Text = this.DataViewModel.FilterPropertyProvider.Identifier;
			this.chkIncludeZeroBal.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
			this.chkShowOriginatingCurrency.IsChecked = this.DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
			this.currenciesSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CurrencyFilters;

			this.cardsSelControl.EntitySelectionBrowseButtonClicked += this.cardsSelControl_EntitySelectionBrowseButtonClicked;
			this.cardsSelControl.EntitySelectionChanged += this.cardsSelControl_EntitySelectionChanged;
			this.currenciesSelControl.EntitySelectionBrowseButtonClicked += this.currenciesSelControl_EntitySelectionBrowseButtonClicked;
			this.currenciesSelControl.EntitySelectionChanged += this.currenciesSelControl_EntitySelectionChanged;
			this.txtIdentifier.TextChanged += this.IdentifierChanged;
			this.chkIncludeZeroBal.Checked += this.chkIncludeZeroBal_Changed;
			this.chkIncludeZeroBal.Unchecked += this.chkIncludeZeroBal_Changed;

			// Filters by Age
			this.cmbFilterByAgeingMethod.Items.Add("Number of Days Since P.O. Date");
			this.cmbFilterByAgeingMethod.Items.Add("Days Overdue Using Purchase Terms");
			// UseBillTerms true selects index 1, the purchase-terms item, and false selects index
			// 0, the P.O. date item. The two Items.Add calls above must keep this order for the
			// mapping to hold.
			this.cmbFilterByAgeingMethod.SelectedIndex = this.DataViewModel.FilterPropertyProvider.UseBillTerms ? 1 : 0;
			this.chkShowOriginatingCurrency.Checked += chkOriginatingCurrency_Changed;
			this.chkShowOriginatingCurrency.Unchecked += chkOriginatingCurrency_Changed;
			this._notTriggerEvent = false;
		}

		void chkOriginatingCurrency_Changed(object sender, RoutedEventArgs e)
		{
			if (this.DataViewModel != null)
			{
				// IsChecked is nullable, and an indeterminate (null) state is stored as false.
				// chkIncludeZeroBal_Changed follows the same pattern.
				this.DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency = this.chkShowOriginatingCurrency.IsChecked.HasValue ? this.chkShowOriginatingCurrency.IsChecked.Value : false;
			}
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
				// Refreshes the control's preselection from the ids the provider last stored
				// through cardsSelControl_EntitySelectionChanged.
				this.cardsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CardFilters;
			}
		}

		private void currenciesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			if (this.DataViewModel != null)
			{
				this.DataViewModel.FilterPropertyProvider.CurrencyFilters = args.EntitySelection.SelectedEntityIds;
			}
		}

		private void currenciesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			if (this.DataViewModel != null)
			{
				this.currenciesSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.CurrencyFilters;
			}
		}

		private void chkIncludeZeroBal_Changed(object sender, RoutedEventArgs e)
		{
			if (this.DataViewModel != null)
			{
				this.DataViewModel.FilterPropertyProvider.IncludeZeroBalance = this.chkIncludeZeroBal.IsChecked.HasValue
					? this.chkIncludeZeroBal.IsChecked.Value
					: false;
			}
		}

		private void IdentifierChanged(object sender, TextChangedEventArgs e)
		{
			if (this.DataViewModel != null)
			{
				this.DataViewModel.FilterPropertyProvider.Identifier = this.txtIdentifier.Text;
			}
		}

		private void cmbFilterByAgeingMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this._notTriggerEvent)
			{
				return;
			}
			if (this.DataViewModel == null || e.AddedItems.Count == 0)
			{
				return;
			}
			var value = e.AddedItems[0] as string;
			if (value == null)
			{
				return;
			}

				// Matching is by item text, so this literal must equal the string added in
				// InitialiseFilterItems. Any other item, such as the P.O. date one, sets false.
				this.DataViewModel.FilterPropertyProvider.UseBillTerms = value.Equals("Days Overdue Using Purchase Terms");
		}

		public override void OnFiltersReset()
		{
			this.cardsSelControl.ResetControl();
			this.currenciesSelControl.ResetControl();
			// Setting these controls raises their change handlers, which write the same provider
			// values back. Clearing txtIdentifier also stores an empty Identifier through
			// IdentifierChanged. _notTriggerEvent is false here, so the combo handler rewrites
			// UseBillTerms with the value just read from it.
			this.chkIncludeZeroBal.IsChecked = this.DataViewModel.FilterPropertyProvider.IncludeZeroBalance;
			this.chkShowOriginatingCurrency.IsChecked = this.DataViewModel.FilterPropertyProvider.ShowOriginatingCurrency;
			this.txtIdentifier.Text = string.Empty;
			this.cmbFilterByAgeingMethod.SelectedIndex = this.DataViewModel.FilterPropertyProvider.UseBillTerms ? 1 : 0;
		}
	}
}
