/*
 * Binds a general-ledger summary report's filter ribbon to its data view model's filter provider,
 * keeping account, category, source-journal and transaction-type choices in step. A constructor
 * given a model wires control events through InitialiseFilterItems; the parameterless one passes
 * null, so no handlers are attached. Browse clicks reseed a selector's preselection from the
 * provider, and selection changes write the chosen ids back, so each picker reopens with the
 * stored filters. Transaction-combo changes raise Period13OptionChanged before the provider is
 * updated.
 */
using System;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories
{
    /// <summary>
    /// Interaction logic for CategoriesGeneralLedgerSummaryFilterRibbonView.xaml
    /// </summary>
    public partial class CategoriesGeneralLedgerSummaryFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Raised from the transaction combo's selection handler before the provider's
        /// SelectedTxnType is written.
        /// </summary>
        public event EventHandler Period13OptionChanged;

        /// <summary>
        /// Chains with a null model, so InitialiseFilterItems is skipped and only the base reset
        /// runs.
        /// </summary>
        public CategoriesGeneralLedgerSummaryFilterRibbonView()
            : this(null)
        {
            base.ResetFilters();
        }

        public CategoriesGeneralLedgerSummaryFilterRibbonView(IReportDataViewModel categoriesGeneralLedgerSummaryDataViewModel)
            : base(categoriesGeneralLedgerSummaryDataViewModel)
        {
            InitializeComponent();
            if (DataViewModel != null)
                InitialiseFilterItems();
        }

        /// <summary>
        /// Read straight from the combo rather than the provider, so it reflects the current
        /// on-screen choice.
        /// </summary>
        public Period13Options Period13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }

        /// <summary>
        /// Hard cast of the base model: it yields null when no model was given and throws if the
        /// model is of another type.
        /// </summary>
        public CategoriesGeneralLedgerSummaryDataViewModel DataViewModel { get { return ((CategoriesGeneralLedgerSummaryDataViewModel)(base.DataViewModel)); } }

        /// <summary>
        /// Clears the accounts selector and sets the source-journal combo from the provider's
        /// stored value, cast to a nullable enum.
        /// </summary>
        public override void OnFiltersReset()
        {
            acctsSelControl.ResetControl();
            cmbFilterSourceJournal.SelectedSourceJournalType = (SourceJournalTypes?)DataViewModel.FilterPropertyProvider.SourceJournal;
        }

        /// <summary>
        /// Seeds the accounts preselection before hooking events; categories are not seeded here
        /// and get their ids only on a browse click.
        /// </summary>
        private void InitialiseFilterItems()
        {
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
            acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged += acctsSelControl_EntitySelectionChanged;
            categoriesSelControl.EntitySelectionBrowseButtonClicked += categoriesSelControl_EntitySelectionBrowseButtonClicked;
            categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;
            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores deselection-only changes, where nothing was added.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            // Items that are not TransactionFilterItem are ignored, leaving the provider
            // unchanged.
            var filterItem = e.AddedItems[0] as TransactionFilterItem;
            if (filterItem == null)
            {
                return;
            }

            // Subscribers run before the next line, so a handler reading SelectedTxnType from the
            // provider still sees the previous mode.
            if (Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
            DataViewModel.FilterPropertyProvider.SelectedTxnType = filterItem.Mode;
        }

        private void cmbFilterSourceJournal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            var filterItem = e.AddedItems[0] as SourceJournalFilterItem;
            if (filterItem == null)
            {
                return;
            }

            DataViewModel.FilterPropertyProvider.SourceJournal = filterItem.Source;
        }

        private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterPropertyProvider.CategoriesFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Reopens the picker with the categories already stored, for example ids {3, 7} chosen
            // earlier.
            categoriesSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.CategoriesFilters;
        }

        private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Stores the new account ids, which acctsSelControl_EntitySelectionBrowseButtonClicked
            // feeds back as the preselection next time.
            DataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
        }
    }
}
