/*
 * Describes one extra filter: its group, name, value text and the WPF element that edits it.
 */
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base
{
	public class ReportAdditionalFilterInfo
	{
		public string FilterGroupName { get; set; }
		public string FilterName { get; set; }
		public string FilterValue { get; set; }
		public FrameworkElement FilterControl { get; set; }
	}
}
