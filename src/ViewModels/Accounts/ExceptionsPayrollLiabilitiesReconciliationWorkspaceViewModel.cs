/*
 * Report workspace view model for payroll liabilities reconciliation exceptions. Unlike most of
 * its siblings, its Name and Description are looked up through RFLocalisationUtil by resource key
 * rather than written as literals.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Resources.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class ExceptionsPayrollLiabilitiesReconciliationWorkspaceViewModel : ReportWorkspaceViewModelBase<ExceptionsPayrollLiabilitiesReconciliationView, ExceptionsPayrollLiabilitiesReconciliationDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null data parameters.
        /// </summary>
        public ExceptionsPayrollLiabilitiesReconciliationWorkspaceViewModel()
            : this(null, null)
        { }

        public ExceptionsPayrollLiabilitiesReconciliationWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override string Name
        {
            // The lookup runs on each get with a fixed key and nothing is cached, so every read of
            // Name repeats it.
            get { return RFLocalisationUtil.ToRFLocalisedString("Report_Accounts_ExceptionPayrollLiabilityReconciliation_Name"); }
        }

        public override string Description
        {
            get { return RFLocalisationUtil.ToRFLocalisedString("Report_Accounts_ExceptionPayrollLiabilityReconciliation_Desc"); }
        }
    }
}
