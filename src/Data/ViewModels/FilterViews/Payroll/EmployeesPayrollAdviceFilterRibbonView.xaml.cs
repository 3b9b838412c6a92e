/*
 * Connects an employee selector to the Employees list in the view model's filter properties. The
 * constructor and each browse click copy the stored ids into PreSelectedIds, and each selection
 * change copies SelectedEntityIds back. When the view is built without a view model, every handler
 * returns without effect.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for EmployeesPayrollAdviceFilterRibbonView.xaml
    /// </summary>
    public partial class EmployeesPayrollAdviceFilterRibbonView: ReportPrimaryFiltersView
    {
        #region Constructors

        /// <summary>
        /// Chains with a null view model, leaving DataVM null.
        /// </summary>
        public EmployeesPayrollAdviceFilterRibbonView() : this(null)
        {
        }

        private EmployeesPayrollAdviceDataViewModel DataVM
        {
            get;
            set;
        }

        public EmployeesPayrollAdviceFilterRibbonView(EmployeesPayrollAdviceDataViewModel dataDVM) : base(dataDVM)
        {
            InitializeComponent();
            DataVM = dataDVM;

            // Skipped when no view model is given; the handlers below are still subscribed and
            // check DataVM themselves.
            if(DataVM != null)
            {
                selEmployees.PreSelectedIds = DataVM.FilterProperties.Employees;
            }

            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;
        }

        #endregion

        /// <summary>
        /// Refreshes the preselection from the filter on each browse click, so the selector opens
        /// on the currently stored ids.
        /// </summary>
        void selEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (DataVM != null)
            {
                selEmployees.PreSelectedIds = DataVM.FilterProperties.Employees;
            }
        }

        void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {         
            if(DataVM != null)
            {
                // Stored exactly as received, with no mapping of an empty or null selection.
                DataVM.FilterProperties.Employees = args.EntitySelection.SelectedEntityIds;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selEmployees.ResetControl();
        }
    }
}
