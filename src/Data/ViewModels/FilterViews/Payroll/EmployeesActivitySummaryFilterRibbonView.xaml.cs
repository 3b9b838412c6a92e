/*
 * Ribbon filter that binds an employee selector to any IEmployeeFilterDataViewModel through its
 * Employees property. Selection changes write the chosen ids to the model, and browse clicks
 * refresh the preselected ids from it. Reset clears the selector after the base reset.
 */
using System;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for EmployeesActivitySummaryFilterRibbonView.xaml
    /// </summary>
    public partial class EmployeesActivitySummaryFilterRibbonView : ReportPrimaryFiltersView
    {
        private IEmployeeFilterDataViewModel dataViewModel { get; set; }

        /// <summary>
        /// Chains to the main constructor with null, so the controls are built and the handlers
        /// subscribed the same way, just with no model.
        /// </summary>
        public EmployeesActivitySummaryFilterRibbonView() : this(null)
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeesActivitySummaryFilterRibbonView"/> class.
        /// </summary>
        /// <param name="employeesActivitySummaryDataViewModel">The employees activity summary data view model.</param>
        public EmployeesActivitySummaryFilterRibbonView(IEmployeeFilterDataViewModel employeesActivitySummaryDataViewModel) : base(employeesActivitySummaryDataViewModel)
        {
            InitializeComponent();
            dataViewModel = employeesActivitySummaryDataViewModel;

            // A null model skips seeding, which is the case when the parameterless constructor is
            // used.
            if (dataViewModel != null)
            {
                selEmployees.PreSelectedIds = dataViewModel.Employees;
            }

            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;
        }

        void selEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (dataViewModel != null)
            {
                // Refreshing here picks up ids written by the selection handler since
                // construction.
                selEmployees.PreSelectedIds = dataViewModel.Employees;
            }
        }

        void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            dataViewModel.Employees = args.EntitySelection.SelectedEntityIds;
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selEmployees.ResetControl();
        }
    }
}
