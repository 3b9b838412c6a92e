/*
 * Exposes an RfAccountTransactionsAccrualFilterProperties settings object as report filters. Two
 * primary filters, the source journal and the account list, sit alongside a secondary group whose
 * properties read and write the settings' GroupFilter. Every property passes straight through to
 * the settings, so values set from the ribbon, the additional filters window or report parameters
 * are what the factory query receives. BuildFilters returns an always-true predicate, so the
 * filtering rides on the settings object passed to RFDataViewModelFactory. The group can rerun
 * that same query itself with the data view model's current date range and period option.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.Report.API.FilterProperties.Accounts;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;





namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    [Serializable]
    public class AccountTransactionsAccrualFilterProperties : ReportFilterProperties<RFAccountTransactionsAccrualDataModel, RfAccountTransactionsAccrualFilterProperties>
    {

        /// <summary>
        /// Not serialized, so it is null on a deserialized instance.
        /// </summary>
        [NonSerialized]
        private readonly AccountTransactionsAccrualDataViewModel DataViewModel;



        /// <summary>
        /// Unlike the parameterless constructor, this one does not call ResetFilters.
        /// </summary>
        public AccountTransactionsAccrualFilterProperties(AccountTransactionsAccrualDataViewModel dataViewModel)
        {
            DataViewModel = dataViewModel;
        }



        public AccountTransactionsAccrualFilterProperties()
        {
            //Default filters;
            ResetFilters();


        }

        /// <summary>
        /// Called from the constructor; sealing it keeps any further subclass override from running
        /// during construction. Reading AtAccrualFilterGroup here creates the group if it doesn't
        /// exist yet.
        /// </summary>
        public sealed override void ResetFilters()
        {
            SourceJournal = 6;
            AccountFilters = null;
            AtAccrualFilterGroup.Reset();
        }

        protected override Expression<Func<RFAccountTransactionsAccrualDataModel, bool>> BuildFilters()
        {


            // Every row passes this predicate.
            return PredicateBuilder.True<RFAccountTransactionsAccrualDataModel>();
        }

        public override bool HasFilters
        {
            get
            {

                // True when any value differs from the ResetFilters state. The ID filters use
                // IsNullOrEmpty, so "" counts as unset. Memo/payee and the lists only check for
                // null, so "" or an empty list counts as a filter.
                return SourceJournal != 6
                    || AccountFilters != null
                    || !string.IsNullOrEmpty(AtAccrualFilterGroup.IdToFilter)
                    || !string.IsNullOrEmpty(AtAccrualFilterGroup.IdFromFilter)
                    || AtAccrualFilterGroup.AmountFromFilter != null
                    || AtAccrualFilterGroup.AmountToFilter != null
                    || AtAccrualFilterGroup.CardsFilter != null
                    || AtAccrualFilterGroup.JobsFilter != null
                    || AtAccrualFilterGroup.CategoryFilter != null
                    || AtAccrualFilterGroup.Memo_PayeeFilter != null
                    || AtAccrualFilterGroup.SessionFromFilter != null
                    || AtAccrualFilterGroup.SessionToFilter != null
                    || AtAccrualFilterGroup.UserIdFilter != null
                    || AtAccrualFilterGroup.CurrencyFilter != null;

            }
        }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public int SourceJournal
        {
            get
            {
                return FilterProperties.SourceJournal;
            }
            set
            {
                FilterProperties.SourceJournal = value;
            }
        }

        [ReportFilterProperty(ReportFilterType.Primary)]
        public IEnumerable<int> AccountFilters
        {
            get { return FilterProperties.AccountFilters; }
            set { FilterProperties.AccountFilters = value; }
        }

        /// <summary>
        /// Built on first access around FilterProperties.GroupFilter, so the group's setters write
        /// into the same settings object the provider hands to the factory.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public AccountTransactionsAccrualFilterGroup AtAccrualFilterGroup
        {
            get
            {
                return _atAccrualFilterGroup ?? (_atAccrualFilterGroup = new AccountTransactionsAccrualFilterGroup(DataViewModel, FilterProperties.GroupFilter));
            }
        }

        private AccountTransactionsAccrualFilterGroup _atAccrualFilterGroup;



    }


    [Serializable]
    public class AccountTransactionsAccrualFilterGroup : ReportEnityFilterGroup<RFAccountTransactionsAccrualDataModel, RfAccountTransactionsAccrualGroupFilter>
    {

        [NonSerialized]
        private readonly AccountTransactionsAccrualDataViewModel DataViewModel;

        /// <summary>
        /// Every setter writes into FilterProperties, so creating the group clears those twelve
        /// values.
        /// </summary>
        public AccountTransactionsAccrualFilterGroup(AccountTransactionsAccrualDataViewModel dataViewModel, RfAccountTransactionsAccrualGroupFilter groupFilter)
            : base(groupFilter)
        {

            DataViewModel = dataViewModel;
            IdFromFilter = null;
            IdToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            Memo_PayeeFilter = null;
            CategoryFilter = null;
            UserIdFilter = null;
            CurrencyFilter = null;
            CardsFilter = null;
            JobsFilter = null;
        }

        /// <summary>
        /// Clears the same twelve values as the constructor. A new filter needs adding here, in the
        /// constructor, in HasFilters and in the additional filters window's mapping list.
        /// </summary>
        public override void Reset()
        {
            IdFromFilter = null;
            IdToFilter = null;
            AmountFromFilter = null;
            AmountToFilter = null;
            SessionFromFilter = null;
            SessionToFilter = null;
            Memo_PayeeFilter = null;
            CategoryFilter = null;
            UserIdFilter = null;
            CurrencyFilter = null;
            CardsFilter = null;
            JobsFilter = null;
        }

        /// <summary>
        /// Uses the view model's live date range and ribbon period rather than the stored report
        /// parameters. The filter settings are the same ones GetDataModels passes.
        /// </summary>
        public override IEnumerable<RFAccountTransactionsAccrualDataModel> SearchEntities()
        {

            var transDateFrom = DataViewModel.StartDate;
            var transDateTo = DataViewModel.EndDate;
            Period13Options source = DataViewModel.P13Option;
            if (transDateFrom == null || transDateTo == null)
                return new List<RFAccountTransactionsAccrualDataModel>();
            return RFDataViewModelFactory.GetAccountTransactionsAccrualViewModels(transDateFrom.Value, transDateTo.Value, source, DataViewModel.FilterPropertyProvider.FilterProperties);

        }

        /// <summary>
        /// Select is deferred, so the Id projection runs each time the result is enumerated. The
        /// factory call itself has already run.
        /// </summary>
        public override IEnumerable<int> SearchEntityIds()
        {
            var r = SearchEntities();
            if (r != null)
                return r.Select(c => c.Id);
            return null;
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string IdFromFilter
        {
            get { return FilterProperties.IdFromFilter; }
            set { FilterProperties.IdFromFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string IdToFilter
        {
            get { return FilterProperties.IdToFilter; }
            set { FilterProperties.IdToFilter = value; }
        }




        [ReportFilterProperty(ReportFilterType.Secondary)]
        public decimal? AmountFromFilter
        {
            get { return FilterProperties.AmountFromFilter; }
            set { FilterProperties.AmountFromFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public decimal? AmountToFilter
        {
            get { return FilterProperties.AmountToFilter; }
            set { FilterProperties.AmountToFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public DateTime? SessionFromFilter
        {
            get { return FilterProperties.SessionFromFilter; }
            set { FilterProperties.SessionFromFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public DateTime? SessionToFilter
        {
            get { return FilterProperties.SessionToFilter; }
            set { FilterProperties.SessionToFilter = value; }
        }

        /// <summary>
        /// Backs the "MemoPayee" report parameter and mapping key, and stores into MemoPayeeFilter
        /// in the settings.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Secondary)]
        public string Memo_PayeeFilter
        {
            get { return FilterProperties.MemoPayeeFilter; }
            set { FilterProperties.MemoPayeeFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> CategoryFilter
        {
            get { return FilterProperties.CategoryFilter; }
            set { FilterProperties.CategoryFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> UserIdFilter
        {
            get { return FilterProperties.UserIdFilter; }
            set { FilterProperties.UserIdFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> CurrencyFilter
        {
            get { return FilterProperties.CurrencyFilter; }
            set { FilterProperties.CurrencyFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> CardsFilter
        {
            get { return FilterProperties.CardsFilter; }
            set { FilterProperties.CardsFilter = value; }
        }

        [ReportFilterProperty(ReportFilterType.Secondary)]
        public IEnumerable<int> JobsFilter
        {
            get { return FilterProperties.JobsFilter; }
            set { FilterProperties.JobsFilter = value; }
        }

    }
}
