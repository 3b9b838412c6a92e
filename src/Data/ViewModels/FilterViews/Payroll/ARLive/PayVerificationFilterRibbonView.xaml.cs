/*
 * Keeps an employee selector in step with the employee filter of the pay verification view model.
 * The constructor that takes a view model fills the selector's employee list and preselection.
 * Browsing reloads the stored filter as the preselection, and a selection change writes the chosen
 * ids back, storing null and resetting the selector when nothing is chosen. Without a view model
 * the handlers do nothing.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll.ARLive
{
    /// <summary>
    /// Interaction logic for PayVerificationFilterRibbonView.xaml
    /// </summary>
    public partial class PayVerificationFilterRibbonView
    {
        /// <summary>
        /// This form subscribes no handlers and sets no view model, so the selector is not tied to
        /// any filter.
        /// </summary>
        public PayVerificationFilterRibbonView()
        {
            InitializeComponent();
        }

        private PayVerificationDataViewModel DataVM { get; set; }

        public PayVerificationFilterRibbonView(PayVerificationDataViewModel dataDVM) : base(dataDVM)
        {
            InitializeComponent();
            DataVM = dataDVM;
            if (DataVM != null)
            {
                selEmployees.EmployeesToDisplay = dataDVM.Employees;
                selEmployees.PreSelectedIds = DataVM.FilterProperties.Employees;
            }
            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;
        }

        void selEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataVM != null)
            {
                selEmployees.PreSelectedIds = DataVM.FilterProperties.Employees;
            }
        }

        private void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataVM == null) return;

            var selectedIds = args.EntitySelection.SelectedEntityIds; 
            // An empty or null selection counts as no filter, so null is stored and the selector
            // is reset.
            if (selectedIds != null && selectedIds.Count() > 0)
            {
                DataVM.FilterProperties.Employees = selectedIds;
                return;
            }
            DataVM.FilterProperties.Employees = null;
            selEmployees.ResetControl(); 
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selEmployees.ResetControl();
        }
    }
}
