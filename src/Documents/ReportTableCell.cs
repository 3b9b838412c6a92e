/*
 * A TableCell subclass with no added members, used by ReportTableRow.CreateCells.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportTableCell : TableCell
    {
        public ReportTableCell()
        {
        }
    }
}
