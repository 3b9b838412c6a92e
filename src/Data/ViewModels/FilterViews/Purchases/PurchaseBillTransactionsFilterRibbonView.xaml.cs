/*
 * Drives the purchase bill transactions ribbon filters: a source-journal combo and bill and
 * supplier selection controls, all bound to the view model's FilterPropertyProvider.
 * InitialiseFilterItems builds the combo's four items and selects the stored journal, defaulting
 * to All. If a view model is present, it also preloads and wires both selection controls. Each
 * change handler writes the new value straight back to the provider, and each browse handler
 * reloads the stored ids first. OnFiltersReset restores the stored journal and clears both entity
 * lists.
 */
using System;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    public partial class PurchaseBillTransactionsFilterRibbonView : ReportPrimaryFiltersView
    {

        #region Constructor

        public PurchaseBillTransactionsFilterRibbonView() : this(null) {}

        public PurchaseBillTransactionsFilterRibbonView(IReportDataViewModel billTransViewModel) : base(billTransViewModel)
        {
            InitializeComponent();
            InitialiseFilterItems();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Hides the base property with a cast; it returns null when the base view model is not a
        /// PurchaseBillTransactionsDataViewModel.
        /// </summary>
        public PurchaseBillTransactionsDataViewModel DataViewModel
        { get { return base.DataViewModel as PurchaseBillTransactionsDataViewModel; } }

        public int SelectedSourceJournal
        {
            get
            {
                SourceJournalFilterItem selectedItem = this.cmbFilterSourceJournal.GetSelectedItem<SourceJournalFilterItem>();
                if (selectedItem != null) { return selectedItem.Source; }
                // With nothing selected this returns 0, the same value as the Purchases item.
                return 0;
            }
        }

        #endregion

        #region Private Methods

        private void InitialiseFilterItems()
        {
            this.cmbFilterSourceJournal.Items.Clear();
            for( int i = 0; i < 4; i++ ) // there are 4 types of source journal
            {
                string journalType = string.Empty;

                switch (i)
                {
                    case 0: journalType = "Purchases"; break;
                    case 1: journalType = "Disbursements"; break;
                    case 2: journalType = "Receipts"; break;
                    case 3: journalType = "All"; break;
                }

                // Source holds the loop index, so Purchases is 0, Disbursements 1, Receipts 2 and
                // All 3.
                this.cmbFilterSourceJournal.Items.Add(new SourceJournalFilterItem() { Source = i, SourceName = journalType });
            }

            // With no view model, or no stored value, the nullable result is null and falls back
            // to 3.
            int storedSource = (this.DataViewModel != null ? this.DataViewModel.FilterPropertyProvider.SelectedSourceJournal : null) ?? 3;	// defaults to 'all'
            // A stored value outside 0 to 3 finds no item and leaves the combo with no selection.
            this.cmbFilterSourceJournal.SelectedItem = this.cmbFilterSourceJournal.GetItems<SourceJournalFilterItem>().FirstOrDefault(item => item.Source == storedSource);
            // Attached after the initial selection, so loading the stored value does not write it
            // back.
            this.cmbFilterSourceJournal.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(cmbFilterSourceJournal_SelectionChanged); 

            // Without a view model the bill and supplier controls get no preselection and no
            // handlers, so those handlers read DataViewModel without a null test.
            if (this.DataViewModel == null) { return; }

            // Each selection control is reset and preloaded from the provider, then wired so
            // browsing refreshes from the stored ids and a change writes the new ids back.
            billsSelControl.ResetControl();
            billsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.SelectedBills;
            billsSelControl.EntitySelectionBrowseButtonClicked += billsSelControl_EntitySelectionBrowseButtonClicked;
            billsSelControl.EntitySelectionChanged += billsSelControl_EntitySelectionChanged;

            this.suppliersSelControl.ResetControl();
            this.suppliersSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.SelectedCards;
            this.suppliersSelControl.EntitySelectionBrowseButtonClicked += suppliersSelControl_EntitySelectionBrowseButtonClicked;
            this.suppliersSelControl.EntitySelectionChanged += suppliersSelControl_EntitySelectionChanged;
        }

        private void cmbFilterSourceJournal_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // AddedItems is empty when the selection is cleared, for example by a stored value
            // that matched no item; the provider then keeps its value.
            if (e.AddedItems.Count == 0) { return; }
            SourceJournalFilterItem selectedItem = e.AddedItems[0] as SourceJournalFilterItem;
            if (this.DataViewModel != null && selectedItem != null)
            {
                this.DataViewModel.FilterPropertyProvider.SelectedSourceJournal = selectedItem.Source;
            }
        }

        private void billsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            this.billsSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.SelectedBills;
        }

        private void billsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            this.DataViewModel.FilterPropertyProvider.SelectedBills = args.EntitySelection.SelectedEntityIds;
        }

        private void suppliersSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            this.DataViewModel.FilterPropertyProvider.SelectedCards = args.EntitySelection.SelectedEntityIds;
        }

        private void suppliersSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            this.suppliersSelControl.PreSelectedIds = this.DataViewModel.FilterPropertyProvider.SelectedCards;
        }

        #endregion

        #region IPrimaryFiltersControl Members

        public override void OnFiltersReset()
        {
            // The base reset runs before the journal is restored and the lists are cleared.
            base.OnFiltersReset();
            if (this.DataViewModel != null && this.DataViewModel.FilterPropertyProvider != null)
            {
                // A null stored source leaves the combo as it is; otherwise the combo returns to
                // the stored source, not to All.
                if (this.DataViewModel.FilterPropertyProvider.SelectedSourceJournal != null)
                {
                    this.cmbFilterSourceJournal.SelectedItem = this.cmbFilterSourceJournal.GetItems<SourceJournalFilterItem>()
                                                                                          .FirstOrDefault(item => item.Source == this.DataViewModel.FilterPropertyProvider.SelectedSourceJournal.Value);
                }
            }
            // Both entity lists are cleared after the journal is restored.
            this.billsSelControl.ResetControl();
            this.suppliersSelControl.ResetControl();
        }

        #endregion
    }
}
