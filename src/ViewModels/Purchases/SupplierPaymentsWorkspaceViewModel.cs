/*
 * Registers the supplier payments report, pairing its view with its data view model on the shared
 * workspace base and supplying constant display text.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierPaymentsWorkspaceViewModel : ReportWorkspaceViewModelBase<SupplierPaymentsView, SupplierPaymentsDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null parameters.
        /// </summary>
        public SupplierPaymentsWorkspaceViewModel():this(null, null)
        {
        }

        public SupplierPaymentsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Supplier Payments";

        /// <summary>
        /// The description is a fixed string, including its note for users about purged journal
        /// entries.
        /// </summary>
        public override string Description => "Totals all cash disbursements made to suppliers within a date ranges. (Note: If you have purged journal entries during the year, add this total to the total from your pre-purged data file backup.)";
    }
}
