/*
 * A Table subclass that adds no behaviour and keeps every Table default.
 */
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportGroupTable : Table
    {
        #region Constructor

        public ReportGroupTable()
        {
        }

        #endregion
    }
}
