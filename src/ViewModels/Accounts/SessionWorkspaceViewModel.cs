/*
 * Report workspace for the session journal report that pairs its view with the data view model and
 * supplies a fixed name and description.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    public class SessionWorkspaceViewModel : ReportWorkspaceViewModelBase<SessionView, SessionDataViewModel>
    {
        /// <summary>
        /// The parameterless form forwards a null context and null parameters to the main
        /// constructor.
        /// </summary>
        public SessionWorkspaceViewModel() : this(null, null)
        {
        }
        public SessionWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        public override string Name
        {
            get
            {
                return "Session Report";
            }
        }

        public override string Description
        {
            get
            {
                return "A journal report of transactions entered or changed by you since you opened this file.";
            }
        }

        public override void Bind()
        {
            // Binding is skipped entirely when View is not a ReportView, so base.Bind never runs
            // for other view types.
            if (View is Views.Base.ReportView)
            {
                base.Bind();
            }
        }
    }
}
