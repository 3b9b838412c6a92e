using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    /// <summary>
    /// Profit and Loss data view properties
    /// </summary>
    public interface IProfitAndLossDataViewProperties : IReportDataViewProperties
    {
        #region Properties

        /// <summary>
        /// When true, amounts are shown rounded to whole dollars. This changes only how they are
        /// displayed, not the stored values.
        /// </summary>
        bool RoundToWholeDollar { get; set; }

        /// <summary>
        /// True when this object carries any view settings. Callers can check it to skip applying
        /// defaults.
        /// </summary>
        bool HasProperties { get; }

        #endregion
    }
}
