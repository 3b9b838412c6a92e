/*
 * Keeps a PaymentSummariesVerificationDataViewModel's Employees filter in step with an employee
 * selector. The stored ids seed PreSelectedIds at construction and again on every browse click.
 * Selection changes come back through one handler that sorts them into three cases. The "All"
 * selection type and an empty or null id list both end with a null filter and a reset selector, so
 * only a specific non-empty selection is stored.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for PaymentSummaryVerificationFilterRibbonView.xaml
    /// </summary>
    public partial class PaymentSummaryVerificationFilterRibbonView: ReportPrimaryFiltersView
    {
        #region Privates
        /// <summary>
        /// Null when the parameterless constructor is used; every handler checks it before use.
        /// </summary>
        private PaymentSummariesVerificationDataViewModel _pSVDataViewModel;
        #endregion

        #region Constructors
        public PaymentSummaryVerificationFilterRibbonView() : this(null)
        {
        }

        public PaymentSummaryVerificationFilterRibbonView(PaymentSummariesVerificationDataViewModel dataViewModel)
            : base(dataViewModel)
        {
            InitializeComponent();                   
            _pSVDataViewModel = dataViewModel;
            if (_pSVDataViewModel != null)
            {
                selEmployees.PreSelectedIds = _pSVDataViewModel.FilterProperties.Employees;    
            }
           
            selEmployees.EntitySelectionChanged += selEmployees_EntitySelectionChanged;
            selEmployees.EntitySelectionBrowseButtonClicked += selEmployees_EntitySelectionBrowseButtonClicked;
            
            
        }

        void selEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (_pSVDataViewModel != null)
            {
                selEmployees.PreSelectedIds = _pSVDataViewModel.FilterProperties.Employees;                
            }
        }

        void selEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (_pSVDataViewModel == null) return;

            var ids = args.EntitySelection.SelectedEntityIds;
                     
            // Checked before the id list, so an All selection clears the filter even if it carries
            // ids; for example, All with ids 1, 2 and 3 still stores null.
            if (args.EntitySelection.SelectionType == EntitySelectionType.All)
            {                
                _pSVDataViewModel.FilterProperties.Employees = null;                
                selEmployees.ResetControl();
            }
            else if (ids != null && ids.Count() > 0)
            {
                _pSVDataViewModel.FilterProperties.Employees = ids;
            }
            else
            {
                _pSVDataViewModel.FilterProperties.Employees = null;
                // Same outcome as the All branch: a null filter and a reset selector.
                selEmployees.ResetControl();
            }
        }
        #endregion

       

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selEmployees.ResetControl();
        }
    }
}
