/*
 * ListView subclass used by report layouts; its constructor loads the XAML content and then
 * subscribes a handler to the Loaded event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VALNEVIK.Huxley.RF.Core.Presentation.Base;
namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	public partial class ReportListView : System.Windows.Controls.ListView
	{
		public ReportListView()
		{
			this.InitializeComponent();
			this.Loaded += this.ReportListView_Loaded;
		}
		private void ReportListView_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
		}
		private void ColumnHeader_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
		}
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}
	}
}
