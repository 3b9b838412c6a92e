using System;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    public partial class SuperannuationAccrualByFundSummaryFilterRibbonView : IRibbonControl, IFilterAndReset
    {
        private readonly SuperannuationAccrualByFundSummaryDataViewModel _dataViewModel;

        /// <summary>
        /// The view model is required because every handler and HasFilters dereference its filter
        /// settings without further checks.
        /// </summary>
        public SuperannuationAccrualByFundSummaryFilterRibbonView(SuperannuationAccrualByFundSummaryDataViewModel dataViewModel)
        {
            if (dataViewModel == null)
                throw new ArgumentNullException("dataViewModel");

            InitializeComponent();
            _dataViewModel = dataViewModel;
            // Preslection of selected entities
            SuperFundsSelectionInit();

            // Event handling
            selectSuperFunds.EntitySelectionChanged += SuperFundsEntitySelectionChanged;
            // Handlers are attached only after the preselection, so the initial assignment is not
            // written back as a user change.
            selectSuperFunds.EntitySelectionBrowseButtonClicked += SuperFundsEntitySelectionBrowseButtonClicked;
        }

        /// <summary>
        /// Preselection is refreshed from the stored funds each time the browse dialog opens, so it
        /// shows the last committed choice rather than the one set at construction.
        /// </summary>
        private void SuperFundsEntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            SuperFundsSelectionInit();
        }

        private void SuperFundsSelectionInit()
        {
            selectSuperFunds.PreSelectedIds = _dataViewModel.FilterProperties.SuperannuationFunds;
        }


        private void SuperFundsEntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            _dataViewModel.FilterProperties.SuperannuationFunds = args.EntitySelection.SelectedEntityIds;
        }

        /// <summary>
        /// Has Custom filter conditions or not
        /// </summary>
        public bool HasFilters
        {
            // A null fund list means no fund filter; an empty but non-null list still counts as a
            // filter.
            get { return _dataViewModel.FilterProperties.SuperannuationFunds != null; }
        }

        /// <summary>
        /// Is Valid tells current regions state is valid or not. FALSE indicates that the report can not be run due to some issue.
        /// For example, TIMESHEET report can only be run when EMPLOYEES filter + DATE RANGE  filter is applied
        /// </summary>
        public bool IsValid
        {
            get { return true; }
        }
     
        public void OnFiltersReset()
        {
            // Only the control is reset here; the stored SuperannuationFunds value changes only if
            // ResetControl raises EntitySelectionChanged.
            selectSuperFunds.ResetControl();
        }

        /// <summary>
        /// Any special routine required to be executed when Reset to default eg: Uncheck the Create new jobindex.
        /// TRUE indicates successful execution and ready to accept FALSE indicates for unsuccessful execution 
        /// and hence shouldn't reset filters.
        /// </summary>
        /// <returns>True, if routine is executed successfully.</returns>
        public bool ResetFilters()
        {
            return true;
        }
    }
}
