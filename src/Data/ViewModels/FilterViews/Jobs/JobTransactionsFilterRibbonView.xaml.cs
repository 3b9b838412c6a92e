/*
 * Code-behind for the job transactions filter ribbon. The constructor seeds the source-journal
 * combo and the jobs selector from the data view model's FilterPropertyProvider and subscribes to
 * their changes. The period-13 option and the two checkboxes are instead set from report
 * parameters when the view loads. Callers read those three back through the public properties
 * rather than having them pushed into the provider. Without a JobTransactionsDataViewModel neither
 * step is wired, so the handlers that dereference it are never attached.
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
    public partial class JobTransactionsFilterRibbonView
    {
        private JobTransactionsDataViewModel JobTransactionsDataViewModel
        {
            get { return DataViewModel as JobTransactionsDataViewModel; }
        }

        /// <summary>
        /// These read-only properties report the controls' current state. An unchecked or
        /// indeterminate checkbox reads as false.
        /// </summary>
        public Period13Options SelectedPeriod13Option
        {
            get { return cmbFilterByTransaction.SelectedPeriod13Option; }
        }

        public bool IncludeBalanceSheetAccounts
        {
            get { return chkIncludeBSAccounts.IsChecked.GetValueOrDefault(); }
        }

        public bool IsConsolidated
        {
            get { return chkConsolidated.IsChecked.GetValueOrDefault(); }
        }

        public JobTransactionsFilterRibbonView()
            : this(null)
        {
        }

        public JobTransactionsFilterRibbonView(IReportDataViewModel jobTransViewModel)
            : base(jobTransViewModel)
        {
            InitializeComponent();
            if (JobTransactionsDataViewModel != null)
            {
                InitialiseFilterItems();
                // A WPF element's Loaded event can fire more than once, and each time this handler
                // reapplies the report parameters over the user's current choices.
                Loaded += OnFiltersViewLoaded;
            }
        }

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            cmbFilterByTransaction.SelectedPeriod13Option = DataViewModel.GetReportParameter<Period13Options>("13OPTION");
            chkIncludeBSAccounts.IsChecked = DataViewModel.GetReportParameter<bool>("INCLUDEBSACCTS");
            chkConsolidated.IsChecked = DataViewModel.GetReportParameter<bool>("CONSOLIDATED");
        }

        private void InitialiseFilterItems()
        {
            cmbFilterSourceJournal.SelectedSourceJournalType = JobTransactionsDataViewModel.FilterPropertyProvider.JournalType;
            cmbFilterSourceJournal.SelectionChanged += OnJournalTypeChanged;

            jobsSelControl.PreSelectedIds = JobTransactionsDataViewModel.FilterPropertyProvider.JobIds;
            jobsSelControl.SetIsShowInactiveItems(DataViewModel.GetReportParameter("SHOWINACTIVEJOBS", true));
            jobsSelControl.EntitySelectionBrowseButtonClicked += OnJobsBrowseButtonClicked;
            jobsSelControl.EntitySelectionChanged += OnJobsSelectionChanged;
        }

        /// <summary>
        /// Ignores events that add no item, such as a selection cleared to nothing, and events
        /// whose added item is not a SourceJournalFilterItem.
        /// </summary>
        private void OnJournalTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            var sourceFilterItem = e.AddedItems[0] as SourceJournalFilterItem;

            if (sourceFilterItem == null)
            {
                return;
            }

            // The item's Source is cast to SourceJournalTypes before it is stored.
            JobTransactionsDataViewModel.FilterPropertyProvider.JournalType = (SourceJournalTypes)sourceFilterItem.Source;
        }

        private void OnJobsBrowseButtonClicked(object sender, EventArgs e)
        {
            jobsSelControl.PreSelectedIds = JobTransactionsDataViewModel.FilterPropertyProvider.JobIds;
        }

        private void OnJobsSelectionChanged(object sender, Common.EntitySelectionChangedEventArgs args)
        {
            JobTransactionsDataViewModel.FilterPropertyProvider.JobIds = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// The checkboxes are restored from report parameters, and the journal combo from whatever
        /// JournalType the provider holds after base.OnFiltersReset has run, rather than from a
        /// fixed default.
        /// </summary>
        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            jobsSelControl.ResetControl();
            chkConsolidated.IsChecked = DataViewModel.GetReportParameter<bool>("CONSOLIDATED");
            chkIncludeBSAccounts.IsChecked = DataViewModel.GetReportParameter<bool>("INCLUDEBSACCTS");
            cmbFilterSourceJournal.SelectedSourceJournalType = JobTransactionsDataViewModel.FilterPropertyProvider.JournalType;
        }
    }
}
