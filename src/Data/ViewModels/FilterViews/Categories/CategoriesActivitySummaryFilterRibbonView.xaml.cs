/*
 * Code-behind for the categories activity summary filter ribbon: it copies the user's choices from
 * the account and category selectors and the source-journal and transaction combos into the view
 * model's FilterPropertyProvider. The constructor builds the XAML, stores the view model, and then
 * attaches all handlers once through InitialiseFilterItems. OnFiltersReset pushes the stored state
 * back into the controls. A change in the transaction combo also raises Period13OptionChanged, and
 * listeners can read Period13Option from the combo.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using System;
using System.Windows.Controls;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.IAPI;
using VALNEVIK.Huxley.RF.Core.Services.WcfProxies;
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories
{
    /// <summary>
    /// Interaction logic for CategoriesActivitySummaryFilterRibbonView.xaml
    /// </summary>
    public partial class CategoriesActivitySummaryFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// When true, the transaction combo handler returns before it raises Period13OptionChanged
        /// or writes SelectedTxnType; it starts out false.
        /// </summary>
        private bool _notTriggerEvent = false;
        #region Events
        /// <summary>
        /// Raised from the transaction combo handler before SelectedTxnType is updated, so a
        /// listener that reads the provider still sees the previous mode.
        /// </summary>
        public event EventHandler Period13OptionChanged;
        #endregion

        #region Properties

        private CategoriesActivitySummaryDataViewModel CategoriesActivitySummaryDataViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// Read from the combo instead of the provider, so it already shows the new choice inside a
        /// Period13OptionChanged listener.
        /// </summary>
        public Period13Options Period13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains with a null view model and then calls ResetFilters. In this case
        /// InitialiseFilterItems skips reading FilterPropertyProvider.
        /// </summary>
        public CategoriesActivitySummaryFilterRibbonView()
            : this(null)
        {
            // Runs after the chained constructor has attached the handlers, so controls changed by
            // the reset raise their events.
            ResetFilters();
        }

        public CategoriesActivitySummaryFilterRibbonView(CategoriesActivitySummaryDataViewModel CategoriesActivitySummaryDataViewModel)
            : base(CategoriesActivitySummaryDataViewModel)
        {
            InitializeComponent();
            // Stored before InitialiseFilterItems, which reads it to set the account selector's
            // preselection.
            this.CategoriesActivitySummaryDataViewModel = CategoriesActivitySummaryDataViewModel;

            InitialiseFilterItems();
        }

        #endregion

        public override void OnFiltersReset()
        {
            // Clears the account selector first; the source-journal combo is then restored only
            // when the provider holds a value.
            this.acctsSelControl.ResetControl();
            // The stored SourceJournal is used as a combo position, so a stored 2 selects the
            // third item. If that moves the index, SelectionChanged fires and writes that item's
            // Source back to the provider.
            if (this.CategoriesActivitySummaryDataViewModel != null && this.CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.SourceJournal != null)
           this.cmbFilterSourceJournal.SelectedIndex = (this.CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.SourceJournal).Value;
        }


        private void InitialiseFilterItems()
        {
            // The account control is pre-selected from AccountFilters here, as its browse
            // handler later does.
            if (this.CategoriesActivitySummaryDataViewModel != null)
                acctsSelControl.PreSelectedIds = this.CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.AccountFilters;
            // Browse handlers reload the provider's ids into a selector on each click, and change
            // handlers store the new ids back, which makes the provider the record of both
            // selections.
            acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
			acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;
			
            categoriesSelControl.EntitySelectionBrowseButtonClicked += categoriesSelControl_EntitySelectionBrowseButtonClicked;
			categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;

            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
        }

        #region Methods

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips the update when there is no view model or when the selection is not a
            // TransactionFilterItem, for example when the selection has been cleared to null.
            if (CategoriesActivitySummaryDataViewModel == null || !(this.cmbFilterByTransaction.SelectedItem is TransactionFilterItem))
            {
                return;
            }

            if (_notTriggerEvent)
            {
                return;
            }

            if (this.Period13OptionChanged != null)
            {
                this.Period13OptionChanged(this, new System.EventArgs());
            }

            // The as cast cannot give null here because the is check above has passed.
            TransactionFilterItem transactionItem = (this.cmbFilterByTransaction.SelectedItem as TransactionFilterItem);

            CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.SelectedTxnType = transactionItem.Mode;
        }

        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same guard as the transaction combo: no view model, or a selection that is not a
            // SourceJournalFilterItem, leaves the provider unchanged.
            if (CategoriesActivitySummaryDataViewModel == null || !(this.cmbFilterSourceJournal.SelectedItem is SourceJournalFilterItem))
            {
                return;
            }


            SourceJournalFilterItem sourceJournalItem = (this.cmbFilterSourceJournal.SelectedItem as SourceJournalFilterItem);

            // Stores the chosen item's Source value in the provider, which is not the same as
            // storing the combo index.
            CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.SourceJournal = sourceJournalItem.Source;
        }

        private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Replaces the whole category filter with the ids now selected; the new ids are not
            // merged with the old ones.
            CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.CategoriesFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Sets the selector's preselection to the stored category ids, so browsing starts from
            // the last saved choice.
            categoriesSelControl.PreSelectedIds = CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.CategoriesFilters;
        }

        private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Overwrites AccountFilters with the account ids the selector now reports.
            CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Sets the preselection again from AccountFilters, so account changes made since
            // construction are shown.
            acctsSelControl.PreSelectedIds = CategoriesActivitySummaryDataViewModel.FilterPropertyProvider.AccountFilters;
        }

        #endregion
    }
}
