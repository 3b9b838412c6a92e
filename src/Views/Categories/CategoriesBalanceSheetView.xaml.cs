/*
 * Code-behind for a categories balance sheet report. Group-footer Calc handlers total a group's
 * rows and, for groups whose grouping key has AccountType.Balance, write a "Net Assets" label and
 * a value from the view model's GetNetAssets. SetBaseReportFields builds the date header from
 * AsOfDate and sets the period-13 note. Currency formatting follows the view model's
 * RoundToWholeDollar setting.
 */
using System;
using System.Linq;
using System.Windows.Media;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Views.Categories
{
  /// <summary>
  /// Interaction logic for CategoriesBalanceSheetView.xaml
  /// </summary>
  public partial class CategoriesBalanceSheetView : ReportView
  {
    /// <summary>
    /// Typed view of DataViewModel; it is null when the bound model is a different type, and the
    /// members that read through it assume this report's model.
    /// </summary>
    private CategoriesBalanceSheetDataViewModel CategoriesBalanceSheetDataViewModel
    {
      get { return DataViewModel as CategoriesBalanceSheetDataViewModel; }
    }

    private Boolean RoundToWholeDollar
    {
      get { return CategoriesBalanceSheetDataViewModel.DataViewProperties.RoundToWholeDollar; }
    }

    public CategoriesBalanceSheetView()
    {
      InitializeComponent();

      TotalSelectedPeriod.Calc += TotalSelectedPeriod_Calc;
      NetTotal.Calc += NetTotal_Calc;
      NetTotalValue.Calc += NetTotalValue_Calc;
    }

    private void NetTotalValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      // The group's Name holds the grouping key object and is cast to the account-grouping model,
      // so any other key type throws here. Groups of other account types leave the footer text
      // unchanged.
      var data = (RFBalanceSheetAccountGroupingDataModel)e.Group.Name;

      if( data.AccountType == AccountType.Balance )
      {
        // The filter's consolidation flag is passed to GetNetAssets along with the category id.
        var isConsolidated = this.CategoriesBalanceSheetDataViewModel.FilterPropertyProvider.IsConsolidated;
        e.CalculationOutput = this.CategoriesBalanceSheetDataViewModel.GetNetAssets(data.CategoryId, isConsolidated)
                                                                      .FormatCurrency(this.CategoriesBalanceSheetDataViewModel.DataViewProperties.RoundToWholeDollar);
      }
    }

    private void NetTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      var data = (RFBalanceSheetAccountGroupingDataModel)e.Group.Name;

      if( data.AccountType == AccountType.Balance )
      {
        e.CalculationOutput = "Net Assets";
      }
    }

    /// <summary>
    /// Climbs from the given element to the root with VisualTreeHelper.GetParent. It adds a black
    /// border to every ancestor grid named PART_footerGrid: a top line, plus a bottom line when
    /// isNetTotal is true.
    /// </summary>
    private void DrawBorder(DependencyObject footerObject, Boolean isNetTotal)
    {
      while( footerObject != null && footerObject != null )
      {
        if( footerObject is Grid && (footerObject as Grid).Name == "PART_footerGrid" )
        {
          var partGrid = footerObject as Grid;
          var border = new Border();
          border.Background = System.Windows.Media.Brushes.Transparent;
          border.BorderBrush = System.Windows.Media.Brushes.Black;
          border.BorderThickness = new Thickness(0, 1, 0, isNetTotal ? 1 : 0);
          partGrid.Children.Add(border);
        }

        footerObject = VisualTreeHelper.GetParent(footerObject);
      }
    }

    protected override void SetBaseReportFields()
    {
      if( DataViewModel != null && DataViewModel is CategoriesBalanceSheetDataViewModel )
      {
        // A month-end date is shown as month and year only; any other date goes through
        // SetReportDateField.
        if( CategoriesBalanceSheetDataViewModel.AsOfDate.IsLastDayInMonth() )
        {
          ReportDateRangeField.Text = string.Format("As of {0:MMMM yyyy}", CategoriesBalanceSheetDataViewModel.AsOfDate);
          ReportDateRangeField.Visibility = Visibility.Visible;
        }
        else
        {
          SetReportDateField(CategoriesBalanceSheetDataViewModel.AsOfDate);
        }

        SetPeriod13Note(CategoriesBalanceSheetDataViewModel.Has13PeriodTransaction);
      }
    }

    private void TotalSelectedPeriod_Calc(object sender, GroupFooterTextCalcEventArgs e)
    {
      decimal totalAmt = 0;
      // Sums SelectedPeriod over the group's direct items. The Cast requires every item to be a
      // balance sheet row, so a nested subgroup would throw. Example: rows of 100.50 and -20 total
      // 80.50 before formatting.
      e.Group.Items.Cast<RFCategoriesBalanceSheetDataModel>()
                   .ForEach(accts => totalAmt += accts.SelectedPeriod);
      e.CalculationOutput = totalAmt.FormatCurrency(RoundToWholeDollar);
    }
  }
}
