/*
 * Code-behind for a cash-exceptions filter ribbon that links an account selector, a card selector,
 * a period-13 transaction combo, a journal-type combo and an include-balance-sheet check box to
 * the FilterPropertyProvider of a JobExceptionsCashDataViewModel. The constructor accepts any
 * IReportDataViewModel, but it loads values and attaches handlers only when the view model is a
 * JobExceptionsCashDataViewModel. Each handler copies its control's value into the provider. The
 * card selector's show-inactive flag goes into the provider as ShowActiveCards when the selection
 * changes. Before each card browse, that flag is pushed back into the selector's SFLCache.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    /// <summary>
    /// Interaction logic for JobExceptionsCashFilterRibbonView.xaml
    /// </summary>
    public partial class JobExceptionsCashFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Properties

        /// <summary>
        /// Gets the JobExceptionsCashDataViewModel.
        /// </summary>       
        private JobExceptionsCashDataViewModel JobExceptionsCashDataViewModel => DataViewModel as JobExceptionsCashDataViewModel;
        #endregion

        #region Constructors

        /// <summary>
        /// Passes null, so no control is loaded and no handler is attached.
        /// </summary>
        public JobExceptionsCashFilterRibbonView()
            : this(null)
        {
         
        }

        /// <summary>
        /// Initializes a new instance of JobExceptionsCashFilterRibbonView
        /// </summary>
        /// <param name="jobExceptionsCashDataViewModel">The JobExceptionsCashDataViewModel</param>
        public JobExceptionsCashFilterRibbonView(IReportDataViewModel jobExceptionsCashDataViewModel)
            : base(jobExceptionsCashDataViewModel)
        {
            // Required to initialise variables
            InitializeComponent();

            // The property is a cast, so a view model of any other type also skips initialisation
            // and leaves every control without handlers.
            if (JobExceptionsCashDataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        #endregion Constructors

        #region Event Handling

        /// <summary>
        /// Initialises the filter items.
        /// </summary>
        private void InitialiseFilterItems()
        {
            // Each control is given its stored value before its handlers are attached, so loading
            // does not echo values back to the provider.
            acctsSelControl.PreSelectedIds = JobExceptionsCashDataViewModel.FilterPropertyProvider.AccountFilters;
            
            cardsSelControl.PreSelectedIds = JobExceptionsCashDataViewModel.FilterPropertyProvider.CardFilters;
            // SHOWINACTIVECARDS is read with true as the second argument, and SELECTEDALLJOBS with
            // false.
            cardsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVECARDS", true));
            cardsSelControl.SetInitiallySelectedAll(DataViewModel.GetReportParameter("SELECTEDALLJOBS", false));

            // Browse clicks reseed the selector from the provider, and selection changes store the
            // new ids in it.
            acctsSelControl.EntitySelectionBrowseButtonClicked += OnAccountSelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged += OnAccountSelectionChanged;

            cardsSelControl.EntitySelectionBrowseButtonClicked += OnCardSelectionBrowseButtonClicked;
            cardsSelControl.EntitySelectionChanged += OnCardSelectionChanged;

            // The transaction combo works with a period-13 option rather than a plain value.
            cmbFilterByTransaction.SelectedPeriod13Option = JobExceptionsCashDataViewModel.FilterPropertyProvider.Period13Option;
            cmbFilterByTransaction.SelectionChanged += OnTransactionSelectionChanged;

            cmbTransactionType.SelectedValue = JobExceptionsCashDataViewModel.FilterPropertyProvider.SelectedJournalType;
            cmbTransactionType.SelectionChanged += OnJournalTypeSelectionChanged;

            chkIncludeBSAccounts.IsChecked = JobExceptionsCashDataViewModel.FilterPropertyProvider.IncludeBsAccounts;
            // One handler serves both Checked and Unchecked because it reads the box's current
            // state.
            chkIncludeBSAccounts.Checked += OnIncludeBsChanged;
            chkIncludeBSAccounts.Unchecked += OnIncludeBsChanged;
        }

        /// <summary>
        /// Clears both selectors, sets the journal type back to Any and unticks the balance-sheet
        /// box; the period-13 combo is left unchanged.
        /// </summary>
        public override void OnFiltersReset()
        {
            acctsSelControl.ResetControl();
            cardsSelControl.ResetControl();
           
            // The card display text is blanked explicitly after the card selector is reset.
            cardsSelControl.DisplayText = string.Empty;

            cmbTransactionType.SelectedValue = SourceJournalTypes.Any;
            // Unticking a ticked box raises Unchecked, which stores false in IncludeBsAccounts
            // when handlers are attached.
            chkIncludeBSAccounts.IsChecked = false;
        }

        /// <summary>
        /// Called on account selection changed
        /// </summary>       
        private void OnAccountSelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            JobExceptionsCashDataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Called on account selection browse button clicked.
        /// </summary>
        private void OnAccountSelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            acctsSelControl.PreSelectedIds = JobExceptionsCashDataViewModel.FilterPropertyProvider.AccountFilters;
        }

        /// <summary>
        /// Called on card selection changed
        /// </summary> 
        private void OnCardSelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            JobExceptionsCashDataViewModel.FilterPropertyProvider.CardFilters = args.EntitySelection.SelectedEntityIds;
            // Stores the selector's IsShowInactiveItems under the provider's ShowActiveCards name,
            // with null stored as false.
            JobExceptionsCashDataViewModel.FilterPropertyProvider.ShowActiveCards = args.EntitySelection.IsShowInactiveItems.GetValueOrDefault();
        }

        /// <summary>
        /// Called on card selection browse button clicked.
        /// </summary> 
        private void OnCardSelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            cardsSelControl.PreSelectedIds = JobExceptionsCashDataViewModel.FilterPropertyProvider.CardFilters;
            // Pushes the saved inactive-items flag into the selector's cache, so the browse view
            // opens with the last choice.
            this.SetCardsSelectionIncludeInactiveItems();
        }

        /// <summary>
        /// Called on journal type selection changed
        /// </summary>        
        private void OnJournalTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            JobExceptionsCashDataViewModel.FilterPropertyProvider.SelectedJournalType = cmbTransactionType.SelectedValue;
        }

        /// <summary>
        /// Called on transaction selection changed
        /// </summary>        
        private void OnTransactionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            JobExceptionsCashDataViewModel.FilterPropertyProvider.Period13Option = cmbFilterByTransaction.SelectedPeriod13Option;
        }

        /// <summary>
        /// Called Include BS account changed
        /// </summary>        
        private void OnIncludeBsChanged(object sender, RoutedEventArgs e)
        {
            // A null IsChecked is stored as false.
            JobExceptionsCashDataViewModel.FilterPropertyProvider.IncludeBsAccounts = chkIncludeBSAccounts.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Makes sure SFLCache exists, then replaces its show-inactive entry with the provider's
        /// ShowActiveCards value.
        /// </summary>
        private void SetCardsSelectionIncludeInactiveItems()
        {
            cardsSelControl.SFLCache = cardsSelControl.SFLCache ?? new global::VALNEVIK.Huxley.Utilities.Collections.DictionaryEx();
            // Removing the key first means the Add never meets an existing entry, so the cache
            // ends with one entry holding the current flag.
            cardsSelControl.SFLCache.Remove(cardsSelControl.DataParamKey_SFL_IsShowInactiveItems);
            cardsSelControl.SFLCache.Add(cardsSelControl.DataParamKey_SFL_IsShowInactiveItems, JobExceptionsCashDataViewModel.FilterPropertyProvider.ShowActiveCards);
        }

        #endregion
    }
}
