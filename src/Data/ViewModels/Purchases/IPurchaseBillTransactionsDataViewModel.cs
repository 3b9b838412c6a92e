/*
 * Purchase bill transactions data view: base report data view plus a read-only bill transactions
 * filter provider.
 */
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
	public interface IPurchaseBillTransactionsDataViewModel : IReportDataViewModel
	{
		/// <summary>
		/// Getter only; filters are changed through the provider's own setters.
		/// </summary>
		IPurchaseBillTransactionsFilterProperties FilterPropertyProvider { get; }
	}
}
