/*
 * Builds in-memory tests for activity-log rows: one predicate that combines slip payment status
 * with activity type, and a character check for identifier filters.
 */
using System; 
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling; 
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling 
{
	static class TimeBillingHelper 
	{
		/// <summary>
		/// Gets the predicate.
		/// </summary>
		/// <param name="slipStatus">The slip status.</param>
		/// <param name="activityType">The activity type.</param>
		/// <returns>Func&lt;RFActivityLogBaseDataModel, bool&gt;.</returns>
		public static Func<RFActivityLogBaseDataModel, bool> GetPredicate(SlipStatus slipStatus, ActivityType activityType) 
		{
			// FullyPaid needs zero amount and hour balances on an active slip, NotFullyPaid needs
			// either balance nonzero whatever the status, and any other value passes every row.
			Func<RFActivityLogBaseDataModel, bool> slipStatusLambda;
			switch (slipStatus) 
			{
				case SlipStatus.FullyPaid:
					slipStatusLambda = t =>
											(t.BalanceAmount == 0.00M && t.BalanceHours == 0.000000M &&
											  t.ActivityStatus == ActivityStatus.Active);
					break;
				case SlipStatus.NotFullyPaid:
					slipStatusLambda = t => (t.BalanceAmount != 0.00M || t.BalanceHours != 0.000000M);
					break;
				default:
					slipStatusLambda = t => true;
					break;
			}

			// ActivityType.All skips the type check.
			return slipStatusLambda.And(t => (activityType == ActivityType.All || t.ActivityType == activityType));
		}

		public static bool IsMatchIdentifier(string identifierFilter, string identifers) 
		{
			// Each character of identifierFilter must occur in identifers. An empty filter
			// matches, a null or empty identifers fails any nonempty filter, and identifierFilter
			// must not be null. For example, filter "AB" matches "XBA" but "AC" does not.
			var match = true;
			var devEnum = identifierFilter.GetEnumerator();
			while (devEnum.MoveNext()) 
			{
				if (match) 
				{
					match = !string.IsNullOrEmpty(identifers) && identifers.Contains(devEnum.Current.ToString());
				}
			}
			return match;
		}
	}
}
