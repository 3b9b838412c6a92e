/*
 * Configures the customer sale summary report on top of the report workspace base. The constructor
 * sets ExcelDetailIndent to 1 after the base has been built. The name is a fixed literal, while
 * the description is fetched from localised text each time it is read.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report on the sales to each customer within a date range.
   /// </summary>
   public class CustomerSaleSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<CustomerSaleSummaryListView, CustomerSaleSummaryDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Chains with a null context and null parameters.
      /// </summary>
      public CustomerSaleSummaryWorkspaceViewModel()
         : this(null, null)
      { }
      
      /// <summary>
      /// Creates a new instance of a CustomerSaleSummaryWorkspaceViewModel with the specified parameters.
      /// </summary>
      public CustomerSaleSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      {
          // Assigned after the base constructor has finished, so this value replaces anything the
          // base set during construction.
          ExcelDetailIndent = 1;
      }

      #endregion

      #region Properties

      public override string Name
      {
          get { return "Sales [Customer Summary]"; }
      }

      public override string Description
      {
          get 
          {              
              // Looked up by key on each read. There is no fallback text, so an empty lookup
              // result is returned as it is.
              return RFLocalisationUtil.GetRFLocalisedText("Report_CustomerSaleSummary_Description");
          }
      }
      
      #endregion
   }

}
