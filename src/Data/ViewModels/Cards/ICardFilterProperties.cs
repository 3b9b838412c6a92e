using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    /// <summary>
    /// The i card filter properties.
    /// </summary>
    public interface ICardFilterProperties : IReportFilterProperties
    {
        #region Properties

        /// <summary>
        /// Gets or sets the selected card type.
        /// </summary>
        /// <value>
        /// The selected card type.
        /// </value>
        CardType SelectedCardType { get; set; }

        /// <summary>
        /// Gets or sets the card select filters.
        /// </summary>
        /// <value>
        /// The card select filters.
        /// </value>
        IEnumerable<int> CardSelectFilters { get; set; }

        /// <summary>
        /// Gets or sets the card filters.
        /// </summary>
        /// <value>
        /// The card filters.
        /// </value>
        IEnumerable<int> CardFilters { get; set; }

        /// <summary>
        /// Gets or sets the identifier filter.
        /// </summary>
        /// <value>
        /// The identifier filter.
        /// </value>
        string IdentifierFilter { get; set; }

        /// <summary>
        /// Gets or sets the post code from filter.
        /// </summary>
        /// <value>
        /// The post code from filter.
        /// </value>
        string PostCodeFromFilter { get; set; }

        /// <summary>
        /// Gets or sets the post code to filter.
        /// </summary>
        /// <value>
        /// The post code to filter.
        /// </value>
        string PostCodeToFilter { get; set; }

        /// <summary>
        /// Gets or sets the last contact before filter.
        /// </summary>
        /// <value>
        /// The last contact before filter.
        /// </value>
        DateTime? LastContactBeforeFilter { get; set; }

        /// <summary>
        /// Gets or sets the recontact by filter.
        /// </summary>
        /// <value>
        /// The recontact by filter.
        /// </value>
        DateTime? RecontactByFilter { get; set; }

        /// <summary>
        /// The group of card filter controls bound to these properties. It is read-only, so the
        /// owner creates it and keeps it for its whole lifetime.
        /// </summary>
        CardSummaryCardFilterGroup CardFilterGroup { get; }

        #endregion

		#region Event Handlers

		/// <summary>
		/// Occurs when [card type changed].
		/// </summary>
		event EventHandler<CardTypeChangedEventArgs> CardTypeChanged;

		#endregion
	}
}
