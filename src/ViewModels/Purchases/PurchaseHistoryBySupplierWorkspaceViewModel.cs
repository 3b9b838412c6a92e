/*
 * Registers the supplier purchase history report on the card history workspace base rather than
 * the general report base. It pairs its view with its data view model.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class PurchaseHistoryBySupplierWorkspaceViewModel : CardHistoryWorkspaceViewModel<PurchaseHistoryBySuppplierView, PurchaseHistoryBySupplierDataViewModel>
    {
        /// <summary>
        /// Chains to the main constructor with a null context and null parameters.
        /// </summary>
        public PurchaseHistoryBySupplierWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Passes both arguments straight to the card history base.
        /// </summary>
        public PurchaseHistoryBySupplierWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
        }

        public override string Name => "Purchase History by Supplier";

        public override string Description => "Displays the total dollar purchases, by month for the current and previous financial years, for each supplier - for use with Excel";
    }
}
