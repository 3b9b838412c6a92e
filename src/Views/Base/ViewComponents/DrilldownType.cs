namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    /// <summary>
    /// Defines drill-down types.
    /// </summary>
	public enum DrilldownType
	{
        /// <summary>
        /// Indicates that no drilldown is available.
        /// </summary>
		None,
		
        /// <summary>
        /// Indicates that data value represents a datarecord, so the datarecord drilldown is available.
        /// </summary>
		DataRecord,
		
        /// <summary>
        /// Indicates that data value is a header group and drilldown it should reveal datarecords related to that header group.
        /// </summary>
		GroupHeader,
		
        /// <summary>
        /// Indicates that group header isn't actually aggregated by the engine, in this case we are using client side aggregator, so we don't have to retrieve groupfooter summary row again. 
        /// The drill down will actually look for group header instead in the group header collection.
        /// Therefore, the drilldown will be exactly the same as group header drilldown.
        /// </summary>
        /// <remarks>
        /// This is for Sales Register.  
        /// </remarks>
		GroupFooter
	}
}
