using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.ContractorPayments
{
    /// <summary>
    /// The ribbon view that holds the supplier selection of the reportable payments report.
    /// </summary>
    public interface IReportablePaymentsFilterRibbonView : IRibbonControl
    {
    }
}
