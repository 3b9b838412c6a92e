/*
 * Describes the item sales comparison report between this year and a selected year to the report
 * workspace base. The view and data view model types are supplied as generic arguments. The class
 * adds only a literal name and description, and both constructors reach the same base call with
 * null as its third argument.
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
   /// A report on the dollar sales, gross profit etc comparing this year with selected year.
   /// </summary>
   public class ItemAnalyseSalesFYComparisonWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemAnalyseSalesFYComparisonView, ItemAnalyseSalesFYComparisonDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Chains to the two-argument constructor with a null context and null parameters.
      /// </summary>
      public ItemAnalyseSalesFYComparisonWorkspaceViewModel()
         : this(null, null)
      { }

      /// <summary>
      /// Creates a new instance of a ItemAnalyseSalesFYComparisonWorkspaceViewModel with the specified parameters.
      /// </summary>
      public ItemAnalyseSalesFYComparisonWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      { }

      #endregion

      #region Properties

      /// <summary>
      /// Fixed English text, returned on every read and not localised.
      /// </summary>
      public override string Name
      {
         get { return "Analyse Sales [Item - FY Comparison]"; }
      }

      public override string Description
      {
         get { return "Compares this year's dollar sales, units, gross profit, and percent margin for selected items to figures for the same period in selected year, based on recorded invoices, omitting quotes or orders."; }
      }
      #endregion

   }

}
