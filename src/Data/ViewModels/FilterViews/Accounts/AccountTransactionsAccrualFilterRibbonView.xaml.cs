// ReSharper disable once CheckNamespace

using System;
using System.Linq;

using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public partial class AccountTransactionsAccrualFilterRibbonView : ReportPrimaryFiltersView
    {
        #region events

        /// <summary>
        /// Raised whenever the transaction combo's selection changes after initialisation;
        /// subscribers read the new choice from Period13Option.
        /// </summary>
        public event EventHandler Period13OptionChanged;

        #endregion events
        
        #region constructors

        public AccountTransactionsAccrualFilterRibbonView() : this(null)
        {
        }
        
        /// <summary>
        /// The account selector excludes header and current year earning accounts even without a
        /// view model; filter values and handlers are set up only when DataViewModel is non-null.
        /// </summary>
        public AccountTransactionsAccrualFilterRibbonView(IReportDataViewModel dataViewModel) : base(dataViewModel)
        {
            InitializeComponent();
            var parameters = acctsSelControl.FilterParameters ?? new RFDataParameterCollection();
            parameters["ExcludeHeaderAccounts"] = true;
            parameters["ExcludeCurrentYearEarningAccount"] = true;

            acctsSelControl.FilterParameters = parameters;

            if (DataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        /// <summary>
        /// Hides the base property with a direct cast, so a view model of another type throws
        /// InvalidCastException when read, while null passes through.
        /// </summary>
        public new AccountTransactionsAccrualDataViewModel DataViewModel =>
                (AccountTransactionsAccrualDataViewModel) base.DataViewModel;

        public Period13Options Period13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }

        #endregion constructors

        #region helpers

        /// <summary>
        /// Loads stored account ids, inactive-account visibility, the source journal and the
        /// "PERIOD" report parameter before subscribing any handler, so these assignments neither
        /// write to the provider nor raise Period13OptionChanged.
        /// </summary>
        private void InitialiseFilterItems()
        {
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
            acctsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVEACCOUNTS", true));
            cmbFilterSourceJournal.SelectedSourceJournalType =
                (SourceJournalTypes)DataViewModel.FilterPropertyProvider.SourceJournal;
            cmbFilterByTransaction.SelectedPeriod13Option =
              DataViewModel.GetReportParameter<Period13Options>("PERIOD");
            cmbFilterSourceJournal.SelectionChanged += cmbFilterSourceJournal_SelectionChanged;

            acctsSelControl.EntitySelectionBrowseButtonClicked += acctsSelControl_EntitySelectionBrowseButtonClicked;
            acctsSelControl.EntitySelectionChanged             += acctsSelControl_EntitySelectionChanged;

            cmbFilterByTransaction.SelectionChanged += cmbFilterByTransaction_SelectionChanged;
        }

        /// <summary>
        /// Returns the selected source journal as an int, or -1 when nothing is selected, because
        /// null is replaced by the enum cast of -1.
        /// </summary>
        public int SelectedSourceJournal
        {
            get
            {
                SourceJournalTypes? sourceJournalTypes = cmbFilterSourceJournal.SelectedSourceJournalType;
                return (int) (sourceJournalTypes ?? ((SourceJournalTypes) (-1)));
            }
        }

        /// <summary>
        /// Reselects the item whose Source equals the stored value through
        /// ChangeSelectionWithEventSupression; if no item matches, the combo is left as it is, and
        /// the account selector is reset either way.
        /// </summary>
        public override void OnFiltersReset()
        {
            var item = cmbFilterSourceJournal.GetItems<SourceJournalFilterItem>().
                        FirstOrDefault(item1 => item1.Source == DataViewModel.FilterPropertyProvider.SourceJournal);

            if (item != null)
            {
                cmbFilterSourceJournal.ChangeSelectionWithEventSupression(item);
            }

            acctsSelControl.ResetControl();
        }

        #endregion helpers
        
        #region event handlers

        private void acctsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            DataViewModel.FilterPropertyProvider.AccountFilters = args.EntitySelection.SelectedEntityIds;
        }

        private void acctsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            acctsSelControl.PreSelectedIds = DataViewModel.FilterPropertyProvider.AccountFilters;
        }

        void cmbFilterByTransaction_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (Period13OptionChanged != null)
            {
                Period13OptionChanged(this, new EventArgs());
            }
        }

        void cmbFilterSourceJournal_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A change that only removes items has nothing to store.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            // Only the first added item is used, and anything that is not a
            // SourceJournalFilterItem is ignored.
            var selectedItem = e.AddedItems[0] as SourceJournalFilterItem;

            if (selectedItem == null)
            {
                return;
            }

            DataViewModel.FilterPropertyProvider.SourceJournal = selectedItem.Source;
        }
        
        #endregion event handlers
    }
}
