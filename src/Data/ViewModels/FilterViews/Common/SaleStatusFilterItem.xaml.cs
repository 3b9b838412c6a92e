/*
 * Pairs a combined sale/purchase status with its display text; ToString returns that text for the
 * combo box.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  public class SaleStatusFilterItem
  {
    public SaleStatusFilterItem()
    {

    }

    public SalePurchaseReportStatus Status;
    public string Description;

    public override string ToString()
    {
      return Description;
    }

  }
}
