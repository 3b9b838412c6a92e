/*
 * Ribbon control that exposes a get-only sale status; its change event is a plain EventHandler
 * that carries no status, so handlers read SelectedStatus from the view.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
    using Microsoft.Windows.Controls.Ribbon;
    using System;

    public interface ISalePrimaryFiltersRibbonView : IRibbonControl
    {
        SaleReportStatus SelectedStatus { get; }
        event EventHandler SaleStatusChanged;
    }
}
