/*
 * Keeps the category transactions report's primary filter ribbon in two-way step with the data
 * view model's FilterProperties. The constructor copies the stored category selection and
 * consolidation flag into the controls and sets the source journal to all journals. Only then does
 * it attach the change handlers, so from that point each user change is written straight back into
 * FilterProperties. On Loaded the period option is restored from a report parameter, and
 * OnFiltersReset refreshes the controls from FilterProperties. Without a view model, as when the
 * designer builds the view, no handlers and no Loaded hook are attached.
 */
using System;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    /// <summary>
    /// Interaction logic for CategoryTransactionsFilterRibbonView.xaml
    /// </summary>
    public partial class CategoryTransactionsFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Used by the XAML designer.
        /// </summary>
        public CategoryTransactionsFilterRibbonView()
            : this(null)
        {

        }
        /// <summary>
        /// When the parameterless constructor passes null, DataViewModel stays null, so filter
        /// setup and the Loaded hook are both skipped.
        /// </summary>
        public CategoryTransactionsFilterRibbonView(IReportDataViewModel transactionsViewModel)
            : base(transactionsViewModel)
        {
            InitializeComponent();
            if (DataViewModel != null)
            {
                InitialiseFilterItems();
                Loaded += OnFiltersViewLoaded;
            }
        }

        /// <summary>
        /// Casts the base view model: a view model of another type throws InvalidCastException
        /// here, while null simply yields null.
        /// </summary>
        public CategoryTransactionsDataViewModel DataViewModel
        {
            get
            {
                return (CategoryTransactionsDataViewModel)base.DataViewModel;
            }
        }

        public Period13Options SelectedPeriod13Option
        {
            get
            {
                return cmbFilterByTransaction.SelectedPeriod13Option;
            }
        }

        /// <summary>
        /// Gives the source journal as an int; when the combo holds no journal type (null), -1 is
        /// returned instead.
        /// </summary>
        public int SelectedSourceJournal
        {
            get
            {
                return (int?)cmbFilterSourceJournal.SelectedSourceJournalType ?? -1;
            }
        }

        public bool IsConsolidated
        {
            get
            {
                // An indeterminate (null) check box counts as not consolidated.
                return chkConsolidated.IsChecked ?? false;
            }
        }

        #region Events

        private void OnFiltersViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The selection is restored from the report parameter "PERIOD". Because the
            // SelectionChanged handler is already attached, this also writes the value back into
            // FilterProperties.
            cmbFilterByTransaction.SelectedPeriod13Option = DataViewModel.GetReportParameter<Period13Options>("PERIOD");
        }

        #endregion

        #region Helper Methods

        private void InitialiseFilterItems()
        {
            categoriesSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedCategory;

            chkConsolidated.IsChecked = DataViewModel.FilterProperties.IsConsolidated;

            // These initial assignments happen before the handlers below are attached, so they do
            // not write anything back into FilterProperties.
            cmbFilterSourceJournal.SelectedSourceJournalType = SourceJournalTypes.AllSourceJournals;

            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;
            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;

            categoriesSelControl.ResetControl();
            // Each browse click re-seeds the selector with the currently stored category ids, so
            // it opens on the latest selection rather than the one copied at construction.
            categoriesSelControl.EntitySelectionBrowseButtonClicked += categoriesSelControl_EntitySelectionBrowseButtonClicked;
            categoriesSelControl.EntitySelectionChanged += categoriesSelControl_EntitySelectionChanged;
            chkConsolidated.Checked += chkConsolidated_Checked;
            chkConsolidated.Unchecked += chkConsolidated_Unchecked;
        }

        private void cmbFilterSourceJournal_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Events that only remove items, as when the combo is cleared, leave the stored source
            // journal unchanged.
            if (e.AddedItems.Count == 0)
            {
                return;
            }
            // An added item of any other type is ignored, so FilterProperties keeps its previous
            // source journal.
            var item = e.AddedItems[0] as SourceJournalFilterItem;
            if (item == null)
            {
                return;
            }
            DataViewModel.FilterProperties.SourceJournal = item.Source;
        }

        private void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Reads the new option back through SelectedPeriod13Option rather than from the event
            // arguments.
            DataViewModel.FilterProperties.SelectedPeriod13Option = SelectedPeriod13Option;
        }

        private void categoriesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            categoriesSelControl.PreSelectedIds = DataViewModel.FilterProperties.SelectedCategory;
        }

        private void categoriesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterProperties.SelectedCategory = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Checked and Unchecked together mirror the box into IsConsolidated; in WPF an
        /// indeterminate state fires neither, so the stored flag then stays as it was.
        /// </summary>
        private void chkConsolidated_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            DataViewModel.FilterProperties.IsConsolidated = false;
        }

        private void chkConsolidated_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            DataViewModel.FilterProperties.IsConsolidated = true;
        }
        #endregion
        #region ViewModel Events

        public override void OnFiltersReset()
        {
            // The base reset runs first, and the controls are then refreshed from whatever
            // FilterProperties now holds.
            base.OnFiltersReset();

            // Because the handlers are already attached, these assignments can fire them again,
            // which writes the same values back.
            cmbFilterSourceJournal.SelectedSourceJournalType = (SourceJournalTypes?)DataViewModel.FilterProperties.SourceJournal;
            categoriesSelControl.ResetControl();
            chkConsolidated.IsChecked = DataViewModel.FilterProperties.IsConsolidated;
        }

        #endregion

    }
}
