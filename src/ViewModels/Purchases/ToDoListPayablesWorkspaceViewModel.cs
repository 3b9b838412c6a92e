using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class ToDoListPayablesWorkspaceViewModel
        : ReportWorkspaceViewModelBase<ToDoListPayablesView, ToDoListPayablesDataViewModel>
    {
        /// <summary>
        /// Passes null for both arguments to the other constructor, so the base receives three
        /// nulls.
        /// </summary>
        public ToDoListPayablesWorkspaceViewModel()
            : this(null, null)
        {

        }

        /// <summary>
        /// Hands the context and data parameters straight to the base, along with null as its third
        /// argument.
        /// </summary>
        public ToDoListPayablesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams, null)
        {

        }

        public override string Name => "To Do List - Payables";

        public override string Description => "Displays the list of open payables from the To Do List Window.";
    }
}
