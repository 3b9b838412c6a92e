/*
 * Filters the unprocessed timesheet payroll report by employees, pay frequency and processed
 * status, keeping each control in step with its field in the view model's FilterProperties. The
 * constructor that takes a view model stores it, wires all four handlers, then copies the stored
 * filter values into the controls. Each change handler writes its control's value back and then
 * calls GetDataParameters on the view model, while a browse click only reloads the stored employee
 * ids. Every handler returns early when the view model or its filter properties are missing, and
 * HasFilters is false in that case.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollUnprocessedTimesheetFilterRibbonView.xaml
    /// </summary>
    public partial class PayrollUnprocessedTimesheetFilterRibbonView
    {
        /// <summary>
        /// Leaves DataVM null and attaches no handlers, so the controls are not linked to any
        /// filter properties.
        /// </summary>
        public PayrollUnprocessedTimesheetFilterRibbonView()
        {
            InitializeComponent();
        }

        #region LifeCycle

        public PayrollUnprocessedTimesheetFilterRibbonView(PayrollTimesheetUnprocessedDataViewModel dataDVM)
            : base(dataDVM)
        {
            InitializeComponent();
            DataVM = dataDVM;
            InitialiseFilterItems();
            this.Loaded += OnFiltersViewLoaded;
        }

        private void InitialiseFilterItems()
        {
            employeesSelControl.EntitySelectionBrowseButtonClicked += employeesSelControl_EntitySelectionBrowseButtonClicked;
            employeesSelControl.EntitySelectionChanged += employeesSelControl_EntitySelectionChanged;
            cmbPayFrequency.SelectionChanged += cmbPayFrequency_SelectionChanged;
            cmbProcessedStatus.SelectionChanged += cmbProcessedStatus_SelectionChanged;

            // The handlers are already wired when this check returns, so they exist even without
            // filter properties, and each one guards itself the same way.
            if (DataVM == null || DataVM.FilterProperties == null) return;

            employeesSelControl.PreSelectedIds = DataVM.FilterProperties.EmployeesFilter;
            // The SelectionChanged handlers are already attached, so a value that changes the
            // combo's selection raises SelectionChanged. That writes the same value back and calls
            // GetDataParameters.
            cmbPayFrequency.SelectedValue = DataVM.FilterProperties.FrequencyType;
            cmbProcessedStatus.SelectedValue = DataVM.FilterProperties.Status;
        }

        /// <summary>
        /// Like the employee handler, this ignores the change when DataVM or its filter settings
        /// are not set.
        /// </summary>
        void cmbProcessedStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataVM == null || DataVM.FilterProperties == null) return;
            DataVM.FilterProperties.Status = cmbProcessedStatus.SelectedValue;
            // The status is stored first so that GetDataParameters works from the new value.
            DataVM.GetDataParameters();
        }

        void cmbPayFrequency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataVM == null || DataVM.FilterProperties == null) return;
            DataVM.FilterProperties.FrequencyType = cmbPayFrequency.SelectedValue;
            DataVM.GetDataParameters();
        }

        void employeesSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs e)
        {
            if (DataVM == null || DataVM.FilterProperties == null) return;
            DataVM.FilterProperties.EmployeesFilter = e.EntitySelection.SelectedEntityIds;
            DataVM.GetDataParameters();
        }

        void employeesSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataVM == null || DataVM.FilterProperties == null) return;
            // Reloads the stored employee ids so that browsing starts from the selection last
            // written by the selection-changed handler.
            employeesSelControl.PreSelectedIds = DataVM.FilterProperties.EmployeesFilter;
        }

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region Override methods

        /// <summary>
        /// A method which when called should reset all the view
        /// </summary>
        public override void OnFiltersReset()
        {
            employeesSelControl.ResetControl();
            // With DataVM set, these assignments raise SelectionChanged when they change the
            // selection, so the reset defaults (All frequencies, NotProcessed) flow into
            // FilterProperties through the handlers.
            cmbPayFrequency.SelectedValue = VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.PayFrequency.All;
            cmbProcessedStatus.SelectedValue = VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling.ProcessedStatus.NotProcessed;
            // Without a view model, the first item of each combo replaces the two values just set.
            if (DataVM == null)
            {
                cmbPayFrequency.SelectedIndex = 0;
                cmbProcessedStatus.SelectedIndex = 0;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Assigned only by the constructor that takes a view model, and null otherwise, which
        /// every handler and HasFilters check for.
        /// </summary>
        private PayrollTimesheetUnprocessedDataViewModel DataVM { get; set; }

        /// <summary>
        /// Check the region requires filters or not.
        /// </summary>
        public override bool HasFilters
        {
            // Short-circuits, so a missing view model or missing filter properties yields false
            // instead of being dereferenced.
            get { return DataVM != null && DataVM.FilterProperties != null && DataVM.FilterProperties.HasFilters; }
        }
      
        #endregion
    }
}
