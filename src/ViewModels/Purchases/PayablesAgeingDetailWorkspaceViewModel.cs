/*
 * Ties the detailed aged payables report view to its data view model through the shared workspace
 * base, adding only a constant name and description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PayablesAgeingDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<PayablesAgeingDetailView,PayablesAgeingDetailDataViewModel>
    {
        /// <summary>
        /// Delegates to the two-argument constructor with both context and parameters set to null.
        /// </summary>
        public PayablesAgeingDetailWorkspaceViewModel():this(null, null)
        {
        }

        public PayablesAgeingDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams) : base(context, dataParams)
        {
        }

        public override string Name => "Aged Payables [Detail]";

        public override string Description => "For each selected supplier, displays the current balance due followed by a listing of your open bills with the amount due in the appropriate ageing column.";
    }
}
