/*
 * Ribbon filter for the employees activity detail report that keeps an employee selector in step
 * with the view model's FilterProperties.Employees. The constructor that takes a view model
 * preselects the stored ids and subscribes to the selector. Each selection change writes the
 * chosen ids back, and each browse click reloads the preselection from the view model, so the
 * picker opens with the current filter. Reset clears the selector after the base reset.
 */
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for EmployeesActivityDetailFilterRibbonView.xaml
    /// </summary>
    public partial class EmployeesActivityDetailFilterRibbonView : ReportPrimaryFiltersView
    {
        private EmployeesActivityDetailDataViewModel dataViewModel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeesActivityDetailFilterRibbonView"/> class.
        /// </summary>
        public EmployeesActivityDetailFilterRibbonView()
        {
            // This constructor subscribes no selector events and leaves dataViewModel unset.
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeesActivityDetailFilterRibbonView"/> class.
        /// </summary>
        /// <param name="employeesActivityDetailDataViewModel">The employees activity detail data view model.</param>
        public EmployeesActivityDetailFilterRibbonView(EmployeesActivityDetailDataViewModel employeesActivityDetailDataViewModel)
            : base(employeesActivityDetailDataViewModel)
        {
            InitializeComponent();
            dataViewModel = employeesActivityDetailDataViewModel;

            if (dataViewModel != null)
            {
                selEmployees.PreSelectedIds = dataViewModel.FilterProperties.Employees;
            }

            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;
        }

        void selEmployees_EntitySelectionBrowseButtonClicked(object sender, System.EventArgs e)
        {
            if (dataViewModel != null)
            {
                // Reloading on each browse click means the picker shows ids stored since
                // construction, not only the ones seeded at start.
                selEmployees.PreSelectedIds = dataViewModel.FilterProperties.Employees;
            }
        }

        void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            // Stores the selector's chosen ids directly as the report's employee filter.
            dataViewModel.FilterProperties.Employees = args.EntitySelection.SelectedEntityIds;
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selEmployees.ResetControl();
        }
    }
}
