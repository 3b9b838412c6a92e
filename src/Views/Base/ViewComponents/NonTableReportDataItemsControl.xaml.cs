/*
 * An ItemsControl whose items presentation is defined in its XAML markup, loaded by
 * InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    /// <summary>
    /// Interaction logic for NonTableReportDataItemsControl.xaml
    /// </summary>
    public partial class NonTableReportDataItemsControl : ItemsControl
    {
        #region Constructors

        public NonTableReportDataItemsControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
