/*
 * Binds the balance-sheet ribbon to an IBalanceSheetDataViewModel. The level combo and the
 * zero-balance check box map to FilterPropertyProvider, and the round-to-dollar check box maps to
 * DataViewProperties. An optional period-13 combo is never written to the model. Its changes raise
 * Period13OptionChanged, and its value is read or set through SelectedPeriod13Option. When
 * showP13Option is false, that combo and its label are collapsed, and they get neither a handler
 * nor a load-time value. HasFilters and ResetFilters extend the base rules so that a checked
 * round-to-dollar box also counts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
	/// <summary>
	/// Interaction logic for BalanceSheetFilterRibbonView.xaml
	/// </summary>
	public partial class BalanceSheetFilterRibbonView : ReportPrimaryFiltersView 
	{
		private IBalanceSheetDataViewModel BalanceSheetDVM
		{
			get { return DataViewModel as IBalanceSheetDataViewModel; }
		}

		bool _notTriggerEvent = false;

		public event EventHandler Period13OptionChanged;

		public Period13Options SelectedPeriod13Option
		{
			get { return cmbFilterByTransaction.SelectedPeriod13Option; }
			set { cmbFilterByTransaction.SelectedPeriod13Option = value; }
		}
        /// <summary>
        /// Fixed in the constructor from showP13Option; the parameterless constructor passes true.
        /// </summary>
        protected bool IsP13OptionEnabled = true;

		public BalanceSheetFilterRibbonView()
			: this(null,true)
		{
		}

		public BalanceSheetFilterRibbonView(IBalanceSheetDataViewModel balanceSheetDataViewModel,bool showP13Option)
			: base(balanceSheetDataViewModel)
		{
			InitializeComponent();
			IsP13OptionEnabled = showP13Option;
			// Runs even with a null view model; the control values are then left at their
			// defaults, but the handlers are still attached.
			InitialiseFilterItems();
            if (IsP13OptionEnabled)
			this.Loaded += OnFiltersViewLoaded;
		}

		private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
		{
			if (BalanceSheetDVM == null)
			{
				return;
			}
			_notTriggerEvent = true;
			// The period-13 selection is read from the 13OPTION report parameter only once the
			// view has loaded, and the flag keeps this from raising Period13OptionChanged.
			cmbFilterByTransaction.SelectedPeriod13Option = BalanceSheetDVM.GetReportParameter<Period13Options>("13OPTION");
			_notTriggerEvent = false;
		}

		private void InitialiseFilterItems()
        {
			// Collapsed removes the label and combo from the layout, so the ribbon closes the gap.
			lblFilterByTransaction.Visibility = IsP13OptionEnabled? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			cmbFilterByTransaction.Visibility = IsP13OptionEnabled ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			_notTriggerEvent = true;
			if (BalanceSheetDVM != null)
			{
				cmbFilterByLevel.SelectedValue = BalanceSheetDVM.FilterPropertyProvider.LevelFilter;
				chkIncludeZeroBal.IsChecked = BalanceSheetDVM.FilterPropertyProvider.IncludeZeroBalance;
				chkRoundDollar.IsChecked = BalanceSheetDVM.DataViewProperties.RoundToWholeDollar;
			}
			_notTriggerEvent = false;

			cmbFilterByLevel.SelectionChanged += cmbFilterByLevel_SelectionChanged;
            if (IsP13OptionEnabled)
            { 
			cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
            }
            chkIncludeZeroBal.Checked += chkIncludeZeroBal_Changed;
			chkIncludeZeroBal.Unchecked += chkIncludeZeroBal_Changed;
			chkRoundDollar.Checked += chkRoundDollar_Changed;
			chkRoundDollar.Unchecked += chkRoundDollar_Changed;
		}

		/// <summary>
		/// No suppression flag is set here. Each assignment that changes a control runs its
		/// handler, which writes the same value back to the model. Moving the period-13 combo to
		/// FullYear from another option also raises Period13OptionChanged.
		/// </summary>
		public override void OnFiltersReset()
		{
			cmbFilterByLevel.SelectedValue = BalanceSheetDVM.FilterPropertyProvider.LevelFilter;
			chkIncludeZeroBal.IsChecked = BalanceSheetDVM.FilterPropertyProvider.IncludeZeroBalance;
			chkRoundDollar.IsChecked = BalanceSheetDVM.DataViewProperties.RoundToWholeDollar;
			if (IsP13OptionEnabled) 
			cmbFilterByTransaction.SelectedPeriod13Option = Period13Options.FullYear;
		}

		private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
			if (_notTriggerEvent)
            {
				return;
            }

			// Raised with this view as sender and a fresh EventArgs, rather than the combo's own
			// arguments.
			Period13OptionChanged?.Invoke(this, new EventArgs());
        }

		private void cmbFilterByLevel_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (_notTriggerEvent)
			{
				return;
			}
			if (cmbFilterByLevel.SelectedValue.HasValue)
			{
				BalanceSheetDVM.FilterPropertyProvider.LevelFilter = cmbFilterByLevel.SelectedValue.Value;
			}
		}

		private void chkIncludeZeroBal_Changed(object sender, System.Windows.RoutedEventArgs e)
		{
			if (_notTriggerEvent)
			{
				return;
			}
			// An indeterminate (null) state counts as false.
			BalanceSheetDVM.FilterPropertyProvider.IncludeZeroBalance = chkIncludeZeroBal.IsChecked.GetValueOrDefault();
		}

		private void chkRoundDollar_Changed(object sender, System.Windows.RoutedEventArgs e)
		{
			if (_notTriggerEvent)
			{
				return;
			}
			// Here an indeterminate state counts as true, unlike the zero-balance box.
			BalanceSheetDVM.DataViewProperties.RoundToWholeDollar = chkRoundDollar.IsChecked.GetValueOrDefault(true);
		}

		public override bool HasFilters
		{
			get
			{
				// When the base finds no filters, the result depends only on the round-to-dollar
				// box: checked gives true, and unchecked or null gives false.
				if (!base.HasFilters)
				{
					// NOTE: Changes here need be reflected in ResetFilters
					return chkRoundDollar.IsChecked.GetValueOrDefault();
				}

				return true;
			}
		}

		public override bool ResetFilters()
		{
			// Follows the same rule as HasFilters: if the base returns false, the round-to-dollar
			// check state decides the result.
			if (!base.ResetFilters())
			{
				// NOTE: Changes here need be reflected in HasFilters
				return chkRoundDollar.IsChecked.GetValueOrDefault();
			}

			return true;
		}


	}
}
