// Stand-in for the host's RF API services (VALNEVIK.Huxley.RF.API.Core.Services).
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.API.Core.Commands;

namespace VALNEVIK.Huxley.RF.API.Core.Services
{
    /// <summary>Ribbon command service of a report window: hands ribbon commands on to the view.</summary>
    public interface IRFCommandService
    {
        event EventHandler<RFCommandExecutedEventArgs> CommandExecuted;

        event EventHandler<CanExecuteRFCommandEventArgs> CanExecuteCommand;

        void Execute(RFRibbonCommandName commandId, object parameter);

        bool CanExecute(RFRibbonCommandName commandId);
    }

    /// <summary>The command service the ribbon creates: raises each command to its listeners.</summary>
    public class RFCommandService : IRFCommandService
    {
        public event EventHandler<RFCommandExecutedEventArgs> CommandExecuted;

        public event EventHandler<CanExecuteRFCommandEventArgs> CanExecuteCommand;

        public void Execute(RFRibbonCommandName commandId, object parameter)
        {
            if (CommandExecuted != null)
            {
                CommandExecuted(this, new RFCommandExecutedEventArgs { CommandId = commandId, CommandParameter = parameter });
            }
        }

        /// <summary>False unless a listener says the command can execute.</summary>
        public bool CanExecute(RFRibbonCommandName commandId)
        {
            var e = new CanExecuteRFCommandEventArgs { CommandId = commandId };
            if (CanExecuteCommand != null)
            {
                CanExecuteCommand(this, e);
            }
            return e.CanExecute;
        }
    }

    /// <summary>Selection of components on the design surface.</summary>
    public interface IRFComponentSelectionService
    {
        IEnumerable<object> SelectedComponents();
    }

    /// <summary>Selection of the stand-in, which has no design surface: nothing is ever selected.</summary>
    public class RFComponentSelectionService : IRFComponentSelectionService
    {
        public IEnumerable<object> SelectedComponents()
        {
            return new object[0];
        }
    }
}
