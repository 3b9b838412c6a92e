/*
 * Multi-period item purchase analysis data view: a read-only filter provider plus start and end
 * period numbers.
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
	public interface IItemAnalysePurchasesMultiPeriodDataViewModel : IReportDataViewModel
    {
        #region Properties

        IItemAnalysePurchasesMultiPeriodFilterProperties FilterPropertyProvider { get; }

        /// <summary>
        /// This contract imposes no range or ordering on StartPeriod and EndPeriod.
        /// </summary>
        int StartPeriod { get; }

        int EndPeriod { get; }

		#endregion
	}
}
