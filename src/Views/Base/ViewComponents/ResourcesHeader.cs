/*
 * Attached property registered as "Name". When it is set on a DataGridColumn, it sets the column's
 * Header to the text returned by RFLocalisationUtil for that value. On other objects the value is
 * only stored.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

public class ResourcesHeader
{
    /// <summary>
    /// The registered name "Name" matches GetName and SetName, which is what lets XAML resolve the
    /// attached property.
    /// </summary>
    public static readonly DependencyProperty HeaderProperty =
        DependencyProperty.RegisterAttached("Name", typeof (string), typeof (ResourcesHeader),
            new FrameworkPropertyMetadata(null, OnNameChanged));

    public static string GetName(DependencyObject obj)
    {
        return (string)obj.GetValue(HeaderProperty);
    }

    public static void SetName(DependencyObject obj, string value)
    {
        obj.SetValue(HeaderProperty, value);
    }

    private static void OnNameChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
        if (obj == null)
        {
            throw new System.ArgumentNullException("obj");
        }

        DataGridColumn target = obj as DataGridColumn;

        if (target != null)
        {
            // Header is set as a local value on every change, so it replaces any Header set
            // earlier, and a later direct Header assignment replaces it in turn.
            target.SetValue(DataGridColumn.HeaderProperty, RFLocalisationUtil.GetRFLocalisedText(e.NewValue as string));
        }
    }
}
