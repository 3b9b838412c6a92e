/*
 * Defines a report workspace that shows the generic report view with a data view model that loads
 * nothing, presenting fixed name and description text. Unlike the other workspaces, it has no
 * parameterless constructor and passes an extra null argument to the base constructor.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using System.Collections.ObjectModel;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// Uses the base ReportView directly rather than a report-specific view.
    /// </summary>
    public class SalesOnlineInvoicePaymentWorkspaceViewModel :
       ReportWorkspaceViewModelBase<ReportView, EmptyDataViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="SalesOnlineInvoicePaymentWorkspaceViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataParameters">The data parameters.</param>
        public SalesOnlineInvoicePaymentWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {

        }

        public override string Name
        {
            get { return "View Reports"; }
        }

        public override string Description
        {
            get { return "View and download your Online Payments reports."; }
        }
    }

    /// <summary>
    /// Data view model over the base form model type whose only override supplies no data; it is
    /// declared next to the workspace above that uses it.
    /// </summary>
    public class EmptyDataViewModel : ReportDataViewModel<VALNEVIK.Huxley.RF.Data.Models.FormsDataModels.Base.FormBaseModel>
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="context"></param>
        /// <param name="reportParameters"></param>
        public EmptyDataViewModel(IRFServiceContext context,
            RFDataParameterCollection reportParameters) : base(context, reportParameters)
        {
        }

        protected override ObservableCollection<VALNEVIK.Huxley.RF.Data.Models.FormsDataModels.Base.FormBaseModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Returns null rather than an empty collection, so anything reading these models must
            // handle null.
            return null;
        }
    }
}
