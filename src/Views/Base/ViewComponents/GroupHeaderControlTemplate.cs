/*
 * A plain ContentControl subtype that adds no members or behaviour of its own.
 */
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class GroupHeaderControlTemplate : ContentControl
    {
        public GroupHeaderControlTemplate()
        {

        }
    }
}
