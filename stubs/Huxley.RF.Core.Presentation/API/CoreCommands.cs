// Stand-in for the host's RF API commands (VALNEVIK.Huxley.RF.API.Core.Commands).
using System;
using System.Windows.Input;

namespace VALNEVIK.Huxley.RF.API.Core.Commands
{
    /// <summary>Parameter passed to ribbon command handlers, with the name of the command.</summary>
    public class RFCommandParam
    {
        public RFCommandParam(RFRibbonCommandName commandName, object parameter)
        {
            CommandName = commandName;
            Parameter = parameter;
        }

        public RFRibbonCommandName CommandName { get; private set; }

        public object Parameter { get; private set; }
    }

    /// <summary>A ribbon command bound to execute and can-execute handlers.</summary>
    public class RFCommand : ICommand
    {
        private readonly RFRibbonCommandName _commandName;
        private readonly Action<RFCommandParam> _execute;
        private readonly Func<RFCommandParam, bool> _canExecute;

        public RFCommand(RFRibbonCommandName commandName, Action<RFCommandParam> execute, Func<RFCommandParam, bool> canExecute)
        {
            _commandName = commandName;
            _execute = execute;
            _canExecute = canExecute;
        }

        public RFCommand(RFRibbonCommandName commandName, Action<RFCommandParam> execute, Func<RFCommandParam, bool> canExecute, bool allowedWhenReadOnly)
            : this(commandName, execute, canExecute)
        {
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(new RFCommandParam(_commandName, parameter));
        }

        public void Execute(object parameter)
        {
            if (_execute != null)
            {
                _execute(new RFCommandParam(_commandName, parameter));
            }
        }
    }

    /// <summary>A ribbon command that was executed through the command service.</summary>
    public class RFCommandExecutedEventArgs : EventArgs
    {
        public RFRibbonCommandName CommandId { get; set; }

        public object CommandParameter { get; set; }
    }

    /// <summary>Asks whether a ribbon command can execute.</summary>
    public class CanExecuteRFCommandEventArgs : EventArgs
    {
        public RFRibbonCommandName CommandId { get; set; }

        public bool CanExecute { get; set; }
    }
}
