/*
 * A StackPanel subtype with no added members; its constructor only calls the base constructor.
 */
using System.Windows.Controls;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Documents
{
    public class ReportBodyStackPanel : StackPanel
    {
        public ReportBodyStackPanel()
            : base()
        {
            
        }
    }
}
