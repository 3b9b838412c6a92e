/*
 * Two card history view models for sale history lookups, one listing employee cards and one
 * listing customer cards. Both inherit their behaviour from CardHistoryDataViewModel. They differ
 * only in the card type they pass to the factory when rows are loaded.
 */
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Sales;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Core;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class SaleHistorySalesPersonDataViewModel : CardHistoryDataViewModel
    {
        public SaleHistorySalesPersonDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams) : base(context, accountParams)
        {
        }

        protected override ObservableCollection<RFCardHistoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The parameter collection is not consulted; the rows depend only on
            // CardType.Employee.
            return new ObservableCollection<RFCardHistoryDataModel>(RFDataViewModelFactory.GetCardHistoryViewModels(CardType.Employee));
        }
    }

    public class SaleHistoryCustomerDataViewModel : CardHistoryDataViewModel
    {
        public SaleHistoryCustomerDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams) : base(context, accountParams)
        {
        }

        protected override ObservableCollection<RFCardHistoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // As above, the card type alone decides the result, here CardType.Customer.
            return new ObservableCollection<RFCardHistoryDataModel>(RFDataViewModelFactory.GetCardHistoryViewModels(CardType.Customer));
        }
    }
}
