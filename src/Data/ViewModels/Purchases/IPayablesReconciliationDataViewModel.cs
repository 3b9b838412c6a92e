/*
 * Payables reconciliation data view: base report data view plus a read-only reconciliation filter
 * provider.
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
	/// Interface IPayablesReconciliationDataViewModel
	/// </summary>
	public interface IPayablesReconciliationDataViewModel : IReportDataViewModel
    {
        #region Properties

        /// <summary>
        /// Same members as IPayablesBaseFilterProperties but an unrelated type, so an
        /// implementation must implement this interface itself.
        /// </summary>
        IPayablesReconciliationBaseFilterProperties FilterPropertyProvider { get; }

		#endregion
	}
}
