using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class ToDoListExpiringDiscountsWorkspaceViewModel
        : ReportWorkspaceViewModelBase<ToDoListExpiringDiscountsView, ToDoListExpiringDiscountsDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with null for both the context and the data
        /// parameters.
        /// </summary>
        public ToDoListExpiringDiscountsWorkspaceViewModel()
            : this(null, null)
        {

        }

        /// <summary>
        /// Forwards the caller's context and parameters unchanged to the base, with null as its
        /// third argument.
        /// </summary>
        public ToDoListExpiringDiscountsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams, null)
        {

        }

        public override string Name => "To Do List - Expiring Discounts";

        public override string Description => "Displays the list of bills with expiring discounts from the To Do List Window.";
    }
}
