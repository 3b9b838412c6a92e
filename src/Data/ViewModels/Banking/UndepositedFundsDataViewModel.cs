/*
 * Supplies undeposited-funds rows as at one date for a report, together with its ribbon,
 * as-of-date and additional-filters views. The additional-filters view model maps each property of
 * FilterProperties.UndepositedFundsFilterGroup to a key published by a filter view, so committed
 * dialog values land on those properties. The data view model creates its views and filter
 * properties lazily. GetDataModels makes sure ASOFDATE is set, queries by that date and records
 * whether any row is in a 13 period.
 */
using System;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.API.Core.Models;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    #region Data Filters
    public class UndepositedFundsAdditionalFiltersViewModel : AdditionalFiltersWindowViewModelBase<UndepositedFundsDataViewModel, BankDepositSlipAdditionalFiltersView>
    {
        public UndepositedFundsAdditionalFiltersViewModel(UndepositedFundsDataViewModel dvm) : base(dvm)
        {
        }

        /// <summary>
        /// Each Set pairs a property selector on the filter group with a mapping key.
        /// IDRangeFilter's IDFrom and IDTo feed the ID bounds, and AmountRangeFilter's keys feed
        /// the amount bounds. DateRangeFilter's date keys feed the session bounds, and the
        /// selection windows supply cards, jobs, categories and currency IDs.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            ResultCommittingList rcl = new ResultCommittingList();
            var f = this.dataViewModel.FilterProperties.UndepositedFundsFilterGroup;
            rcl.Set(f, obj => obj.IDFromFilter, VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.IDRangeFilter.MappingKeys.IDFrom);
            rcl.Set(f, obj => obj.IDToFilter, VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.IDRangeFilter.MappingKeys.IDTo);
            rcl.Set(f, obj => obj.AmountFromFilter, VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.AmountRangeFilter.MappingKeys.AmountFrom);
            rcl.Set(f, obj => obj.AmountToFilter, VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common.AmountRangeFilter.MappingKeys.AmountTo);
            rcl.Set(f, obj => obj.Memo_PayeeFilter, CommonTransactionsAdditionalFiltersView.MappingKeys.MemoPayee);
            rcl.Set(f, obj => obj.SessionFromFilter, DateRangeFilter.MappingKeys.DateFrom);
            rcl.Set(f, obj => obj.SessionToFilter, DateRangeFilter.MappingKeys.DateTo);
            rcl.Set(f, obj => obj.CardsFilter, CardsSelectionWindow.MappingKeys.Cards);
            rcl.Set(f, obj => obj.JobsFilter, JobsSelectionWindow.MappingKeys.Jobs);
            rcl.Set(f, obj => obj.CategoriesFilter, CategoriesSelectionWindow.MappingKeys.Categories);
            rcl.Set(f, obj => obj.CurrencyFilter, CurrencySelectionWindow.MappingKeys.CurrencyIDs);
            return rcl;
        }
    }

    #endregion
    public class UndepositedFundsDataViewModel : ReportDataViewModel<RFUndepositedFundsDataModel>
    {
        public Boolean Has13PeriodTransaction = false;

        public UndepositedFundsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var samplingOverride = this.PresumeReportIsSampling;
        }

        #region Fetching Data

        protected override ObservableCollection<RFUndepositedFundsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When no usable date parameter arrived, GetDataParameters copies the date filter's
            // date into the report parameters. On first use that filter defaults to today's client
            // date.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                dataParameters = GetDataParameters();
            }

                // The date is read through GetReportParameter, not from the local dataParameters,
                // so it reflects whatever GetDataParameters just stored.
                var q = new ObservableCollection<RFUndepositedFundsDataModel>(RFDataViewModelFactory.GetUndepositedFundsViewModels
                (GetReportParameter("ASOFDATE", DateUtility.TodayForClient())));

            // True when at least one row has DateOccurredIs13Period set, and false for an empty
            // result.
            Has13PeriodTransaction = q.Any(a => a.DateOccurredIs13Period);

            return q;
        }

        #endregion

        /// <summary>
        /// Force updating Data Parameters during NewReport
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            // The cast holds because DateRangeFilterView always returns DateFilter, a
            // ReportAsOfDateFilter.
            SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)this.DateRangeFilterView).AsOfDate);

            return DataParameters;
        }


        #region Sorting logic
        /// <summary>
        /// Orders by Date, then by the identifier property named here.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
			{
				new SortDescription("Date", ListSortDirection.Ascending),
                new SortDescription("Identifer", ListSortDirection.Ascending)
			};
        }
        #endregion

        #region Filtering On Data
        private IRibbonControl _primaryFilterView = null;

        /// <summary>
        /// Created once with this view model as owner, and reused on later reads.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (this._primaryFilterView == null)
                {
                    this._primaryFilterView = new UndepositedFundsFilterRibbonView(this);
                }
                return this._primaryFilterView;
            }
        }

        private IReportAdditionalFiltersView _additionalFilters = null;

        /// <summary>
        /// Created once. It reads FilterProperties from this view model when its committing list is
        /// defined.
        /// </summary>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (this._additionalFilters == null)
                {
                    this._additionalFilters = new UndepositedFundsAdditionalFiltersViewModel(this);
                }
                return this._additionalFilters;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateFilter; }
        }

        private ReportAsOfDateFilter _DateFilter = null;

        /// <summary>
        /// Built on first access from ASOFDATE, or today's client date when missing, and from
        /// PresumeReportIsSampling.
        /// </summary>
        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                if (this._DateFilter == null)
                {
                    this._DateFilter = new ReportAsOfDateFilter(this);
                    this._DateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), this.PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        /// <summary>
        /// Reading this creates the date filter if needed and returns its current as-of date.
        /// </summary>
        public System.Nullable<System.DateTime> AsOf
        {
            get
            {
                return this.DateFilter.AsOfDate;
            }
        }

        public override ReportFilterProperties<RFUndepositedFundsDataModel> BaseFilterProperties
        {
            get { return this.FilterProperties; }
        }

        private UndepositedFundsFilterProperties _filterProps = null;
        /// <summary>
        /// Created once and shared by BaseFilterProperties and the additional-filters dialog, so
        /// committed dialog values affect the same filter instance.
        /// </summary>
        public UndepositedFundsFilterProperties FilterProperties
        {
            get
            {
                if (_filterProps == null)
                {
                    _filterProps = new UndepositedFundsFilterProperties();
                }
                return _filterProps;
            }
        }

        #endregion
    }
}
