using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Services;
using VALNEVIK.Huxley.UILibrary.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
    /// <summary>
    /// The i item transactions data view model.
    /// </summary>
    public interface IItemTransactionsDataViewModel : IReportDataViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the filter property provider.
        /// </summary>
        /// <value>
        /// The filter property provider.
        /// </value>
        IItemTransactionsFilterProperties FilterPropertyProvider { get; }

		#endregion
	}
}
