using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	/// <summary>
	///     The RF purchase primary filters ribbon view provider.
	/// </summary>
	public interface IPurchasePrimaryFiltersRibbonView : IRibbonControl
    {
        /// <summary>
        /// Raised when the purchase status chosen on the ribbon changes. Handlers should read
        /// SelectedStatus again and refresh.
        /// </summary>
        event EventHandler PurchaseStatusChanged;

        /// <summary>
        /// The status currently chosen on the ribbon.
        /// </summary>
        PurchaseReportStatus SelectedStatus { get; }
    }
}
