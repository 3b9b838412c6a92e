using System.Collections.ObjectModel;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    /// <summary>
    /// Card history report limited to supplier cards.
    /// </summary>
    public class PurchaseHistoryBySupplierDataViewModel : CardHistoryDataViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PurchaseHistoryBySupplierDataViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="accountParams">The account params.</param>
        public PurchaseHistoryBySupplierDataViewModel(
            IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
        }


        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="dataParameters">The data parameters.</param>
        /// <returns></returns>
        protected override ObservableCollection<RFCardHistoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Always loads supplier history; dataParameters is not used to narrow the query.
            return new ObservableCollection<RFCardHistoryDataModel>(RFDataViewModelFactory.GetCardHistoryViewModels(CardType.Supplier));
        }
    }
}
