/*
 * Items register summary data view: the base report data view plus one read-only filter provider.
 */
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Services;
using VALNEVIK.Huxley.UILibrary.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Inventory
{
	public interface IItemsRegisterSummaryDataViewModel : IReportDataViewModel
    {
        #region Public Properties

        /// <summary>
        /// Getter only; callers cannot replace the provider through this contract.
        /// </summary>
        ItemsRegisterSummaryFilterProperties FilterPropertyProvider { get; }

		#endregion
	}
}
