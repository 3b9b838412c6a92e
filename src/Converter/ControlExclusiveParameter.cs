/*
 * Bundles the two controls and the property name that ControlExclusiveCommand reads and writes;
 * all three are fixed at construction.
 */
namespace VALNEVIK.Huxley.RF.Reports.Converter
{
    using System.Windows.Controls;

    internal class ControlExclusiveParameter
    {
        public ControlExclusiveParameter(Control self, Control other, string propName)
        {
            this.Self = self;
            this.Other = other;
            this.PropName = propName;
        }

        public Control Self { get; private set; }

        public Control Other { get; private set; }

        /// <summary>
        /// The name of a bool property, looked up by reflection on Self's runtime type and then set
        /// on Other.
        /// </summary>
        public string PropName { get; private set; }
    }
}
