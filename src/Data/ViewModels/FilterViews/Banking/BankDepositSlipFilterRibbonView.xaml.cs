/*
 * Connects a deposit-slip report's primary filter ribbon to the filter state kept in its data view
 * model's FilterPropertyProvider. When a view model is given, the account and payment-method
 * selectors get their stored IDs, the source-journal combo gets its stored journal, and change
 * handlers are attached. Each selector writes its selection back to the provider, and a browse
 * click loads the stored IDs into that selector again. Reset reloads the journal from the provider
 * and calls ResetControl on both selectors.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public partial class BankDepositSlipFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Passes a null view model, so the null check in the other constructor skips all loading
        /// of selections and all handler wiring.
        /// </summary>
        public BankDepositSlipFilterRibbonView()
            : this(null)
        {
        }

        public BankDepositSlipFilterRibbonView(BankDepositSlipDataViewModel bankDepositDataViewModel)
            : base(bankDepositDataViewModel)
        {
            InitializeComponent();

            if (DataViewModel != null)
                InitialiseFilterItems();
        }
                
        public BankDepositSlipDataViewModel DataViewModel
        {
            get
            {
                // A hard cast: it throws InvalidCastException if the base holds some other view
                // model type, and gives null when none was passed.
                return (BankDepositSlipDataViewModel)base.DataViewModel;
            }
        }

        private void InitialiseFilterItems()
        {
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
            acctsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter<bool>("SHOWINACTIVEACCOUNTS", true));
            paymentMethodSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.PaymentMethodFilter;

            cmbFilterSourceJournal.SelectedSourceJournalType = (VALNEVIK.Huxley.API.Enums.SourceJournalTypes?)DataViewModel.FilterPropertyProvider.SourceJournal;
            // The handler is attached only after the initial selection is set, so loading the
            // stored journal does not write back to the provider.
            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;

            acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;

            paymentMethodSelControl.EntitySelectionBrowseButtonClicked += paymentMethodSelControl_EntitySelectionBrowseButtonClicked;
            paymentMethodSelControl.EntitySelectionChanged += paymentMethodSelControl_EntitySelectionChanged;
        }

        public int SelectedSourceJournal
        {
            get
            {
                // Gives the selected journal type as its integer value, or -1 when the combo has
                // no selection.
                return (int?)cmbFilterSourceJournal.SelectedSourceJournalType ?? -1;
            }
        }

        public override void OnFiltersReset()
        {
            // Reads the provider again rather than using a fixed default, so the combo shows
            // whatever journal the provider holds when reset runs.
            cmbFilterSourceJournal.SelectedSourceJournalType = (VALNEVIK.Huxley.API.Enums.SourceJournalTypes?)DataViewModel.FilterPropertyProvider.SourceJournal;
            acctsSelControl.ResetControl();
            paymentMethodSelControl.ResetControl();
        }

        private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Storing the chosen IDs in the provider lets the next browse click load them back
            // into this selector.
            DataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // On a browse click, refreshes PreSelectedIds from the provider so the selector starts
            // from the last stored selection.
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
        }

        private void paymentMethodSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterPropertyProvider.PaymentMethodFilter = args.EntitySelection.SelectedEntityIds;
        }

        private void paymentMethodSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            paymentMethodSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.PaymentMethodFilter;
        }

        private void cmbFilterSourceJournal_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A change that only removes items carries no new journal, so the provider is left as
            // it was.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            // Only the first added item is used, and an item of any other type becomes null and is
            // ignored below.
            SourceJournalFilterItem item = e.AddedItems[0] as SourceJournalFilterItem;

            if (item == null)
            {
                return;
            }

            DataViewModel.FilterPropertyProvider.SourceJournal = item.Source;
        }
    }
}
