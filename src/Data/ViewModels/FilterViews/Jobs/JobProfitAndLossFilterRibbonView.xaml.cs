/*
 * Code-behind for a job profit-and-loss filter ribbon that links a job selector, a period-13
 * transaction combo and consolidated and round-to-whole-dollar boxes to a
 * JobProfitAndLossDataViewModel. Most values live in its FilterPropertyProvider, but the rounding
 * flag is kept in DataViewProperties. The constructor builds the controls and, when a view model
 * is given, loads them and attaches handlers that write changes back. HasFilters adds this
 * ribbon's controls to the base check, and OnFiltersReset clears the job selector and reloads both
 * boxes from the view model.
 */
using System;
using System.Linq;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    /// <summary>
    /// Interaction logic for JobProfitAndLossFilterRibbonView.xaml
    /// </summary>
    public partial class JobProfitAndLossFilterRibbonView : ReportPrimaryFiltersView
    {
        #region Properties

        /// <summary>
        /// Casts the base DataViewModel on every read. It yields null for the parameterless
        /// constructor, and the handlers and OnFiltersReset use it without a check.
        /// </summary>
        private JobProfitAndLossDataViewModel JobProfitAndLossDataViewModel => DataViewModel as JobProfitAndLossDataViewModel;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of JobProfitAndLossFilterRibbonView
        /// </summary>
        public JobProfitAndLossFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of JobProfitAndLossFilterRibbonView
        /// </summary>
        public JobProfitAndLossFilterRibbonView(JobProfitAndLossDataViewModel jobProfitAndLossDataViewModel)
            : base(jobProfitAndLossDataViewModel)
        {
            InitializeComponent();

            // Checks the constructor argument, whose type matches the cast, so this is the same
            // test as checking the property.
            if (jobProfitAndLossDataViewModel != null)
            {
                InitialiseFilterItems();
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Initialises the filter items.
        /// </summary>
        private void InitialiseFilterItems()
        {
            jobsSelControl.PreSelectedIds = JobProfitAndLossDataViewModel.FilterPropertyProvider.JobsFilters;
            jobsSelControl.SetIsShowInactiveItems(JobProfitAndLossDataViewModel.GetReportParameter("SHOWINACTIVEJOBS", true));
            
            chkConsolidated.IsChecked = JobProfitAndLossDataViewModel.FilterPropertyProvider.IsConsolidated;
            // Rounding is read from DataViewProperties rather than the filter provider.
            chkRoundDollar.IsChecked = JobProfitAndLossDataViewModel.DataViewProperties.RoundToWholeDollar;

            // The combo's period-13 option is stored as the provider's DisplayTransaction.
            cmbFilterByTransaction.SelectedPeriod13Option = JobProfitAndLossDataViewModel.FilterPropertyProvider.DisplayTransaction;

            // Handlers are attached after loading, so the initial values are not written back.
            jobsSelControl.EntitySelectionBrowseButtonClicked += JobSelectionBrowseButtonClicked;
            jobsSelControl.EntitySelectionChanged += JobSelectionChanged;

            cmbFilterByTransaction.SelectionChanged += DisplayTransactionSelectionChanged;

            chkConsolidated.Checked += ConsolidatedChecked;
            chkConsolidated.Unchecked += ConsolidatedChecked;
            
            chkRoundDollar.Checked += RoundDollarChecked;
            chkRoundDollar.Unchecked += RoundDollarChecked;
        }

        private void DisplayTransactionSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            JobProfitAndLossDataViewModel.FilterPropertyProvider.DisplayTransaction = cmbFilterByTransaction.SelectedPeriod13Option;
        }
     
        private void RoundDollarChecked(object sender, RoutedEventArgs e)
        {
            // Comparing with true stores a null IsChecked as false.
            JobProfitAndLossDataViewModel.DataViewProperties.RoundToWholeDollar = (chkRoundDollar.IsChecked == true);
        }

        private void ConsolidatedChecked(object sender, RoutedEventArgs e)
        {
            JobProfitAndLossDataViewModel.FilterPropertyProvider.IsConsolidated = (chkConsolidated.IsChecked == true);
        }

        #endregion

        #region Event Handling

        private void JobSelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Reseeds the selector from the provider before browsing.
            this.jobsSelControl.PreSelectedIds = JobProfitAndLossDataViewModel.FilterPropertyProvider.JobsFilters;
        }

        private void JobSelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            JobProfitAndLossDataViewModel.FilterPropertyProvider.JobsFilters = args.EntitySelection.SelectedEntityIds;
        }

        public override bool HasFilters
        {
            get
            {
                // True when the base reports filters, the job selector has any preselected ids, or
                // either box is ticked. For example, with no base filters and no ids, ticking only
                // the rounding box gives true. PreSelectedIds is set at start-up and on browse
                // clicks, not in JobSelectionChanged.
                return base.HasFilters ||
                      (jobsSelControl.PreSelectedIds != null && jobsSelControl.PreSelectedIds.Any()) ||
                       chkRoundDollar.IsChecked == true || chkConsolidated.IsChecked == true;
            }
        }
        
        public override void OnFiltersReset()
        {
            jobsSelControl.ResetControl();

            // Both boxes are reloaded from the view model rather than cleared, so a reset keeps
            // their current settings.
            chkRoundDollar.IsChecked = JobProfitAndLossDataViewModel.DataViewProperties.RoundToWholeDollar;
            chkConsolidated.IsChecked = JobProfitAndLossDataViewModel.FilterPropertyProvider.IsConsolidated;
        }
        #endregion
    }
}
