using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog; 

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling 
{
	/// <summary>
	/// ProductivityHourlySummaryFilterProperties
	/// </summary>
	[System.Serializable]
	public class ProductivityHourlySummaryFilterProperties : ProductivityHourlyFilterProperties 
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="ProductivityHourlySummaryFilterProperties" /> class.
		/// </summary>
		public ProductivityHourlySummaryFilterProperties() 
		{
		}
	}
}
