/*
 * A date-range filter built on the primary filter view that adds a protected slot for a blinking
 * message control; loading still runs the base handler, which records the visible transaction
 * combo box and its default selection.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base
{
	public class ReportPrimaryDateFilter : ReportPrimaryFiltersView, IDateRangeFilter
	{
		/// <summary>
		/// Blinker control used to show error messages
		/// </summary>
		protected RFBlinkyMessage BlinkyMessage = null;

		public ReportPrimaryDateFilter()
		{
		}

		public ReportPrimaryDateFilter(IReportDataViewModel reportDataViewModel)
			: base(reportDataViewModel)
		{
		}

		protected override void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
		{
			base.OnLoaded(sender, e);
		}
	}
}
