namespace VALNEVIK.Huxley.RF.Reports.Views.Base
{
    /// <summary>
    /// Represents possible report styles for data rows.
    /// </summary>
    public enum DataRowsZebraStripeStyle
    {
        /// <summary>
        /// Represents simple row style i.e. all rows are of the same type.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Represents alternate style where the contiguous rows are displayed with alternating row format.
        /// </summary>
        Alternate = 1,
    }
}
