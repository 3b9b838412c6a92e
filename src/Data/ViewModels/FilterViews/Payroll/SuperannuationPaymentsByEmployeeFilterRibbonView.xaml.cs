/*
 * Links an employee selector and a super payment-type combo to a
 * SuperannuationPaymentsByEmployeeDataViewModel. The stored employees and payment type seed the
 * controls before any handler is subscribed. After that, a payment-type change sets both the
 * "SUPRTPAYMENTTYPE" report parameter and FilterProperties.SuperPaymentsType. Employee changes
 * fall into three cases: an All selection clears the filter to null and resets the selector, a
 * non-empty list is stored, and anything else stores an empty array.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    public partial class SuperannuationPaymentsByEmployeeFilterRibbonView: ReportPrimaryFiltersView
    {       

        #region Constructors
        public SuperannuationPaymentsByEmployeeFilterRibbonView()
            : this(null)
        {
        }

        /// <summary>
        /// Null when the view is built through the parameterless constructor; each handler returns
        /// early in that case.
        /// </summary>
        private SuperannuationPaymentsByEmployeeDataViewModel dataViewModel
        {
            get;
            set;
        }

        public SuperannuationPaymentsByEmployeeFilterRibbonView(
            SuperannuationPaymentsByEmployeeDataViewModel superannuationDataViewModel) : base(superannuationDataViewModel)
        {
            InitializeComponent();

            dataViewModel = superannuationDataViewModel;

            if (dataViewModel != null)
            {                
                selectEmployees.PreSelectedIds = dataViewModel.FilterProperties.Employees;
                CmbSuperPaymentType.SelectedSuperPaymentType = dataViewModel.FilterProperties.SuperPaymentsType;
            }

            selectEmployees.EntitySelectionChanged += selectEmployees_EntitySelectionChanged;
            selectEmployees.EntitySelectionBrowseButtonClicked += selectEmployees_EntitySelectionBrowseButtonClicked;
            // Subscribed after the combo is seeded above, so that assignment does not run this
            // handler.
            CmbSuperPaymentType.SelectionChanged += SelectedPaymentType_Changed;
        }

        void SelectedPaymentType_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (dataViewModel == null) return;
            dataViewModel.SetReportParameter("SUPRTPAYMENTTYPE",CmbSuperPaymentType.SelectedSuperPaymentType);
            dataViewModel.FilterProperties.SuperPaymentsType = CmbSuperPaymentType.SelectedSuperPaymentType;
        } 
        #endregion

        void selectEmployees_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (dataViewModel != null)
            {                
                selectEmployees.PreSelectedIds = dataViewModel.FilterProperties.Employees;
            }
        }

        void selectEmployees_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (dataViewModel == null) return;

            var ids = args.EntitySelection.SelectedEntityIds;

           
            // Tested first, so All wins over any ids it carries; All with ids 2 and 5 still yields
            // a null filter.
            if (args.EntitySelection.SelectionType == EntitySelectionType.All)
            {              
                dataViewModel.FilterProperties.Employees = null;
                selectEmployees.ResetControl();
            }
            else if (ids != null && ids.Count() > 0)
            {
                dataViewModel.FilterProperties.Employees = ids;
            }
            else
            {
                // Unlike the All branch, this stores an empty, non-null array and leaves the
                // selector unchanged; for example, a selection of zero ids gives Employees a
                // zero-length int array.
                dataViewModel.FilterProperties.Employees = new int[] { };
            }
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selectEmployees.ResetControl();
            CmbSuperPaymentType.ResetControl();
        }
    }
}
