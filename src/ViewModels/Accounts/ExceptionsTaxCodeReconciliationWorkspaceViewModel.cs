/*
 * Report workspace view model that binds the tax code reconciliation view to its data view model.
 * It supplies only a localised report name and description, and leaves loading and binding to
 * ReportWorkspaceViewModelBase.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class ExceptionsTaxCodeReconciliationWorkspaceViewModel : ReportWorkspaceViewModelBase<ExceptionsTaxCodeReconciliationView, ExceptionsTaxCodeReconciliationDataViewModel>
    {
        /// <summary>
        /// The parameterless form forwards a null context and null parameters to the main
        /// constructor.
        /// </summary>
        public ExceptionsTaxCodeReconciliationWorkspaceViewModel() : this(null, null)
        {
        }
        public ExceptionsTaxCodeReconciliationWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams) 
            : base(context, dataParams, null)
        {
        }

        public override string Name
        {
            get
            {
                string reportName = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeReconciliation_ReportName");
                // A missing localisation yields string.Empty instead of null, so callers always
                // get a string.
                return !string.IsNullOrEmpty(reportName) ? reportName : string.Empty;
            }
        }

        public override string Description
        {
            get
            {
                string reportDescription = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeReconciliation_ReportDesc");
                // Applies the same null-to-empty rule as Name, keyed on the description resource.
                return !string.IsNullOrEmpty(reportDescription) ? reportDescription : string.Empty;
            }
        }
    }
}
