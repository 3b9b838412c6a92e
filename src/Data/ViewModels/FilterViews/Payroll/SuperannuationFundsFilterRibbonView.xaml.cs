/*
 * Drives two filters of a SuperannuationPaymentsByFundDataViewModel: a fund selector tied to
 * FilterProperties.SuperannuationFunds and a payment-type combo tied to SuperPaymentsType. Stored
 * values are pushed into both controls first, and only then are the change handlers subscribed. A
 * payment-type change is written twice, as the report parameter "SUPRTPAYMENTTYPE" and as the
 * filter property, while fund selections are stored as received. Reset clears both controls after
 * the base reset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Resources;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll
{
    /// <summary>
    /// Interaction logic for SuperannuationFundsFilterRibbonView.xaml
    /// </summary>
    public partial class SuperannuationFundsFilterRibbonView: ReportPrimaryFiltersView
    {
        #region Constructors
        /// <summary>
        /// Builds the controls with no view model, calls ResetFilters and subscribes no handlers.
        /// </summary>
        public SuperannuationFundsFilterRibbonView()
        {
            InitializeComponent();
            ResetFilters();
        }

        private SuperannuationPaymentsByFundDataViewModel dataViewModel
        {
            get;
            set;
        }

        public SuperannuationFundsFilterRibbonView(SuperannuationPaymentsByFundDataViewModel superannuationPaymentsByFundDataViewModel) : base(superannuationPaymentsByFundDataViewModel)
        {
            InitializeComponent();

            dataViewModel = superannuationPaymentsByFundDataViewModel;

            if (dataViewModel != null)
            {
                selectSuperFunds.PreSelectedIds = dataViewModel.FilterProperties.SuperannuationFunds;
                // Assigned before SelectionChanged is subscribed below, so this initial value does
                // not go back through SelectedPaymentType_Changed.
                CmbSuperPaymentType.SelectedSuperPaymentType = dataViewModel.FilterProperties.SuperPaymentsType;
            }

            selectSuperFunds.EntitySelectionChanged += selectSuperFunds_EntitySelectionChanged;
            selectSuperFunds.EntitySelectionBrowseButtonClicked += selectSuperFunds_EntitySelectionBrowseButtonClicked;

            CmbSuperPaymentType.SelectionChanged += SelectedPaymentType_Changed;
        }

        #endregion      

        /// <summary>
        /// Re-seeds the selector from the stored funds on each browse click, so it opens on the
        /// current filter.
        /// </summary>
        void selectSuperFunds_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
        {
            if (dataViewModel != null)
            {
                selectSuperFunds.PreSelectedIds = dataViewModel.FilterProperties.SuperannuationFunds;
            }
        }

        void selectSuperFunds_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            if (dataViewModel == null) return;

            dataViewModel.FilterProperties.SuperannuationFunds = args.EntitySelection.SelectedEntityIds;
        }

        void SelectedPaymentType_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (dataViewModel == null) return;
            // The report parameter and the filter both take the same current value of
            // SelectedSuperPaymentType.
            dataViewModel.SetReportParameter("SUPRTPAYMENTTYPE",CmbSuperPaymentType.SelectedSuperPaymentType);
            dataViewModel.FilterProperties.SuperPaymentsType = CmbSuperPaymentType.SelectedSuperPaymentType;
        }

        public override void OnFiltersReset()
        {
            base.OnFiltersReset();
            selectSuperFunds.ResetControl();
            CmbSuperPaymentType.ResetControl();
        }
    }
}
