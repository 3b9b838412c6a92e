/*
 * Links the cash-transactions ribbon to the data view model's FilterProperties and report
 * parameters. The account selection list and the source-journal combo write their choices straight
 * back into FilterProperties. The period-13 combo is not stored; its changes are re-raised as
 * P13Changed, and its value is read through Period13Option. Initial values are set before any
 * handler is attached. During reset, _notTriggerEvent silences the source-journal and period-13
 * handlers.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
	/// <summary>
	/// Interaction logic for AccountTransactionsCashFilterRibbonView.xaml
	/// </summary>
	public partial class AccountTransactionsCashFilterRibbonView : ReportPrimaryFiltersView
	{
		/// <summary>
		/// Set only inside OnFiltersReset; initialisation avoids handler calls by subscribing last
		/// instead.
		/// </summary>
		bool _notTriggerEvent;
		/// <summary>
		/// Subscribers receive the combo box as sender and its SelectionChangedEventArgs, not this
		/// view.
		/// </summary>
		public event EventHandler P13Changed;

		public AccountTransactionsCashFilterRibbonView()
			: this(null)
		{
		}

		public AccountTransactionsCashFilterRibbonView(AccountTransactionsCashDataViewModel dvm)
			: base(dvm)
		{
			InitializeComponent();
			if (dvm != null)
			{
				InitialiseFilterItems();
			}
		}

		private AccountTransactionsCashDataViewModel RptDataViewModel
		{
			// This is a direct cast, so a DataViewModel of any other type throws
			// InvalidCastException instead of yielding null.
			get { return (AccountTransactionsCashDataViewModel) DataViewModel; }
		}

		private AccountTransactionsCashFilterProperties FilterProperties
		{
			get { return RptDataViewModel.FilterProperties; }
		}

		public Period13Options Period13Option
		{
			get { return cmbFilterByTransaction.SelectedPeriod13Option; }
		}

		private void InitialiseFilterItems()
        {
			sflAccts.PreSelectedIds = FilterProperties.AccountFilters;
			// The SHOWINACTIVEACCOUNTS report parameter decides whether the account list offers
			// inactive accounts.
			var includeInactive = DataViewModel.GetReportParameter<bool>("SHOWINACTIVEACCOUNTS", true);
			sflAccts.SetIsShowInactiveItems(includeInactive);

			// An existing parameter collection is reused, so entries already on the control are
			// kept and only these two keys are added or overwritten.
			var filterParameters = sflAccts.FilterParameters ?? new API.Core.ViewModels.RFDataParameterCollection();
			filterParameters["ExcludeHeaderAccounts"] = true;
			filterParameters["ExcludeCurrentYearEarningAccount"] = true;
			sflAccts.FilterParameters = filterParameters;

			cmbFilterSourceJournal.SelectedSourceJournalType = FilterProperties.SourceJournalCodeType;
			// The period-13 choice is seeded from the PERIOD report parameter, not from
			// FilterProperties.
			cmbFilterByTransaction.SelectedPeriod13Option = RptDataViewModel.GetReportParameter<Period13Options>("PERIOD");

			sflAccts.EntitySelectionBrowseButtonClicked += sflAccts_EntitySelectionBrowseButtonClicked;
			sflAccts.EntitySelectionChanged += sflAccts_EntitySelectionChanged;
			cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
			cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
		}

		public override void OnFiltersReset()
		{
			_notTriggerEvent = true;
			// Reset covers only the account list and source journal; the period-13 combo keeps its
			// current selection.
			sflAccts.ResetControl();
			cmbFilterSourceJournal.SelectedSourceJournalType = FilterProperties.SourceJournalCodeType;
			_notTriggerEvent = false;
		}

		private void sflAccts_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			// Each browse click re-reads the preselection from FilterProperties, so the control
			// reflects selections stored after construction.
			sflAccts.PreSelectedIds = FilterProperties.AccountFilters ;
		}
		
		private void sflAccts_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
		{
			FilterProperties.AccountFilters = args.EntitySelection.SelectedEntityIds;
		}

        private void cmbFilterSourceJournal_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Skips echoes during reset and also any selection change that arrives while no view
            // model is set.
            if (_notTriggerEvent || RptDataViewModel == null)
            {
				return;
            }
			var selectedType = cmbFilterSourceJournal.SelectedSourceJournalType;
			// Clearing the combo leaves the stored SourceJournalCodeType unchanged.
			if(!selectedType.HasValue)
            {
				return;
            }
			FilterProperties.SourceJournalCodeType = selectedType.Value;
		}

		private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
			if (_notTriggerEvent)
			{
				return;
			}

			P13Changed?.Invoke(sender, e);
        }
	}
}
