/*
 * Binds an employee selector to the Employees filter of a PayVerificationDataViewModel and gives
 * the selector the view model's Employees collection to display. A non-empty selection is stored
 * as is, while a null or empty one clears the filter to null and resets the selector. Only the
 * constructor that takes a view model subscribes to the selector's events.
 */
using System;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for PayVerificationFilterRibbonView.xaml
    /// </summary>
    public partial class PayVerificationFilterRibbonView: ReportPrimaryFiltersView
    {
        #region Constructors

        /// <summary>
        /// Creates the controls without a view model and subscribes no handlers, so selector
        /// changes on this instance reach no filter.
        /// </summary>
        public PayVerificationFilterRibbonView()
        {
            InitializeComponent();
        }

        private PayVerificationDataViewModel DataVM
        {
            get;
            set;
        }

        public PayVerificationFilterRibbonView(PayVerificationDataViewModel dataDVM) : base(dataDVM)
        {
            InitializeComponent();

            DataVM = dataDVM;
                       

            if (DataVM != null)
            {
                // Supplies the employee collection the selector shows, taken from the view model
                // rather than from the filter.
                selEmployees.EmployeesToDisplay = dataDVM.Employees;
                selEmployees.PreSelectedIds = DataVM.FilterProperties.Employees;
            }

            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;
            
                       
        }
        #endregion
                     

        void selEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataVM != null)
            {
                selEmployees.PreSelectedIds = DataVM.FilterProperties.Employees;
            }
        }

        void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (DataVM == null) return;

            var ids = args.EntitySelection.SelectedEntityIds;

            // Count() enumerates the ids; for example, a selection of ids 4 and 7 is stored, while
            // an empty selection takes the else branch.
            if (ids != null && ids.Count() > 0)
            {
                DataVM.FilterProperties.Employees = ids;
            }
            else
            {
                DataVM.FilterProperties.Employees = null;
                // Resetting the control keeps its display in line with the cleared filter.
                selEmployees.ResetControl();
            }
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selEmployees.ResetControl();
        }       
    }
}
