using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// The i payables reconciliation base filter properties.
    /// </summary>
    public interface IPayablesReconciliationBaseFilterProperties : IReportFilterProperties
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
        /// Gets or sets a value indicating whether use bill terms.
        /// </summary>
        /// <value>
        /// The use bill terms.
        /// </value>
        bool UseBillTerms { get; set; }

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
        /// The group of card filter controls. It is read-only and owned by the implementation.
        /// </summary>
        CardSummaryCardFilterGroup CardFilterGroup { get;  }
        /// <summary>
        /// When true, amounts are shown in their originating currency.
        /// </summary>
        bool ShowOriginatingCurrency { get; set; }
        /// <summary>
        /// Gets or sets the currency filters.
        /// </summary>
        /// <value>
        /// The currency filters.
        /// </value>
        IEnumerable<int> CurrencyFilters { get; set; }
        #endregion
    }
}
