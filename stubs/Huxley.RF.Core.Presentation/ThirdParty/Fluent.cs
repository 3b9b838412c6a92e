// Stand-in for the Fluent.Ribbon library (Fluent).
using System.Windows.Controls;

namespace Fluent
{
    /// <summary>Group box of a Fluent ribbon tab.</summary>
    public class RibbonGroupBox : ItemsControl
    {
    }
}
