/*
 * Links four entity selectors (payroll categories, categories, employees and jobs) to id lists in
 * PayrollCategoryTransactionsDataViewModel.FilterProperties. The constructor that takes a model
 * preselects each control from the stored ids, sets the job list's inactive and select-all options
 * from report parameters, and subscribes the handlers. Each browse handler copies the stored ids
 * back into its control. Each selection handler stores the chosen ids, or on an empty choice
 * stores null and resets the control. OnFiltersReset clears all four controls.
 */
using System;
using System.Linq;

using VALNEVIK.Huxley.RF.Core.Presentation.Helpers;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.API.Entities.PayrollAU;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollCategoryTransactionsFilterRibbonView.xaml
    /// </summary>
    public partial class PayrollCategoryTransactionsFilterRibbonView : ReportPrimaryFiltersView
    {
        /// <summary>
        /// Runs the base's parameterless constructor and subscribes no handlers, so DataVM stays
        /// null and control events go unhandled here.
        /// </summary>
        public PayrollCategoryTransactionsFilterRibbonView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Typed reference to the model passed to the constructor. Every handler checks it for null
        /// before touching FilterProperties.
        /// </summary>
        private PayrollCategoryTransactionsDataViewModel DataVM { get; set; }

        public PayrollCategoryTransactionsFilterRibbonView(PayrollCategoryTransactionsDataViewModel dataDVM)
            : base(dataDVM)
        {
            this.InitializeComponent();
            this.DataVM = dataDVM;
            if(this.DataVM != null)
            {
                this.selCategoryControl.PreSelectedIds = this.DataVM.FilterProperties.PayrollCategoryIds;
                this.sflCategories.PreSelectedIds = dataDVM.FilterProperties.CategoryIds;
                this.sflEmployees.PreSelectedIds = dataDVM.FilterProperties.EmployeeIds;
                this.sflJobs.PreSelectedIds = dataDVM.FilterProperties.JobIds;
                // These settings are read through the base DataViewModel rather than DataVM. They
                // tell the job list whether to show inactive items and whether to start with all
                // items selected.
                this.sflJobs.SetIsShowInactiveItems(this.DataViewModel.GetReportParameter<bool>("SHOWINACTIVEJOBS", true));
                this.sflJobs.SetInitiallySelectedAll(this.DataViewModel.GetReportParameter<bool>("SELECTEDALLJOBS", false));
            }
            // Handlers are attached even when dataDVM is null, in which case they do nothing
            // because DataVM is null.
            this.selCategoryControl.EntitySelectionChanged += new EntitySelectionChangedHandler(this.selCategoryControl_EntitySelectionChanged);
            this.selCategoryControl.EntitySelectionBrowseButtonClicked += new EventHandler(this.selCategoryControl_EntitySelectionBrowseButtonClicked);
            this.sflJobs.EntitySelectionChanged += new EntitySelectionChangedHandler(this.sflJobs_EntitySelectionChanged);
            this.sflJobs.EntitySelectionBrowseButtonClicked += new EventHandler(this.sflJobs_EntitySelectionBrowseButtonClicked);
            this.sflEmployees.EntitySelectionChanged += new EntitySelectionChangedHandler(this.sflEmployees_EntitySelectionChanged);
            this.sflEmployees.EntitySelectionBrowseButtonClicked += new EventHandler(this.sflEmployees_EntitySelectionBrowseButtonClicked);
            this.sflCategories.EntitySelectionChanged += new EntitySelectionChangedHandler(this.sflCategories_EntitySelectionChanged);
            this.sflCategories.EntitySelectionBrowseButtonClicked += new EventHandler(this.sflCategories_EntitySelectionBrowseButtonClicked);
        }

        /// <summary>
        /// Copies the stored category ids into the list when its browse button is clicked, so it
        /// opens on the current filter.
        /// </summary>
        private void sflCategories_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
        
            if (this.DataVM != null)
            {
                sflCategories.PreSelectedIds = this.DataVM.FilterProperties.CategoryIds;
            }

        }

        /// <summary>
        /// A null or empty selection becomes null in the filter rather than an empty sequence, and
        /// the list is reset and its display text cleared.
        /// </summary>
        private void sflCategories_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
        
            if (this.DataVM != null)
            {
                var selection = args.EntitySelection.SelectedEntityIds;
                if (selection != null && selection.Count() > 0)
                {
                    this.DataVM.FilterProperties.CategoryIds = selection;
                }
                else
                {
                    this.DataVM.FilterProperties.CategoryIds = null;
                    sflCategories.ResetControl();
                    sflCategories.DisplayText = String.Empty; 

                }
            }

        }

        /// <summary>
        /// Copies the stored employee ids into the list when its browse button is clicked.
        /// </summary>
        private void sflEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataVM != null)
            {
                sflEmployees.PreSelectedIds = this.DataVM.FilterProperties.EmployeeIds;
            }
        }

        /// <summary>
        /// Same rule as for categories: an empty choice stores null for EmployeeIds and clears the
        /// list and its text.
        /// </summary>
        private void sflEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (this.DataVM != null)
            {
                var selection = args.EntitySelection.SelectedEntityIds;
                if ((selection != null) && (selection.Count() > 0))
                {
                    this.DataVM.FilterProperties.EmployeeIds = selection;
                }
                else
                {
                    this.DataVM.FilterProperties.EmployeeIds = null;
                    sflEmployees.ResetControl();
                    sflEmployees.DisplayText = String.Empty; 
                }
            }
        }

        /// <summary>
        /// Copies the stored job ids into the list when its browse button is clicked.
        /// </summary>
        private void sflJobs_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataVM != null)
            {
                sflJobs.PreSelectedIds = this.DataVM.FilterProperties.JobIds;
            }
        }

        /// <summary>
        /// Same rule as for categories: an empty choice stores null for JobIds and clears the list
        /// and its text.
        /// </summary>
        private void sflJobs_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (this.DataVM != null)
            {
                var selection = args.EntitySelection.SelectedEntityIds;
                if ((selection != null) && (selection.Count() > 0))
                {
                    this.DataVM.FilterProperties.JobIds = selection;
                }
                else
                {
                    this.DataVM.FilterProperties.JobIds = null;
                    sflJobs.ResetControl();
                    sflJobs.DisplayText = String.Empty; 
                }
            }
     
        }

        /// <summary>
        /// Refreshes the payroll category preselection from the filter when the browse button is
        /// clicked.
        /// </summary>
        private void selCategoryControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (this.DataVM != null)
            {
                this.selCategoryControl.PreSelectedIds = this.DataVM.FilterProperties.PayrollCategoryIds;
            }
        }

        /// <summary>
        /// Unlike the three lists, an empty payroll category choice resets the control without
        /// clearing its DisplayText.
        /// </summary>
        private void selCategoryControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if(this.DataVM != null)
            {
                var selection = args.EntitySelection.SelectedEntityIds;
                if (selection != null && selection.Count() > 0)
                {
                    this.DataVM.FilterProperties.PayrollCategoryIds = selection;
                }
                else
                {
                    this.DataVM.FilterProperties.PayrollCategoryIds = null;
                    this.selCategoryControl.ResetControl();
                }
            }
        }

        /// <summary>
        /// Resets all four controls and blanks the display text of the three lists. No
        /// FilterProperties value is written directly here.
        /// </summary>
        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            this.selCategoryControl.ResetControl();
            this.sflEmployees.ResetControl();
            this.sflCategories.ResetControl();
            this.sflJobs.ResetControl();
            this.sflEmployees.DisplayText = string.Empty;
            this.sflCategories.DisplayText = string.Empty;
            this.sflJobs.DisplayText = string.Empty;

        }
    }
}
