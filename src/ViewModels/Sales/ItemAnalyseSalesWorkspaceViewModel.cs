using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report on the dollar sales, cost of sales, quantities etc by item for all sales in selected period.
   /// </summary>
   public class ItemAnalyseSalesWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemAnalyseSalesView, ItemAnalyseSalesDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Parameterless constructor; null context and parameters go to the main constructor.
      /// </summary>
      public ItemAnalyseSalesWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a ItemAnalyseSalesWorkspaceViewModel with the specified parameters.
      /// </summary>
      public ItemAnalyseSalesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      { }

      #endregion

      #region Properties

      public override string Name
      {
         // Inline title, not localised.
         get { return "Analyse Sales [Item]"; }
      }

      public override string Description
      {
         // Unlike the activity version of this report, this one also includes average cost.
         get { return "Displays dollar sales, cost of sales, gross profit, units, average cost and percent margin for selected items within the selected period range, based on recorded invoices, omitting quotes and orders."; }
      }
      #endregion

   }

}
