/*
 * User control that hosts a ReportDataGrid with a bottom drag thumb for changing the control's
 * height. AllowResize shows or hides that thumb, and the top thumb stays collapsed either way.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;

/// <summary>
/// Interaction logic for ReportDataListContainer.xaml
/// </summary>
public partial class ReportDataListContainer : UserControl
{
    private bool _allowResize;

    public ReportDataListContainer()
    {
        InitializeComponent();
    }

    private void heightThumb_DragDelta(object sender, DragDeltaEventArgs e)
    {
        // Height is NaN until set, so the first drag starts from the rendered height. For example,
        // ActualHeight 300 and a drag of -50 gives Height 250. A result of 20 or less is ignored
        // and the height stays as it was.
        double currentHeight = this.Height;
        if (double.IsNaN(currentHeight))
        {
            currentHeight = this.ActualHeight;
        }

        double newHeight = currentHeight + e.VerticalChange;
        if (newHeight > 20)
        {
            this.Height = newHeight;
        }
    }

    public ReportDataGrid ReportDataList
    {
        get
        {
            return this.reportDataGrid;
        }
    }

    public bool AllowResize
    {
        get
        {
            return _allowResize;
        }

        set
        {
            _allowResize = value;
            if (_allowResize)
            {
                this.heightThumb.Visibility = Visibility.Visible;
                this.heightThumbTop.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.heightThumb.Visibility = Visibility.Collapsed;
                this.heightThumbTop.Visibility = Visibility.Collapsed;
            }
        }
    }

    private void heightThumbTop_DragDelta(object sender, DragDeltaEventArgs e)
    {
    }
}
