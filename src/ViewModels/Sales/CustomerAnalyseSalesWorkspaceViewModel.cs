/*
 * Registers the customer sales report for a period range with the report workspace base. The view
 * and data view model types are supplied as generic arguments. Both constructors end in one base
 * call with null as its third argument, and the class itself adds only a literal name and
 * description.
 */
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
   /// A report on the dollar sales by customer within a range of periods.
   /// </summary>
   public class CustomerAnalyseSalesWorkspaceViewModel : ReportWorkspaceViewModelBase<CustomerAnalyseSalesView, CustomerAnalyseSalesDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Parameterless creation passes null for both the service context and the data parameters.
      /// </summary>
      public CustomerAnalyseSalesWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a CustomerAnalyseSalesWorkspaceViewModel with the specified parameters.
      /// </summary>
      public CustomerAnalyseSalesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      { }

      #endregion

      #region Properties

      /// <summary>
      /// Plain literal returned unchanged on every read; it is not localised.
      /// </summary>
      public override string Name
      {
         get { return "Analyse Sales [Customer]"; }
      }

      public override string Description
      {
         get { return "Displays dollar sales and percent of total sales for selected customers within the period range, based on recorded invoices, not including quotes or orders."; }
      }
      #endregion

   }

}
