/*
 * Ribbon control exposing a get-only selected activity type; unlike the sale status ribbon view,
 * it declares no change event.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
    using Microsoft.Windows.Controls.Ribbon;

    public interface ITimeBillingPrimaryFiltersRibbonView : IRibbonControl
    {
        ActivityType SelectedType { get; }
    }
}
