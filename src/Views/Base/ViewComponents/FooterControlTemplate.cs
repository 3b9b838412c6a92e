/*
 * Re-measures and re-arranges itself whenever its DataContext changes, so that new data gets a
 * fresh layout pass.
 */
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public class FooterControlTemplate : ContentControl
    {
        public FooterControlTemplate()
        {
            DataContextChanged += FooterControlTemplate_DataContextChanged;
        }

        void FooterControlTemplate_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            InvalidateMeasure();
            InvalidateArrange();
        }
    }
}
