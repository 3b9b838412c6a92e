using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    /// <summary>
    /// The i gst report data view model.
    /// </summary>
    public interface IGstBaseDataViewModel : IReportDataViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the custom filter properties.
        /// </summary>
        /// <value>
        /// The custom filter properties.
        /// </value>
        IGstBaseFilterProperties CustomFilterProperties { get; }

		#endregion
    }
}
