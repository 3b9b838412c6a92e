/*
 * Finds the view column whose Binding path text equals this column's, compared case-sensitively.
 * Returns null when no view column matches, and returns the column itself when it has no Binding
 * with a path.
 */
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows.Data;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Views
{
    public static class ExtensionMethods
    {
        public static ReportColumn GetColumn(this ReportColumn localColumn, ReportView view)
        {
            Binding bnd = localColumn.Binding as Binding;
            if (bnd != null && bnd.Path != null) {
                return view.Columns.OfType<ReportColumn>().FirstOrDefault(c => c.Binding is Binding && ((Binding)c.Binding).Path != null && ((Binding)c.Binding).Path.Path == bnd.Path.Path);
            }
            return localColumn;
        }
    }
}
