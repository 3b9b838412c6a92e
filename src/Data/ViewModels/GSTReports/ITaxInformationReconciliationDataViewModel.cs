/*
 * Tax information reconciliation data view exposing its filter properties, which add zero-balance
 * and account filters.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public interface ITaxInformationReconciliationDataViewModel : IReportDataViewModel
    {
        #region Properties

        ITaxInformationReconciliationReportFilterProperties FilterPropertyProvider { get; }

        #endregion
    }
}
