using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    /// <summary>
    /// The i card history data view model.
    /// </summary>
    public interface ICardHistoryDataViewModel:IReportDataViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the filter property provider.
        /// </summary>
        /// <value>
        /// The filter property provider.
        /// </value>
        CardHistoryFilterProperties FilterPropertyProvider { get; }

        #endregion
    }
}
