using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog; 

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling 
{
	/// <summary>
	/// ProductivityHourlyFilterProperties
	/// </summary>
	[System.Serializable]
	public class ProductivityHourlyFilterProperties : ActivityLogFilterProperties 
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="ProductivityHourlyFilterProperties" /> class.
		/// </summary>
		public ProductivityHourlyFilterProperties() 
		{
		}
	}
}
