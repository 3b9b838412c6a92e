/*
 * Pairs an ActivityStatus with display text, and ToString returns Description for display.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
	using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;

	public class ActivityStatusFilterItem
	{
		public ActivityStatus Status;

		public string Description;

		public override string ToString()
		{
			return Description;
		}
	}
}
