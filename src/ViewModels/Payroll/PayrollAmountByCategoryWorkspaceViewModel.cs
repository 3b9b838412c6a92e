/*
 * Connects PayrollAmountByCategoryView to PayrollAmountByCategoryDataViewModel as a report
 * workspace. Its title and description are fetched through RFLocalisationUtil by resource key
 * instead of being hard-coded.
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
    public class PayrollAmountByCategoryWorkspaceViewModel
        : ReportWorkspaceViewModelBase<PayrollAmountByCategoryView, PayrollAmountByCategoryDataViewModel>
    {
        /// <summary>
        /// Chains to the full constructor with a null context and null data parameters.
        /// </summary>
        public PayrollAmountByCategoryWorkspaceViewModel()
            : this(null, null)
        {
        }

        public PayrollAmountByCategoryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// The resource lookup runs each time the property is read. The Title and Desc keys share
        /// the Report_Payroll_AmountByCategory prefix.
        /// </summary>
        public override string Name => RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_AmountByCategory_Title"); 

        public override string Description => RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_AmountByCategory_Desc");
    }
}
