/*
 * Fills a ribbon combo box with print and payment status choices and exposes the chosen one as a
 * SalePurchaseReportStatus. On initialization it lists the combined statuses with All selected.
 * SetToSalesOnly and SetToPurchasesOnly rebuild the items from the sale or purchase enum list,
 * casting each value to the combined type and keeping the previous choice when a status with the
 * same integer exists. SetToSalesAndPurchases rebuilds the combined list and goes back to All.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Purchases;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  public class SalePurchaseStatusComboBox : VALNEVIK.Huxley.RF.Core.Presentation.Controls.RFRibbonComboBox
  {
    public int Type;
    public VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus SelectedValue
    {
      get
      {
        // When no item comes back, the getter reports All, so callers never get an empty status.
        var selectedItem = GetSelectedItem<SaleStatusFilterItem>();

        if (selectedItem != null)
        {
          return selectedItem.Status;
        }

        return VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.All;
      }
      set
      {
        // Picks the first item with an equal status; if the current list has no such item,
        // FirstOrDefault yields null and SelectedItem is set to null.
        SelectedItem = GetItems<SaleStatusFilterItem>().FirstOrDefault(item => item.Status == value);
      }
    }




    /// <summary>
    /// List in order to be used to fill the combo box.
    /// </summary>
    private readonly IList<SalePurchaseReportStatus> _salePurchaseReportStatusList = new List<SalePurchaseReportStatus>
    {
      SalePurchaseReportStatus.Unprinted,
      SalePurchaseReportStatus.PreviouslyPrinted,
      SalePurchaseReportStatus.DoNotPrint,
      SalePurchaseReportStatus.All,
      SalePurchaseReportStatus.NotPaid,
      SalePurchaseReportStatus.PartPaid,
      SalePurchaseReportStatus.FullyPaid
    };

    /// <summary>
    /// IList of SaleReportStatus. Used instead of adding selections to the combo through code.
    /// </summary>
    private readonly IList<SaleReportStatus> _saleReportStatusList = new List<SaleReportStatus>
    {
      SaleReportStatus.Unprinted,
      SaleReportStatus.PreviouslyPrinted,
      SaleReportStatus.DoNotPrint,
      SaleReportStatus.All,
      SaleReportStatus.NotPaid,
      SaleReportStatus.PartPaid,
      SaleReportStatus.FullyPaid
    };

    /// <summary>
    /// IList of PurchaseReportStatus. Used instead of adding the selections through code.
    /// </summary>
    private readonly IList<PurchaseReportStatus> _purchaseReportStatusList = new List<PurchaseReportStatus>
    {
      PurchaseReportStatus.Unprinted,
      PurchaseReportStatus.PreviouslyPrinted,
      PurchaseReportStatus.DoNotPrint,
      PurchaseReportStatus.All,
      PurchaseReportStatus.NotPaid,
      PurchaseReportStatus.PartPaid,
      PurchaseReportStatus.FullyPaid
    };

    /// <summary>
    /// Sets the combo box item count to sales only.
    /// </summary>
    public void SetToSalesOnly()
    {
      // The previous choice is read before Items.Clear, because clearing removes the selected
      // item.
      var oldValue = GetSelectedItem<SaleStatusFilterItem>();
      SaleStatusFilterItem selectedStatusFilter = null;

      Items.Clear();

      foreach (var status in _saleReportStatusList)
      {
        // Under the OneWorld product profile, DoNotPrint is left out of the sales list.
        if (RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.OneWorld &&
          status == SaleReportStatus.DoNotPrint)
        {
          continue;
        }

        // The old selection is matched by integer value, so both enums must use the same number
        // for each status. For example, PartPaid survives the switch only if
        // SaleReportStatus.PartPaid and SalePurchaseReportStatus.PartPaid share an integer.
        var item = new SaleStatusFilterItem { Status = (SalePurchaseReportStatus)status, Description = RFLocalisationUtil.GetRFLocalisedText(status) };
        Items.Add(item);
        if (oldValue != null && (int)status == (int)oldValue.Status)
        {
          selectedStatusFilter = item;
        }
        SelectedItem = selectedStatusFilter;
      }
    }

    /// <summary>
    /// Sets the combo box item count to purchases only.
    /// </summary>
    public void SetToPurchasesOnly()
    {
      var oldValue = GetSelectedItem<SaleStatusFilterItem>();
      Items.Clear();
      SaleStatusFilterItem selectedStatusFilter = null;

      foreach (var status in _purchaseReportStatusList)
      {
        // Purchase statuses use the same cast and integer match, with no product-profile check.
        var item = new SaleStatusFilterItem { Status = (SalePurchaseReportStatus)status, Description = RFLocalisationUtil.GetRFLocalisedText(status) };
        Items.Add(item);
        if (oldValue != null && (int)status == (int)oldValue.Status)
        {
          selectedStatusFilter = item;
        }
      }
      // If nothing was selected before, or the old status has no match here, the selection ends up
      // null rather than All.
      SelectedItem = selectedStatusFilter;
    }

    /// <summary>
    /// Sets the combo box item count to sales and purchases.
    /// </summary>
    public void SetToSalesAndPurchases()
    {
      // Unlike the single-side methods, the previous choice is not kept; All is selected after the
      // rebuild.
      Items.Clear();
      SaleStatusFilterItem selectedStatusFilter = null;

      foreach (var status in _salePurchaseReportStatusList)
      {
        var item = new SaleStatusFilterItem { Status = status, Description = RFLocalisationUtil.GetRFLocalisedText(status) };
        Items.Add(item);
        if (status == SalePurchaseReportStatus.All)
        {
          selectedStatusFilter = item;
        }
      }

      SelectedItem = selectedStatusFilter;
    }

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
      SaleStatusFilterItem selectedStatusFilter = null;

      // This runs when the control is initialized, so the combined list with All selected shows
      // until one of the Set methods rebuilds it.
      foreach (var status in _salePurchaseReportStatusList)
      {
        var item = new SaleStatusFilterItem { Status = status, Description = RFLocalisationUtil.GetRFLocalisedText(status) };
        Items.Add(item);
        if (status == SalePurchaseReportStatus.All)
        {
          selectedStatusFilter = item;
        }
      }

      SelectedItem = selectedStatusFilter;
    }
  }
}
