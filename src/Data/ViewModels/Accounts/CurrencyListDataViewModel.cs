/*
 * Supplies the rows for a currency list report. The base class receives the service context and
 * parameters, GetDataModels wraps the factory's currency list in an ObservableCollection, and the
 * default sort orders rows by Code ascending.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class CurrencyListDataViewModel : ReportDataViewModel<RFCurrencyDataModel>
    {
        public CurrencyListDataViewModel(IRFServiceContext context, RFDataParameterCollection currencyParams)
            : base(context, currencyParams)
        {
            var isUnitTest = PresumeReportIsSampling;
        }

        /// <summary>
        /// The parameters are not consulted; every call returns a new collection holding whatever
        /// RFDataViewModelFactory.GetCurrencyList yields at that moment.
        /// </summary>
        protected override ObservableCollection<RFCurrencyDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return new ObservableCollection<RFCurrencyDataModel>(RFDataViewModelFactory.GetCurrencyList());
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection { new SortDescription("Code", ListSortDirection.Ascending) };
        }
    
    }
}
