/*
 * Shows a tax amount variance report and handles its drilldowns. Clicking a data cell opens the
 * row's business event view once the cell passes IsCellDrilldownEnable. Clicking a group header
 * opens the row's tax code read-only in a lookup list. The footer's date range and period 13 note
 * come from the view model.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
   using VALNEVIK.Huxley.API.Entities;
   using VALNEVIK.Huxley.API.Enums;
   using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
   using VALNEVIK.Huxley.RF.Reports.App;
   using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
   using VALNEVIK.Huxley.RF.Reports.Views.Base;
   using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
   using VALNEVIK.Huxley.UI.API.Base;

   /// <summary>
   /// Interaction logic for TaxAmountVarianceView.xaml
   /// </summary>
   public partial class TaxAmountVarianceView : ReportView
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="TaxAmountVarianceView"/> class.
      /// </summary>
      public TaxAmountVarianceView()
      {
         this.InitializeComponent();
      }

      /// <summary>
      /// Gets TaxDataViewModel
      /// </summary>
      private TaxAmountVarianceDataViewModel TaxDataViewModel
      {
         get
         {
            // Null when the view model is not a TaxAmountVarianceDataViewModel, which
            // SetBaseReportFields checks for.
            return this.DataViewModel as TaxAmountVarianceDataViewModel;
         }
      }

      /// <summary>
      /// A drilldown occurred in the report view.
      /// </summary>
      /// <param name="drillDownArgs">The arguments for the OnReportDrilldown</param>
      internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
      {
         // The args type is checked as well as the drilldown type, and any other combination does
         // nothing.
         if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
            && drillDownArgs is ReportDataRecordDrilldownEventArgs)
         {
            RFTaxAmountVarianceDataModel dataForClickedCell = null;
            var columnName = string.Empty;
            // Returns when the clicked cell or its row cannot be resolved.
            if (!this.GetDrilldownCellDetails(drillDownArgs, out columnName, out dataForClickedCell))
            {
               return;
            }

            if (!this.IsCellDrilldownEnable(columnName, dataForClickedCell))
            {
               return;
            }

            // Opens the business event identified by the clicked row's Id.
            RFDataViewModelFactory.ShowBusinessEventUIView(dataForClickedCell.Id);
         }
         else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
         {
            RFTaxAmountVarianceDataModel dataForClickedCell = null;
            if (!this.GetDrilldownGroupHeader(drillDownArgs, out dataForClickedCell))
            {
               return;
            }

            // Opens the clicked group's tax code read-only in a lookup list view.
            VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.LookupListView, typeof(ITaxCode), dataForClickedCell.TaxCodeId, EditMode.ReadOnly);
         }
      }

      protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
      {
         var drilldownForClickedData = dataModel as RFTaxAmountVarianceDataModel;

         if (drilldownForClickedData == null)
         {
            // A row that is not RFTaxAmountVarianceDataModel is never drillable.
            return false;
         }

         switch (columnName)
         {
            /* Not a good idea to drilldown since user couldn’t see much information */
            case "ViewCalculatedTax":
            case "ViewVariance":
               return false;
            // Account columns are only drillable when the row has a non-empty value for that
            // column.
            case "FormattedAccountNumber":
               return !string.IsNullOrEmpty(drilldownForClickedData.FormattedAccountNumber);
            case "AccountName":
               return !string.IsNullOrEmpty(drilldownForClickedData.AccountName);
            // Any other column, including unrecognised names, allows drilldown.
            default:
               return true;
         }
      }

      /// <summary>
      /// Sets report level fields on the footer.
      /// </summary>
      protected override void SetBaseReportFields()
      {
         // Without a matching view model the footer fields are left unset.
         if (this.TaxDataViewModel != null)
         {
            this.SetReportDateRangeField(this.TaxDataViewModel.StartDate, this.TaxDataViewModel.EndDate);
            this.SetPeriod13Note(this.TaxDataViewModel.SelectedPeriod13Option != Period13Options.All);
         }
      }
   }
}
