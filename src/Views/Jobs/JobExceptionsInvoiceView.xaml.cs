/*
 * Shows the date range on a job-exceptions invoice report and opens the sale or purchase record
 * behind a clicked row. SetBaseReportFields copies the view model's start and end dates into the
 * header, but only when the cast to JobExceptionsInvoiceDataViewModel succeeds.
 * IsCellDrilldownEnable makes the optional text columns and PromisedDate clickable only when they
 * hold a value. OnReportDrilldown repeats that check. It then maps the row's journal type to an
 * edit view and its status to an entity interface, and passes both, with the row's EventId, to
 * RFDataViewModelFactory in display mode.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.API.Core.ReportPreview.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using UIViewType = VALNEVIK.Huxley.UI.API.Base.UIViewType;

namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
    /// <summary>
    /// Interaction logic for JobExceptionsInvoiceView.xaml
    /// </summary>
    public partial class JobExceptionsInvoiceView
    {
        /// <summary>
        /// Null instead of an exception when the bound view model is another type; callers test for
        /// null.
        /// </summary>
        private JobExceptionsInvoiceDataViewModel JobExceptionsInvoiceDataViewModel => DataViewModel as JobExceptionsInvoiceDataViewModel;

        #region :: Constructors ::

        public JobExceptionsInvoiceView()
        {
            InitializeComponent();
        }

        #endregion

        #region :: Methods ::

        protected override void SetBaseReportFields()
        {
            if (JobExceptionsInvoiceDataViewModel != null)
            {
                // The explicit DateTime casts fail at run time if either date is null, so both
                // must be set whenever this view model is present.
                SetReportDateRangeField((System.DateTime)JobExceptionsInvoiceDataViewModel.StartDate, (System.DateTime)JobExceptionsInvoiceDataViewModel.EndDate);
            }
        }

        #region :: Cell Drilldown Events ::
        /// <summary>
        /// Rows of any other model type are never clickable. Listed columns need a value. Columns
        /// not listed in the switch are always clickable for a matching row.
        /// </summary>
        protected override bool IsCellDrilldownEnable(string columnName, dynamic dataModel)
        {
            var jobExceptionDataModel = dataModel as RFJobExceptionsInvoiceDataModel;
            if (jobExceptionDataModel == null)
            {
                return false;
            }

            switch (columnName)
            {
                case "Memo":
                    return !string.IsNullOrEmpty(jobExceptionDataModel.Memo);
                case "ReferenceForCard":
                    return !string.IsNullOrEmpty(jobExceptionDataModel.ReferenceForCard);
                case "SalesPerson":
                    return !string.IsNullOrEmpty(jobExceptionDataModel.SalesPerson);
                case "Comments":
                    return !string.IsNullOrEmpty(jobExceptionDataModel.Comments);
                case "ShippingMethod":
                    return !string.IsNullOrEmpty(jobExceptionDataModel.ShippingMethod);
                case "PromisedDate":
                    // A date has no empty-string form, so a missing promised date is tested with
                    // HasValue.
                    return jobExceptionDataModel.PromisedDate.HasValue;
                default:
                    return true;
            }
        }
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            string columnName;
            RFJobExceptionsInvoiceDataModel reportDataModel;
            // The || short-circuits, so the enable rule only sees a model that
            // GetDrilldownCellDetails returned; either failure ignores the click.
            if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out reportDataModel) || !IsCellDrilldownEnable(columnName, reportDataModel))
            {
                return;
            }
            // viewType is always replaced by one of the branches below. type stays null if Status
            // matches none of the cases, and that null is passed on to ShowUIWindow as is.
            var viewType = UIViewType.None;
            System.Type type = null;
            // Any journal type other than Sale takes the purchase branch, not only an explicit
            // purchase type.
            if (reportDataModel.JournalType == SourceJournalTypes.Sale)
            {
                viewType = UIViewType.EditSaleEvent;
                // Sale, Prepayment and Prepayment_Non_Post_Dated all open as a sale event, while
                // orders and quotes get their own interfaces. For example, a Sale journal with
                // Status SaleOrder gives EditSaleEvent with ISaleOrder.
                switch (reportDataModel.Status)
                {
                    case SalePurchaseReportStatus.Sale:
                    case SalePurchaseReportStatus.Prepayment:
                    case SalePurchaseReportStatus.Prepayment_Non_Post_Dated:
                        type = typeof(ISaleEvent);
                        break;
                    case SalePurchaseReportStatus.SaleOrder:
                        type = typeof(ISaleOrder);
                        break;
                    case SalePurchaseReportStatus.SaleQuote:
                        type = typeof(ISaleQuote);
                        break;
                }
            }
            else
            {
                viewType = UIViewType.EditPurchaseEvent;
                // The status values carry sale names but serve purchases too. On a non-Sale
                // journal, SaleOrder maps to IPurchaseOrder and SaleQuote to IPurchaseQuote.
                switch (reportDataModel.Status)
                {
                    case SalePurchaseReportStatus.Sale:
                    case SalePurchaseReportStatus.Prepayment:
                    case SalePurchaseReportStatus.Prepayment_Non_Post_Dated:
                        type = typeof(IPurchaseEvent);
                        break;
                    case SalePurchaseReportStatus.SaleOrder:
                        type = typeof(IPurchaseOrder);
                        break;
                    case SalePurchaseReportStatus.SaleQuote:
                        type = typeof(IPurchaseQuote);
                        break;
                }
            }
            // Opens the chosen view for the row's EventId in Display mode, with no extra argument.
            RFDataViewModelFactory.ShowUIWindow(viewType, type, reportDataModel.EventId, EditMode.Display, null);
        }

        #endregion

        #endregion

    }
}
