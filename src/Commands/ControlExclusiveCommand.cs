/*
 * Keeps a boolean property mutually exclusive between two controls of the same runtime type. When
 * the named property is true on the first control, it is set to false on the second. A parameter
 * that is not a ControlExclusiveParameter, controls of different types, or a property that is not
 * boolean ends in a NotSupportedException.
 */
namespace VALNEVIK.Huxley.RF.Reports.Commands
{
    using System;
    using System.Windows.Input;
    using VALNEVIK.Huxley.RF.Reports.Converter;

    public class ControlExclusiveCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var cp = parameter as ControlExclusiveParameter;

            if (cp != null && cp.Self.GetType() == cp.Other.GetType())
            {
                var propInfo = cp.Self.GetType().GetProperty(cp.PropName);

                // If the named property is not found on the type, control falls through to the
                // outer NotSupportedException at the end of the method.
                if (propInfo != null)
                {
                    var value = propInfo.GetValue(cp.Self);

                    if (value is bool)
                    {
                        var isTrue = (bool)value;

                        // When Self's value is false, Other is left untouched and the method
                        // returns without error.
                        if (isTrue)
                        {
                            propInfo.SetValue(cp.Other, !isTrue);
                        }

                        return;
                    }

                    throw new NotSupportedException("Command contains illegal parameter.");
                }
            }

            throw new NotSupportedException("Command parameter's type is not supported.");
        }
    }
}
