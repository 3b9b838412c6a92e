/*
 * Payables data view contract: base report data view plus a read-only
 * IPayablesBaseFilterProperties provider covering identifier, bill terms, zero balance, card and
 * currency filters.
 */
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Services;
using VALNEVIK.Huxley.UILibrary.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Interface IPayablesDataViewModel
    /// </summary>
    public interface IPayablesDataViewModel : IReportDataViewModel
    {
        #region Properties

        IPayablesBaseFilterProperties FilterPropertyProvider { get; }

		#endregion
	}
}
