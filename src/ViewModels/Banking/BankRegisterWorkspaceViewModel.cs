/*
 * Report workspace for the bank register. It pairs BankRegisterView with BankRegisterDataViewModel
 * and supplies a fixed name and description. Its one difference from the plain report workspaces
 * is that it sets ExcelDetailIndent to -1 when constructed.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Views.Banking;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.UI.Framework.HuxleyDispatcher;
using VALNEVIK.Huxley.RF.API.ApplicationServices;
using VALNEVIK.Huxley.RF.Resources.Languages;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Banking
{
    /// <summary>
    /// Has no parameterless constructor, so a context and parameter collection must be supplied.
    /// </summary>
    public class BankRegisterWorkspaceViewModel : ReportWorkspaceViewModelBase<BankRegisterView, BankRegisterDataViewModel>
    {
        public BankRegisterWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // Runs after the base constructor, so it replaces any value the base assigned to
            // ExcelDetailIndent.
            ExcelDetailIndent = -1;
        }

        public override string Name
        {
            // A string literal, not read from the resource strings.
            get { return "Bank Register"; }
        }

        public override string Description
        {
            get { return "Displays every cheque, withdrawal, and deposit for the selected cheque account within a date range. A running balance is provided."; }
        }
    }
}
