/*
 * Holds the hourly productivity report's view settings and adds nothing to the activity-log detail
 * properties it inherits.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog; 
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling 
{
	[System.Serializable] 
	public class ProductivityHourlyDataViewProperties : ActivityLogDetailDataViewProperties 
	{
		public ProductivityHourlyDataViewProperties() { }
	}
}
