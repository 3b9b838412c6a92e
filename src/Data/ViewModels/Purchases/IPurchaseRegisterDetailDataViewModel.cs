using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Services;
using VALNEVIK.Huxley.UILibrary.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    ///     The RF purchase transaction view model interface
    /// </summary>
    public interface IPurchaseRegisterDetailDataViewModel : IReportDataViewModel
    {
        #region Properties

        /// <summary>
        /// Gets the filter property provider.
        /// </summary>
        /// <value>
        /// The filter property provider.
        /// </value>
        IPurchaseRegisterDetailFilterProperties FilterPropertyProvider { get; }

		#endregion
	}
}
