/*
 * Keeps the ribbon's level combo box and include-inactive check box in step with the data view
 * model's FilterPropertyProvider. Values flow from the provider into the controls at construction
 * and on reset, and from the controls back into the provider through the change handlers. The
 * _notTriggerEvent flag stops the handlers from writing back while the code itself is setting the
 * controls. With no view model, nothing is initialised and no handlers are attached.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
	/// <summary>
	/// Interaction logic for AccountSummaryFilterRibbonView.xaml
	/// </summary>
	public partial class AccountSummaryFilterRibbonView : ReportPrimaryFiltersView
        {
		private AccountSummaryDataViewModel AcctSumDataViewModel
        {
			// The 'as' cast gives null when DataViewModel is a different type, and the constructor
			// checks for that before initialising.
			get { return DataViewModel as AccountSummaryDataViewModel; }
		}

		/// <summary>
		/// True only while code pushes provider values into the controls, so the handlers do not
		/// echo those same values back.
		/// </summary>
		bool _notTriggerEvent = false;

		public AccountSummaryFilterRibbonView()
			: this(null)
		{
		}

		public AccountSummaryFilterRibbonView(AccountSummaryDataViewModel accountDataViewModel)
			: base(accountDataViewModel)
		{
			InitializeComponent();
			if (AcctSumDataViewModel != null)
			{
				InitialiseFilterItems();
			}
		}

		private void InitialiseFilterItems()
		{
			_notTriggerEvent = true;
			cmbFilterByLevel.SelectedValue = AcctSumDataViewModel.FilterPropertyProvider.LevelFilter;
			chkIncludeInActive.IsChecked = AcctSumDataViewModel.FilterPropertyProvider.IncludeInActive;
			_notTriggerEvent = false;

			// Handlers are attached after the initial values are set, so setting up the controls
			// never writes to the provider.
			cmbFilterByLevel.SelectionChanged += cmbFilterByLevel_SelectionChanged;
			chkIncludeInActive.Checked += chkIncludeInActive_Changed;
			chkIncludeInActive.Unchecked += chkIncludeInActive_Changed;
		}

		public override void OnFiltersReset()
		{
			_notTriggerEvent = true;
			cmbFilterByLevel.SelectedValue = AcctSumDataViewModel.FilterPropertyProvider.LevelFilter;
			chkIncludeInActive.IsChecked = AcctSumDataViewModel.FilterPropertyProvider.IncludeInActive;
			_notTriggerEvent = false;
		}

		private void cmbFilterByLevel_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (_notTriggerEvent)
			{
				return;
			}
			// A null selection leaves the stored LevelFilter unchanged.
			if (cmbFilterByLevel.SelectedValue.HasValue)
			{
				AcctSumDataViewModel.FilterPropertyProvider.LevelFilter = cmbFilterByLevel.SelectedValue.Value;
			}
		}

		private void chkIncludeInActive_Changed(object sender, System.Windows.RoutedEventArgs e)
        {
			if (_notTriggerEvent)
			{
				return;
			}
			// An indeterminate (null) check state is stored as false.
			AcctSumDataViewModel.FilterPropertyProvider.IncludeInActive = chkIncludeInActive.IsChecked.HasValue ? chkIncludeInActive.IsChecked.Value : false;
        }
	}
}
