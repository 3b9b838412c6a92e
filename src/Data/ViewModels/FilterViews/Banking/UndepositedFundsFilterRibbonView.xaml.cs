/*
 * Binds two filters on the undeposited funds model: a payment-method picker to PaymentMethodFilter
 * and a source-journal combo to SourceJournal. When a model is given, both controls are seeded
 * from FilterProperties before their events are hooked, so later user changes flow back into the
 * model. SelectedSourceJournal exposes the combo's choice as an int for callers.
 */
using System;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking
{
    public partial class UndepositedFundsFilterRibbonView : ReportPrimaryFiltersView
    {
        public UndepositedFundsDataViewModel DataViewModel
        {
            // A direct cast, so a model of another type throws InvalidCastException, while null
            // passes through as null.
            get { return (UndepositedFundsDataViewModel)base.DataViewModel; }
        }
		
		#region Constructor
		public UndepositedFundsFilterRibbonView()
			: this(null)
		{
		}

		public UndepositedFundsFilterRibbonView(UndepositedFundsDataViewModel fundsDataViewModel)
			: base(fundsDataViewModel)
	    {
			InitializeComponent();
            if (DataViewModel != null)
                InitialiseFilterItems();
        }
		#endregion

        #region Event Handlers
        private void InitialiseFilterItems()
        {
            paymentMethodSelControl.PreSelectedIds = DataViewModel.FilterProperties.PaymentMethodFilter;

            // The model stores the journal as an int? and the combo takes a SourceJournalTypes?,
            // hence the cast.
            cmbFilterSourceJournal.SelectedSourceJournalType = (SourceJournalTypes?)DataViewModel.FilterProperties.SourceJournal;
            // Subscribed after the initial value is set, so any SelectionChanged raised while
            // seeding the combo does not reach the handler.
            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
            paymentMethodSelControl.EntitySelectionBrowseButtonClicked += PaymentMethodSelControl_EntitySelectionBrowseButtonClicked;
            paymentMethodSelControl.EntitySelectionChanged += PaymentMethodSelControl_EntitySelectionChanged;
        }

        public int SelectedSourceJournal
        {
            get
            {
                SourceJournalTypes? selected = cmbFilterSourceJournal.SelectedSourceJournalType;
                // Returns -1 when nothing is selected; otherwise it returns the enum's underlying
                // int.
                return (int?)selected ?? -1;
            }
        }

        private void PaymentMethodSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterProperties.PaymentMethodFilter = args.EntitySelection.SelectedEntityIds;
        }

        private void PaymentMethodSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            paymentMethodSelControl.PreSelectedIds = DataViewModel.FilterProperties.PaymentMethodFilter;
        }
        #endregion

        public override void OnFiltersReset()
        {
            // The combo is set back to the model's SourceJournal as it stands now, not cleared,
            // while the picker is cleared outright.
            cmbFilterSourceJournal.SelectedSourceJournalType = (SourceJournalTypes?)DataViewModel.FilterProperties.SourceJournal;
            paymentMethodSelControl.ResetControl();
        }

        #region Filter Control Event Handlers
        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores events that only remove a selection, as well as items that are not a
            // SourceJournalFilterItem, leaving the model unchanged.
            if (e.AddedItems.Count == 0) return;

            var selectedSourceJournalType = e.AddedItems[0] as SourceJournalFilterItem;

            if (selectedSourceJournalType == null) return;

			DataViewModel.FilterProperties.SourceJournal = selectedSourceJournalType.Source;
        }
        #endregion
    }

    
}
