/*
 * Abstract, serializable report settings for time-billing views, built on the activity-log data
 * model. It holds a grand-total flag that a filter reset switches off.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	[Serializable]
	public abstract class BaseTimeBillingDataViewProperties : ReportDataViewProperties<RFActivityLogBaseDataModel>
	{
		#region Local Variables
		private bool _showGrandTotal;
		#endregion Local Variables

		#region Data Filtering
		/// <summary>
		/// Reset implementation
		/// </summary>
		public override void ResetFilters()
		{
			ShowGrandTotal = false;
		}

		#endregion Data Filtering

		#region Report Data Configuration

		public bool ShowGrandTotal
		{
			get { return _showGrandTotal; }
			set
			{
				// The comparison only skips a redundant write; the setter raises nothing either
				// way.
				if (_showGrandTotal != value)
				{
					_showGrandTotal = value;
				}
			}
		}

		#endregion Report Data Configuration
	}
}
