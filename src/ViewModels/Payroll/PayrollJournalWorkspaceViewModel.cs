/*
 * Defines the payroll journal workspace by closing ReportWorkspaceViewModelBase over
 * PayrollJournalView and PayrollJournalDataViewModel. It resolves its name and description through
 * RFLocalisationUtil resource keys.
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
    public class PayrollJournalWorkspaceViewModel
        : ReportWorkspaceViewModelBase<PayrollJournalView, PayrollJournalDataViewModel>
    {
        /// <summary>
        /// Delegates with both arguments null, so no context or parameters are needed to create an
        /// instance.
        /// </summary>
        public PayrollJournalWorkspaceViewModel() : this(null, null)
        {
        }

        public PayrollJournalWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// This is evaluated on every read, so each access calls ToRFLocalisedString with the
        /// _Title key. Description uses the matching _Desc key.
        /// </summary>
        public override string Name => RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_PayrollJournal_Title");

        public override string Description => RFLocalisationUtil.ToRFLocalisedString("Report_Payroll_PayrollJournal_Desc");
    }
}
