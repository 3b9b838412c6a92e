using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Analyse Purchases Base Filter Properties
    /// </summary>
    public interface IAnalysePurchasesBaseFilterProperties : IReportFilterProperties
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        string Identifier { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether include zero balance.
        /// </summary>
        /// <value>
        /// The include zero balance.
        /// </value>
        bool IncludeZeroBalance { get; set; }

        /// <summary>
        /// Gets or sets the card filters.
        /// </summary>
        /// <value>
        /// The card filters.
        /// </value>
        IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// The group of card filter controls bound to CardFilters.
        /// </summary>
        CardSummaryCardFilterGroup CardFilterGroup { get; }

        /// <summary>
        /// The group of purchase filter controls. It is read-only and owned by the implementation.
        /// </summary>
        AnalysePurchasesBaseFilterGroup PurchaseFilterGroup { get; }
        #endregion
    }
}
