// Stand-in for the third-party WPF ribbon library (RibbonControlsLibrary): the two types the module uses.
using System.Windows.Controls;

namespace Microsoft.Windows.Controls.Ribbon
{
    public interface IRibbonControl
    {
    }

    public class RibbonCheckBox : CheckBox
    {
    }
}
