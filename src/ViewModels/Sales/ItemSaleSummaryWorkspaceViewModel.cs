using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report on the dollar sales, quantities etc by item, summarised by customer, within a date range.
   /// </summary>
   public class ItemSaleSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemSaleSummaryListView, ItemSaleSummaryDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Parameterless constructor; null context and parameters go to the main constructor.
      /// </summary>
      public ItemSaleSummaryWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a ItemSaleSummaryWorkspaceViewModel with the specified parameters.
      /// </summary>
      public ItemSaleSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      {
          // Detail rows in the Excel export are indented two levels, because they sit below both
          // the item and the customer grouping.
          ExcelDetailIndent = 2;
      }

      #endregion

      #region Properties

      public override string Name
      {
         // Inline title, not localised.
         get { return "Sales [Item Summary]"; }
      }

      public override string Description
      {
         // Totals for each selected item, broken down by customer, within a date range.
         get { return "Displays the total quantity and dollar sales, summarised by customer, for selected items within a date range."; }
      }
      #endregion

   }

}
