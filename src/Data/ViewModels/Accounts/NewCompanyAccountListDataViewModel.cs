/*
 * Builds the rows of the new-company account list report by handing the account entities stored
 * under the "ACCOUNT_LIST" report parameter to the shared data-model factory. The rows are sorted
 * by account type and then by identifier.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

    public class NewCompanyAccountListDataViewModel : ReportDataViewModel<RFNewCompanyAccountListDataModel>
    {
        public NewCompanyAccountListDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
        }

        protected override ObservableCollection<RFNewCompanyAccountListDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Without a parameter collection or an "ACCOUNT_LIST" entry there is nothing to list,
            // so null is returned rather than an empty collection.
            if (dataParameters != null && dataParameters.ContainsKey("ACCOUNT_LIST"))
            {
                // The "as" cast yields null instead of throwing when the stored value is not an
                // enumerable of IAccount, and that null is passed to the factory as it is.
                return new ObservableCollection<RFNewCompanyAccountListDataModel>(RFDataViewModelFactory.GetNewCompanyAccountListViewModels(
                    dataParameters["ACCOUNT_LIST"] as System.Collections.Generic.IEnumerable<VALNEVIK.Huxley.API.Entities.IAccount>));
            }

            return null;
        }

        /// <summary>
        /// The accounts come from the host's parameters, so Refresh loads with the report's own.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            return DataParameters;
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Account type is the primary key, and accounts of the same type are ordered by
            // Identifier.
            return new SortDescriptionCollection
            {
                new SortDescription("AccountType", ListSortDirection.Ascending),
                new SortDescription("Identifier", ListSortDirection.Ascending)
            };
        }
    }
}
