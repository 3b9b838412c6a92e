/*
 * Declares the view model contract for the categories history report, adding a typed filter
 * property provider to the common report data view model.
 */
using VALNEVIK.Huxley.RF.API.Core.Dispose;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Categories
{
    #region INTERFACE DEFINITIONS

    public interface ICategoriesHistoryDataViewModel : IReportDataViewModel
    {
        //Properties and Methods For Filter
        CategoriesHistoryFilterProperties FilterPropertyProvider { get; }
    }
    #endregion
}
