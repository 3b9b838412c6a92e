// Stand-in for the host's Huxley.UI.Decorators assembly: the ageing filter control the filter views place in XAML.
using System.Windows.Controls;

namespace Huxley.UI.Decorators
{
    public class AgeingFilterControl : UserControl
    {
    }
}
