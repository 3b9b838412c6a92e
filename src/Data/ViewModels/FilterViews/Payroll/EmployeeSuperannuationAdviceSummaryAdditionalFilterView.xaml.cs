/*
 * Binds an employee selection control to the Employees id list in the superannuation advice
 * summary view model's filter properties. The constructor that takes a view model stores it once,
 * preselects the control from that list and then attaches the handlers. A browse click reloads the
 * list into the control, and each selection change writes the selected ids back. Resetting runs
 * the base reset before clearing the control.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    public partial class EmployeeSuperannuationAdviceSummaryAdditionalFilterView
    {
        private readonly EmployeeSuperannuationAdviceSummaryDataViewModel dataViewModel;

        #region Lifecycle

        /// <summary>
        /// Only builds the visual tree: dataViewModel stays null and no selection handlers are
        /// attached, so the control is linked to no filter properties.
        /// </summary>
        public EmployeeSuperannuationAdviceSummaryAdditionalFilterView()
        {
            InitializeComponent();
        }

        public EmployeeSuperannuationAdviceSummaryAdditionalFilterView(EmployeeSuperannuationAdviceSummaryDataViewModel employeesSuperAdviceSummaryDataViewModel)
            : base(employeesSuperAdviceSummaryDataViewModel)
        {
            InitializeComponent();
            dataViewModel = employeesSuperAdviceSummaryDataViewModel;
            // Runs only after the field is assigned, since EmployeesSelectionInit reads
            // dataViewModel.FilterProperties.
            EmployeesSelectionInit();

            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;
        }

        private void EmployeesSelectionInit()
        {
            selEmployees.PreSelectedIds = dataViewModel.FilterProperties.Employees;
        }

        private void selEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            // Reuses the initial preselection so the control is browsed with the ids most recently
            // written back by the selection-changed handler.
            EmployeesSelectionInit();
        }

        private void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Replaces the whole list with the control's current selection rather than merging it
            // into the earlier one.
            dataViewModel.FilterProperties.Employees = args.EntitySelection.SelectedEntityIds;
        }

        #endregion

        #region Override methods
        
        /// <summary>
        /// A method which when called should reset all the view
        /// </summary>
        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selEmployees.ResetControl();
        }       

        #endregion
    }
}
