// Stand-in for the host's Huxley.UI.Decorators assembly: the ageing filter control the filter views place in XAML.
using System.Windows;
using System.Windows.Controls;

namespace Huxley.UI.Decorators
{
    public class AgeingFilterControl : UserControl
    {
        public static readonly DependencyProperty EnableBeforeDateTextChangedProperty =
            DependencyProperty.Register(nameof(EnableBeforeDateTextChanged), typeof(bool), typeof(AgeingFilterControl),
                new PropertyMetadata(false));

        public bool EnableBeforeDateTextChanged
        {
            get { return (bool)GetValue(EnableBeforeDateTextChangedProperty); }
            set { SetValue(EnableBeforeDateTextChangedProperty, value); }
        }
    }
}
