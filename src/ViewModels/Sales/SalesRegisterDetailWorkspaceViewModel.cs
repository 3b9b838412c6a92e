/*
 * Describes the sales register detail report to the report workspace base, with both texts taken
 * from localised resources. The name comes from one fixed key. The description key is chosen on
 * each read from the product code in the data model factory's product profile.
 */
using System.Windows;

using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Commands;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
   /// <summary>
   /// A report on the dollar sales, cost of sales, GST paid etc for  all sales in selected period.
   /// </summary>
   public class SalesRegisterDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<SalesRegisterDetailView, SalesRegisterDetailDataViewModel>
   {
      #region Constructors

      /// <summary>
      /// Chains with a null context and null parameters.
      /// </summary>
      public SalesRegisterDetailWorkspaceViewModel()
         : this(null, null)
      { }

      /// <summary>
      /// Creates a new instance of a SalesRegisterDetailWorkspaceViewModel with the specified parameters.
      /// </summary>
      public SalesRegisterDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
         : base(context, dataParameters, null)
      { 
      }

      #endregion

      #region Properties

      public override string Name
      {
         // Localised by key with no literal fallback, so an empty lookup result gives an empty
         // name.
         get { return RFLocalisationUtil.GetRFLocalisedText("Report_Sales_Register_Title_All_Sales"); }
      }

      public override string Description
      {
         get
         {
            // Evaluated on every read through the static factory's product profile. Only the
            // BusinessBasic product code picks the alternate key; every other code gets the
            // general description.
            if (DataModelsService.RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.BusinessBasic)
            {
               return RFLocalisationUtil.GetRFLocalisedText("Report_SalesRegisterDetail_Description_BusinessBasic");
            }
            else
            {
               return RFLocalisationUtil.GetRFLocalisedText("Report_SalesRegisterDetail_Description");
            }
         }
      }
      #endregion

   }

}
