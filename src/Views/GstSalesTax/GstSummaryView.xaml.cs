/*
 * Shows a GST summary report in which detail rows are hidden on screen and group headers are
 * hidden in print and export, so the grouped footer totals carry the report. Footer Calc handlers
 * total sale, purchase and tax amounts for each group, either by a recursive rounded walk over
 * nested groups or through Helper.CalcSum. The footer and group totals also write those sums back
 * onto an IRptTaxInfo group key. The shared view model drives several choices: whether sale and
 * purchase totals include tax, the localised column headers, and TaxInclusionChanged events that
 * rebind the value columns.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
   using System.Collections.Generic;
   using System.Linq;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Data;
   using VALNEVIK.Huxley.API.Enums;
   using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
   using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.GstSalesTax;
   using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
   using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
   using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
   using VALNEVIK.Huxley.RF.Reports.Views.Base;
   using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
   using VALNEVIK.Huxley.Utilities.Reflection;
   using System;
   using VALNEVIK.Huxley.RF.API.Core.ViewModels;
   using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

   /// <summary>
   /// Interaction logic for GstSummaryView.xaml
   /// </summary>
   public partial class GstSummaryView : ReportView
   {
      /// <summary>
      /// Property names are resolved once from expression lambdas, so they follow the data model's
      /// property names; they are compared against a footer item's DataProperty and used as column
      /// binding paths.
      /// </summary>
      private static readonly string FieldName_SaleValue = ObjectDescriber.GetName<RFGstSummaryDataModel, decimal?>(dm => dm.SaleValue);
      private static readonly string FieldName_SaleValueString = ObjectDescriber.GetName<RFGstSummaryDataModel, string>(dm => dm.SaleValueString);
      private static readonly string FieldName_SaleValueExcludeTax = ObjectDescriber.GetName<RFGstSummaryDataModel, decimal?>(dm => dm.SaleValueExcludeTax);
      private static readonly string FieldName_SaleValueExcludeTaxString = ObjectDescriber.GetName<RFGstSummaryDataModel, string>(dm => dm.SaleValueExcludeTaxString);
      private static readonly string FieldName_PurchaseValue = ObjectDescriber.GetName<RFGstSummaryDataModel, decimal?>(dm => dm.PurchaseValue);
      private static readonly string FieldName_PurchaseValueString = ObjectDescriber.GetName<RFGstSummaryDataModel, string>(dm => dm.PurchaseValueString);
      private static readonly string FieldName_PurchaseValueExcludeTax = ObjectDescriber.GetName<RFGstSummaryDataModel, decimal?>(dm => dm.PurchaseValueExcludeTax);
      private static readonly string FieldName_PurchaseValueExcludeTaxString = ObjectDescriber.GetName<RFGstSummaryDataModel, string>(dm => dm.PurchaseValueExcludeTaxString);
      private static readonly string FieldName_TaxCollected = ObjectDescriber.GetName<RFGstSummaryDataModel, decimal?>(dm => dm.TaxCollected);
      private static readonly string FieldName_TaxPaid = ObjectDescriber.GetName<RFGstSummaryDataModel, decimal?>(dm => dm.TaxPaid);

      /// <summary>
      /// Initializes a new instance of the <see cref="GstSummaryView"/> class.
      /// </summary>
      public GstSummaryView()
      {
         InitializeComponent();

         // Each footer and group Calc event gets its own handler here, so a footer declared in
         // XAML shows nothing computed unless it is wired in this constructor.
         this.ReportDataListView.LoadingRow += this.ReportDataListView_LoadingRow;
         this.ftrSaleValue.Calc += this.ftrSaleValue_Calc;               
         this.ftrPurchaseValue.Calc += this.ftrPurchaseValue_Calc;
         this.ftrTaxCollected.Calc += this.ftrTaxCollected_Calc;      
         this.ftrTaxPaid.Calc += this.ftrTaxPaid_Calc;

         // Both group footers share one handler, which decides what to update from the sender's
         // DataProperty.
         this.grpTaxCollected.Calc += this.Grp_Sum_Calc;
         this.grpTaxPaid.Calc += this.Grp_Sum_Calc;
      }

      /// <summary>
      /// Gets GSTDataViewModel
      /// </summary>
      private GstSummaryBaseDataViewModel GSTDataViewModel
      {
         get
         {
            // Null when the view model is not a GstSummaryBaseDataViewModel, and most members
            // below dereference it without a check.
            return this.DataViewModel as GstSummaryBaseDataViewModel;
         }
      }

      /// <summary>
      /// Sets the same width for all the currency columns.
      /// </summary>
      protected override void OnReportDataLoadCompleted()
      {
         // Zero is the fallback sizing value when there are no rows or a row has no values at
         // all.
         decimal maxCurrencyLength = 0.0m;

         // Every data model is cast to RFGstSummaryDataModel, so any other type in DataModels
         // throws InvalidCastException.
         if (GSTDataViewModel.DataModels.Any())
         {
            // Takes the largest non-null value of the four currency fields across all rows, for
            // example a row with 120.50, null, 15.25 and -300 yields 120.50, and a row with all
            // four null yields 0.
            maxCurrencyLength = GSTDataViewModel.DataModels.Max(model =>
            {
               List<decimal?> valueList = new List<decimal?>()
                                             {
                                                ((RFGstSummaryDataModel)model).SaleValue,
                                                ((RFGstSummaryDataModel)model).PurchaseValue,
                                                ((RFGstSummaryDataModel)model).TaxCollected,
                                                ((RFGstSummaryDataModel)model).TaxPaid
                                             };
               valueList = valueList.Where(v => v.HasValue).ToList();

               if (valueList.Count > 0)
               {
                  return valueList.Max(v => v.Value);
               }

               return 0.0m;
            });
         }

         // All four currency columns are sized from the same value so they share one width.
         var currencyColumns = new List<ReportColumn>
                              {
                                 clmSaleValue,
                                 clmPurchaseValue,
                                 clmTaxCollected,
                                 clmTaxPaid
                              };

         SizeColumnsToDataSize(maxCurrencyLength, currencyColumns, false);
      }

      #region IReportView Event Handlers
      /// <summary>
      /// Detail data rows are collapsed as they load, so on screen only group headers and footers
      /// appear.
      /// </summary>
      private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
      {
         // Collapse the detail rows.
         if (e.Row.Item is RFGstSummaryDataModel)
         {
            e.Row.Visibility = Visibility.Collapsed;
         }
      }

      /// <summary>
      /// Is called by Print and Export mechanisms to allow Views to manipulate underlying data items
      /// before printing or exporting
      /// Collapses the group headers.
      /// </summary>
      /// <param Name="pe">Container holding PrintingReportItemEventArgs</param>
      public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
      {
         // When printing or exporting, the group headers are collapsed instead, leaving the group
         // footers as the visible totals.
         if (pe.ReportDataItemType == ReportDataItemType.ReportGroupHeader)
         {
            pe.Container.Visibility = Visibility.Collapsed;
         }
      }
      #endregion

      private void ftrSaleValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         // For a null or empty group the handler returns without setting CalculationOutput.
         if (e.Group == null || e.Group.Items.Count == 0)
         {
            return;
         }

         decimal saleValue = this.Sum(e.Group, "SaleValue");
         // A zero total is shown as blank rather than as a zero currency amount, and other totals
         // use the current culture's currency format.
         e.CalculationOutput = saleValue == 0 ? null : saleValue.ToString("c");
      }

      // a footer for purchase value
      private void ftrPurchaseValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if (e.Group == null || e.Group.Items.Count == 0)
         {
            return;
         }

         decimal purchaseValue = this.Sum(e.Group, "PurchaseValue");
         e.CalculationOutput = purchaseValue == 0 ? null : purchaseValue.ToString("c");
      }

      private void ftrTaxCollected_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if (e.Group == null || e.Group.Items.Count == 0)
         {
            return;
         }

         decimal taxCollected = this.Sum(e.Group, "TaxCollected");
         e.CalculationOutput = taxCollected == 0 ? null : taxCollected.ToString("c");
      }

      private void ftrTaxPaid_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         if (e.Group == null || e.Group.Items.Count == 0)
         {
            return;
         }

         decimal taxPaid = this.Sum(e.Group, "TaxPaid");
         e.CalculationOutput = taxPaid == 0 ? null : taxPaid.ToString("c");
      }

      /// <summary>
      /// Totals the footer's DataProperty with Helper.CalcSum, then uses the first item of the
      /// group to choose the display currency.
      /// </summary>
      private void Sum_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         FooterItem footerItem = sender as FooterItem;

         double sum = Helper.CalcSum(e.Group, footerItem.DataProperty);
         IRptCurrency reportCurrency = null;

         // When the group key is an IRptTaxInfo, the matching total is copied onto it, and both
         // the tax-inclusive and tax-exclusive field names update the same sale or purchase
         // property.
         if (e.Group.Name is IRptTaxInfo)
         {
            var reportTaxInfo = e.Group.Name as IRptTaxInfo;
            if (e.Group.Items.Count > 0)
            {
               var reportModel = e.Group.Items[0] as RFGstSummaryDataModel;
               if (reportModel != null)
               {
                  reportCurrency = reportModel.Currency;
               }
            }

            if (footerItem.DataProperty == FieldName_SaleValue || footerItem.DataProperty == FieldName_SaleValueExcludeTax)
            {
               reportTaxInfo.SaleValue = (decimal)sum;
            }
            else if (footerItem.DataProperty == FieldName_PurchaseValue || footerItem.DataProperty == FieldName_PurchaseValueExcludeTax)
            {
               reportTaxInfo.PurchaseValue = (decimal)sum;
            }
            else if (footerItem.DataProperty == FieldName_TaxCollected)
            {
               reportTaxInfo.TaxCollected = (decimal)sum;
            }
            else if (footerItem.DataProperty == FieldName_TaxPaid)
            {
               reportTaxInfo.TaxPaid = (decimal)sum;
            }
         }

         // A zero sum leaves the footer text null, and any other sum is formatted in the first
         // row's currency, or with a null currency if none was found.
         footerItem.Text = sum == 0 ? null : this.GetCurrencyDisplay(reportCurrency, (decimal)sum);
      }

      /// <summary>
      /// Recursively adds one field over a group and all of its nested groups, and a null or empty
      /// group contributes 0.
      /// </summary>
      private decimal Sum(CollectionViewGroup group, string fieldName)
      {
         if (group == null || group.Items.Count == 0)
         {
            return 0;
         }

         decimal re = new decimal(0);

         foreach (object item in group.Items)
         {
            if (item is CollectionViewGroup)
            {
               re = re + this.Sum(item as CollectionViewGroup, fieldName);
            }
            else if (item is RFGstSummaryDataModel)
            {
               var model = item as RFGstSummaryDataModel;
               decimal value = new decimal(0);

               // The field name is matched against literal strings, so any other name adds 0 for
               // each row.
               if (fieldName == "SaleValue")
               {
                  // Whether the tax-inclusive or tax-exclusive amount is summed comes from the
                  // filter properties, not from the footer's current DataProperty.
                  value = (GSTDataViewModel.FilterProperties.SaleValuesIncludeTax) ? model.SaleValue.GetValueOrDefault(0m) : model.SaleValueExcludeTax.GetValueOrDefault(0m);
               }
               else if (fieldName == "PurchaseValue")
               {
                  value = (GSTDataViewModel.FilterProperties.PurchaseValuesIncludeTax) ? model.PurchaseValue.GetValueOrDefault(0m) : model.PurchaseValueExcludeTax.GetValueOrDefault(0m);
               }
               else if (fieldName == "TaxCollected")
               {
                  value = model.TaxCollected.GetValueOrDefault(0m);
               }
               else if (fieldName == "TaxPaid")
               {
                  value = model.TaxPaid.GetValueOrDefault(0m);
               }

               // Each row is rounded to 2 places (midpoint away from zero) before it is added, so
               // 1.005 and 2.004 total 3.01 rather than the rounded sum of 3.009.
               re += Math.Round(value, 2, MidpointRounding.AwayFromZero);
            }
         }

         return re;
      }

      /// <summary>
      /// Calculate sum of Subinvoices ONLY
      /// </summary>
      public void Grp_Sum_Calc(object sender, GroupFooterTextCalcEventArgs e)
      {
         FooterItem footerItem = sender as FooterItem;
         // For a missing sender or group the handler returns, leaving the footer text unchanged.
         if (footerItem == null || e.Group == null)
         {
            return;
         }

         double sum = Helper.CalcSum(e.Group, footerItem.DataProperty);

         IRptCurrency reportCurrency = null;
         // The tax info and currency are taken from the first child group only, and when the first
         // item is not a group the sum is still displayed but is not written back.
         var item = e.Group.Items.FirstOrDefault() as CollectionViewGroup;
         if (item != null && item.Name is IRptTaxInfo)
         {
            var reportTaxInfo = (IRptTaxInfo)item.Name;
            if (item.Items.Count > 0 && item.Items[0] is RFGstSummaryDataModel)
            {
               reportCurrency = ((RFGstSummaryDataModel)item.Items[0]).Currency;
            }

            if (footerItem.DataProperty == FieldName_TaxCollected)
            {
               reportTaxInfo.TaxCollected = (decimal)sum;
            }
            else if (footerItem.DataProperty == FieldName_TaxPaid)
            {
               reportTaxInfo.TaxPaid = (decimal)sum;
            }
         }

         // Unlike the other footers, a zero total is still displayed as a formatted amount.
         footerItem.Text = this.GetCurrencyDisplay(reportCurrency, (decimal)sum);
      }
      
      /// <summary>
      /// Called after the main layout has load and DataSource has been populated.
      /// </summary>
      /// <param Name="e">Event Args</param>
      protected override void OnLoaded(RoutedEventArgs e)
      {
         // Headers come from the view model's localisation before the base load runs.
         this.clmSaleValue.Header = this.GSTDataViewModel.Localisation.SaleValues;
         this.clmPurchaseValue.Header = this.GSTDataViewModel.Localisation.PurchaseValues;
         this.clmTaxCollected.Header = this.GSTDataViewModel.Localisation.TaxCollected;
         this.clmTaxPaid.Header = this.GSTDataViewModel.Localisation.TaxPaid;
         // Column rebinding only happens after this subscription, so tax-inclusion changes raised
         // before the view loads are not applied.
         this.GSTDataViewModel.TaxInclusionChanged += this.OnTaxInclusionChanged;

         base.OnLoaded(e);
      }

      /// <summary>
      /// Sets the visibility of the group columns when our ReportColumnCollectionChanged fires
      /// </summary>
      public override void OnColumnAdded()
      {
         // The grouping level is shown while either tax column is Visible.
         bool isGroupVisible = this.clmTaxCollected.Visibility == Visibility.Visible || this.clmTaxPaid.Visibility == Visibility.Visible;
         this.SetGroupVisibility(isGroupVisible, "GroupingLevel");
      }

      /// <summary>
      /// Removing report header if no columns to add.
      /// </summary>
      public override void OnColumnRemoved()
      {
         // Here the grouping level stays shown unless both tax columns are Collapsed, so a Hidden
         // column counts as showing it.
         bool isGroupHeaderCollapsed = this.clmTaxCollected.Visibility == Visibility.Collapsed && this.clmTaxPaid.Visibility == Visibility.Collapsed;
         this.SetGroupVisibility(!isGroupHeaderCollapsed, "GroupingLevel");
      }

      /// <summary>
      /// Sets report level fields on the footer.
      /// </summary>
      protected override void SetBaseReportFields()
      {
         if (this.DataViewModel == null)
         {
            return;
         }

         this.SetReportDateRangeField(this.GSTDataViewModel.FilterProperties.DatedFrom, this.GSTDataViewModel.FilterProperties.DatedTo);
         // The period 13 note appears for any P13 option other than All.
         this.SetPeriod13Note(this.GSTDataViewModel.FilterProperties.P13 != Period13Options.All);
      }

      /// <summary>
      /// Handler for tax inclusion changing - will update the columns
      /// </summary>
      private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
      {
         if (e.TaxInclusionType == TaxInclusionTypes.Unknown)
         {
            return;
         }

         string dataProperty = string.Empty;

         // Only sale and purchase values are rebound, and any other inclusion type falls through
         // the switch with no change.
         switch (e.TaxInclusionType)
         {
            case TaxInclusionTypes.SaleValue:
               {
                  // Both the column and its footer switch to the preformatted string property, for
                  // example FieldName_SaleValueExcludeTaxString when tax is excluded.
                  dataProperty = e.IncludeTax ? FieldName_SaleValueString : FieldName_SaleValueExcludeTaxString;
                  this.clmSaleValue.BindingPathName = dataProperty;
                  this.ftrSaleValue.DataProperty = dataProperty;
                  break;
               }

            case TaxInclusionTypes.PurchaseValue:
               {
                  dataProperty = e.IncludeTax ? FieldName_PurchaseValueString : FieldName_PurchaseValueExcludeTaxString;
                  this.clmPurchaseValue.BindingPathName = dataProperty;
                  this.ftrPurchaseValue.DataProperty = dataProperty;
                  break;
               }
         }
      }

      private string GetCurrencyDisplay(IRptCurrency currency, decimal? amount)
      {
         // A null amount yields an empty string rather than a formatted zero.
         if (!amount.HasValue)
         {
            return string.Empty;
         }

         return RFDataViewModelFactory.GetForeignCurrencyAmount(currency, amount.GetValueOrDefault());
      }
   }
}
