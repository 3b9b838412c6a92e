/*
 * Builds the default accounts list report rows from the data model factory. When the payroll
 * module is off, it drops rows whose setting group is TaxablePayroll. The constructor resets
 * filters except when the report is presumed to be sampling.
 */
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class DefaultAccountsListDataViewModel : ReportDataViewModel<RFDefaultAccountsListDataModel>
    {
        public DefaultAccountsListDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
            // A sampling report returns here and skips ResetFilters, so it keeps whatever filter
            // state the base constructor left.
            if (PresumeReportIsSampling) return;

            ResetFilters();
        }

        protected override ObservableCollection<RFDefaultAccountsListDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            //Default Accounts List, payroll items can't appear when payroll module is turned off.
            var model = RFDataViewModelFactory.GetDefaultAccountsListViewModels();

            if (!RFDataViewModelFactory.HasPayrollModule)
            {
                model = model.Where(item => (item.SetttingTypeGroup != DefaultAccountSetttingTypeGroup.TaxablePayroll));
            }
            // The Where clause is deferred, so the payroll check takes effect when this
            // constructor enumerates the sequence once.
            return new ObservableCollection<RFDefaultAccountsListDataModel>(model);
        }
    }
}
