using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling
{
    /// <summary>
    /// An entry of the subtotal-by filter.
    /// </summary>
    public class SubtotalByFilterItem
    {
        /// <summary>
        /// The subtotal type.
        /// </summary>
        public SubtotalBy Type;

        /// <summary>
        /// The displayed description.
        /// </summary>
        public string Description;

        /// <summary>
        /// Returns the description.
        /// </summary>
        /// <returns>The description.</returns>
        public override string ToString()
        {
            // Combo boxes display items through ToString, so Description is the visible text; a
            // null Description shows as empty.
            return Description;
        }
    }
}
