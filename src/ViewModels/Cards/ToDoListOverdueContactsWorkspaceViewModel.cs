using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    public class ToDoListOverdueContactsWorkspaceViewModel : ReportWorkspaceViewModelBase<
        Views.Cards.ToDoListOverdueContactsListView,
        Data.ViewModels.Cards.ToDoListOverdueContactsDataViewModel>
    {
        public ToDoListOverdueContactsWorkspaceViewModel()
            : this(null, null)
        {
        }

        public ToDoListOverdueContactsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// Both properties return literals and never consult the context or the data parameters.
        /// </summary>
        public override string Name
        {
            get { return "To Do List - Overdue Contacts"; }
        }

        public override string Description
        {
            get { return "Displays the list of overdue contact log reminders from the To Do List Window."; }
        }
    }
}
