using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    /// <summary>
    /// The i card history filter properties.
    /// </summary>
    public interface ICardHistoryFilterProperties : IReportFilterProperties
    {
        #region Properties

        /// <summary>
        /// Gets or sets the card filters.
        /// </summary>
        /// <value>
        /// The card filters.
        /// </value>
        IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// The group of controls bound to CardFilters. It is read-only and owned by the
        /// implementation.
        /// </summary>
        CardSummaryCardFilterGroup CardFilterGroup { get; }

        #endregion
    }
}
