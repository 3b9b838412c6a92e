using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.API.Enums;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    /// <summary>
    /// The IGstBaseFilterProperties interface.
    /// </summary>
    public interface IGstBaseFilterProperties
    {
        #region Properties

        /// <summary>
        /// Gets or sets the dated from.
        /// </summary>
        /// <value>
        ///     The dated from.
        /// </value>
        DateTime DatedFrom { get; set; }

        /// <summary>
        /// Gets or sets the dated to.
        /// </summary>
        /// <value>
        ///     The dated to.
        /// </value>
        DateTime DatedTo { get; set; }

        /// <summary>
        /// Gets or sets the p13.
        /// </summary>
        /// <value>
        ///     The p13.
        /// </value>
        Period13Options P13 { get; set; }

        /// <summary>
        /// Gets or sets the tax code filters.
        /// </summary>
        /// <value>
        ///     The tax code filters.
        /// </value>
        IEnumerable<int> TaxCodeFilters { get; set; }

        /// <summary>
        /// Gets or sets the type of the selected card.
        /// </summary>
        /// <value>
        ///     The type of the selected card.
        /// </value>
        CardType? SelectedCardType { get; set; }

        /// <summary>
        /// Gets or sets the identifiers.
        /// </summary>
        /// <value>
        ///     The identifiers.
        /// </value>
        string Identifiers { get; set; }

        /// <summary>
        /// Gets or sets the postcode from.
        /// </summary>
        /// <value>
        ///     The postcode from.
        /// </value>
        string PostcodeFrom { get; set; }

        /// <summary>
        /// Gets or sets the postcode to.
        /// </summary>
        /// <value>
        ///     The postcode to.
        /// </value>
        string PostcodeTo { get; set; }

        /// <summary>
        /// Gets or sets the last contact before.
        /// </summary>
        /// <value>
        ///     The last contact before.
        /// </value>
        DateTime? LastContactBefore { get; set; }

        /// <summary>
        /// Gets or sets the recontact by.
        /// </summary>
        /// <value>
        ///     The recontact by.
        /// </value>
        DateTime? RecontactBy { get; set; }

        /// <summary>
        /// Gets or sets the card filters.
        /// </summary>
        /// <value>
        ///     The card filters.
        /// </value>
        IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// Gets or sets the states of the collected paid.
        /// </summary>
        /// <value>
        ///     The states of the collected paid.
        /// </value>
        GstCollectedPaidTypes CollectedPaid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [include zero balances].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [include zero balances]; otherwise, <c>false</c>.
        /// </value>
        bool IncludeZeroBalances { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [sale values include tax].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [sale values include tax]; otherwise, <c>false</c>.
        /// </value>
        bool SaleValuesIncludeTax { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [purchase values include tax].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [purchase values include tax]; otherwise, <c>false</c>.
        /// </value>
        bool PurchaseValuesIncludeTax { get; set; }

        /// <summary>
        /// Gets the gst filter.
        /// </summary>
        /// <value>
        /// The gst filter.
        /// </value>
        GstFilter GstFilter { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Requeries the card filters.
        /// </summary>
        void RequeryCardFilters(bool isTriggeredByCardType);

        /// <summary>
        /// Requeries the card filters.
        /// </summary>
        void RequeryCardFilters();

        /// <summary>
        /// Determines whether the instance has second level card-related filters.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the instance has second level card-related filters; otherwise, <c>false</c>.
        /// </returns>
        bool HasCardFilters2ndLevel { get; }

        /// <summary>
        /// Determines whether this instance has card related filters.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has card related filters; otherwise, <c>false</c>.
        /// </returns>
        bool HasCardFilters { get; }

        /// <summary>
        /// Gets or sets the currency filter.
        /// </summary>
        /// <value>
        ///     The currency filter.
        /// </value>
        IEnumerable<int> CurrencyFilter { get; set; }

        #endregion
    }
}
