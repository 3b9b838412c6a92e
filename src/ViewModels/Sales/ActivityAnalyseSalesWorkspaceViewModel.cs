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
   /// A report on the dollar sales, cost of sales, quantities etc by activity for all sales in selected period.
   /// </summary>
   public class ActivityAnalyseSalesWorkspaceViewModel : ReportWorkspaceViewModelBase<ActivityAnalyseSalesView, ActivityAnalyseSalesDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Parameterless constructor, with no service context and no data parameters; the report
      /// relies on the base class to cope with both being null.
      /// </summary>
      public ActivityAnalyseSalesWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a ActivityAnalyseSalesWorkspaceViewModel with the specified parameters.
      /// </summary>
      public ActivityAnalyseSalesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      {
      }

      #endregion

      #region Properties

      /// <summary>
      /// Title shown for this report, written inline rather than taken from the localisation
      /// resources, so it is not translated.
      /// </summary>
      public override string Name
      {
         get { return "Analyse Sales [Activity]"; }
      }

      public override string Description
      {
         // Names the measures this report covers and states that quotes and orders are left out;
         // keep it in line with the data view model's query.
         get { return "Displays dollar sales, cost of sales, gross profit, units and percent margin for selected activities within selected period range, based on recorded invoices, omitting quotes and orders."; }
      }
      #endregion

   }

}
