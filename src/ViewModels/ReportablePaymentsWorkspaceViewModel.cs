/*
 * Binds the reportable payments view to its data view model through the generic report workspace
 * base, and gives the report library a fixed name and description for this report. Both
 * constructors only forward their arguments to the matching base constructors, so any behaviour
 * beyond the two strings comes from the base class.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.ContractorPayments;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.ContractorPayments;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.UI.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels
{
    public class ReportablePaymentsWorkspaceViewModel :
        ReportWorkspaceViewModelBase<ReportablePaymentsView, ReportablePaymentsDataViewModel>
    {
        //#CONST
        /// <remarks>Required Constructors for the Report Library</remarks>
        public ReportablePaymentsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// Takes a message box alert in place of a data parameter collection and passes it straight
        /// to the base; nothing else is set here.
        /// </summary>
        public ReportablePaymentsWorkspaceViewModel(IRFServiceContext context, IMessageBoxAlert messageBoxAlert)
            : base(context, messageBoxAlert)
        {
        }

        public override string Name
        {
            get
            {
                // Returned as a literal on every read; unlike the tax code list report, no
                // localised text is looked up first.
                return "Taxable Payments Annual Report [Detail]";
            }
        }

        public override string Description
        {
            get
            {
                return "Displays a list of all reportable supplier payments, sorted by supplier and date.";
            }
        }
        //#ENDCONST
    }
}
