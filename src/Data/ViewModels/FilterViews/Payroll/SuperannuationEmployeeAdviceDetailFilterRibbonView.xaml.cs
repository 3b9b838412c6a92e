/*
 * Copies the employee selector's choice into the Employees filter of a
 * SuperannuationEmployeeAdviceDetailDataViewModel. Stored ids go into PreSelectedIds at
 * construction and on each browse click, and each new selection is stored as received. The
 * parameterless constructor sets no view model and subscribes no handlers.
 */
using System;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for SuperannuationEmployeeAdviceDetailFilterRibbonView.xaml
    /// </summary>
    public partial class SuperannuationEmployeeAdviceDetailFilterRibbonView: ReportPrimaryFiltersView
    {
        #region Constructors
        
        /// <summary>
        /// Creates only the controls, so selector events go unhandled on this instance.
        /// </summary>
        public SuperannuationEmployeeAdviceDetailFilterRibbonView()
        {
            InitializeComponent();
        }

        private SuperannuationEmployeeAdviceDetailDataViewModel dataViewModel
        {
            get;
            set;
        }

        public SuperannuationEmployeeAdviceDetailFilterRibbonView(
            SuperannuationEmployeeAdviceDetailDataViewModel model) : base(model)
        {
            InitializeComponent();


            dataViewModel = model;
            if (dataViewModel != null)
            {               
                selEmployees.PreSelectedIds = dataViewModel.FilterProperties.Employees;
            }

            // Kept even when the model is null, because each handler checks it.
            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;  

        }

        #endregion

        void selEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (dataViewModel != null)
            {
                selEmployees.PreSelectedIds = dataViewModel.FilterProperties.Employees;
            }
        }

        void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (dataViewModel == null) return;
            // No empty-to-null mapping: a null or empty id list is stored as is.
            dataViewModel.FilterProperties.Employees = args.EntitySelection.SelectedEntityIds; 
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            
            selEmployees.ResetControl();
        }
    }
}
