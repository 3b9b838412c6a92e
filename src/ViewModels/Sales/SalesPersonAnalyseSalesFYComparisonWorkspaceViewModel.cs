/*
 * Describes the salesperson sales comparison report between this year and a selected year to the
 * report workspace base. The view and data view model types are supplied as generic arguments. The
 * class adds only a literal name and description, and both constructors reach the same base call
 * with null as its third argument.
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
   /// A report on the dollar sales by salesperson comparing this year with selected year.
   /// </summary>
   public class SalesPersonAnalyseSalesFYComparisonWorkspaceViewModel : ReportWorkspaceViewModelBase<SalesPersonAnalyseSalesFYComparisonView, SalesPersonAnalyseSalesFYComparisonDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Chains to the two-argument constructor with a null context and null parameters.
      /// </summary>
      public SalesPersonAnalyseSalesFYComparisonWorkspaceViewModel()
         : this(null, null)
      { }

      /// <summary>
      /// Creates a new instance of a SalesPersonAnalyseSalesFYComparisonWorkspaceViewModel with the specified parameters.
      /// </summary>
      public SalesPersonAnalyseSalesFYComparisonWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      { }

      #endregion

      #region Properties

      /// <summary>
      /// Fixed English text returned on every read, with no localisation lookup.
      /// </summary>
      public override string Name
      {
         get { return "Analyse Sales [Salesperson - FY Comparison]"; }
      }

      public override string Description
      {
         get { return "Compares this year's dollar sales for the selected salespeople to dollar sales for the same period in the selected year, based on recorded invoices, not including quotes or orders."; }
      }
      #endregion

   }

}
