/*
 * Supplies the workspace view model for a report that pairs CompanyDataAuditorSummaryView with
 * CompanyDataAuditorSummaryDataViewModel through the generic report base class. The RFSubViewModel
 * attribute registers this class as the workspace counterpart of that data view model. The
 * constructor passes its arguments to the base class without changing them. Only the display name
 * and the description are overridden: the name is a fixed English string and the description is
 * empty.
 */
using VALNEVIK.Huxley.Client.Common.Forms.Discovery;
using VALNEVIK.Huxley.Data.API.Models;
using VALNEVIK.Huxley.RF.API.Core.Attributes;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Integrations.ViewModels.Modules;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.CompanyDataAuditor;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.CompanyDataAuditor;
using VALNEVIK.Huxley.RF.Services.Reports.Extensions;
using VALNEVIK.Huxley.RF.Services.Reports.Utilities;
using VALNEVIK.Huxley.UI.API.Configuration;
using VALNEVIK.Huxley.UI.API.Controls;
using VALNEVIK.Huxley.UI.API.Controls.Constants;
using VALNEVIK.Huxley.UI.Framework.Constants;
using VALNEVIK.Huxley.UI.Framework.Events;
using VALNEVIK.Huxley.UI.Framework.Extensions;
using VALNEVIK.Huxley.UI.Framework.Navigation;
using VALNEVIK.Huxley.UI.Framework.Utilities.Navigation;
using VALNEVIK.Huxley.UI.Framework.Utilities.ResourceDictionaryManager;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using VALNEVIK.Huxley.UI.Framework.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.CompanyDataAuditor
{
    /// <summary>
    /// Company Data Auditor Summary View Model - Workspace.
    /// </summary>
    [RFSubViewModel(typeof(CompanyDataAuditorSummaryDataViewModel), ViewModelUsage.WorkspaceViewModel)]
    public class CompanyDataAuditorSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<CompanyDataAuditorSummaryView, CompanyDataAuditorSummaryDataViewModel>
    {
        #region Constructor

        /// <summary>
        /// There is no parameterless overload here, so callers must supply both a context and a
        /// parameter collection. Both go straight to the base class, with null for its third
        /// argument.
        /// </summary>
        public CompanyDataAuditorSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        #endregion
        #region Name and Description

        /// <summary>
        /// Gets the name of the report to be displayed in the UI.
        /// </summary>
        public override string Name
        {
            get
            {
                // Not localised as per spec.
                return "Company Data Auditor Summary";
            }
        }

        public override string Description
        {
            get
            {
                // Returns an empty string rather than null, so code reading Description gets a
                // non-null value with no text.
                return "";
            }
        }

        #endregion
    }
}
