/*
 * Pairs PayrollLiabilitiesByCategoryView with PayrollLiabilityByCategoryDataViewModel as a report
 * workspace. Both its display name and description come from RFLocalisationUtil lookups keyed
 * under Report_Payroll_LiabilitiesByCategory.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Payroll;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Payroll
{
    public class PayrollLiabilitiesByCategoryWorkspaceViewModel
        : ReportWorkspaceViewModelBase<PayrollLiabilitiesByCategoryView, PayrollLiabilityByCategoryDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with null for both the context and the data
        /// parameters.
        /// </summary>
        public PayrollLiabilitiesByCategoryWorkspaceViewModel()
            : this(null, null)
        {
        }

        public PayrollLiabilitiesByCategoryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// Being expression-bodied, this property repeats the localisation call on every read
        /// instead of caching the result.
        /// </summary>
        public override string Name => RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_LiabilitiesByCategory_Title"); 

        public override string Description => RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_LiabilitiesByCategory_Desc");
    }
}
