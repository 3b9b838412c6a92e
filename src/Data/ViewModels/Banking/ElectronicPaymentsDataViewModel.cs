/*
 * Drives the electronic payments report by reading a date range and an optional record id from its
 * data parameters, loading payments for that range through the factory, optionally keeping only
 * the children of one record, and noting whether any loaded payment falls in period 13. The
 * fromDate/toDate fields seed DateRangeFilter when it is first created, so the constructor sets
 * them from the parameters before it touches the filter. GetDataParameters rebuilds the parameters
 * from the filter and carries the record id forward. MyParamData.Digest does all parameter
 * parsing, and GetDataModels refuses to load without both dates.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Misc.Const;
    using VALNEVIK.Huxley.RF.Data.Misc.Utilities.CodeFirst;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService.Banking;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.RF.Resources.Extensions;
    using VALNEVIK.Huxley.Utilities;
    using ComponentModel = System.ComponentModel;

    public sealed class ElectronicPaymentsDataViewModel : ReportDataViewModel<RFElectronicPaymentsDataModel>
    {
        /// <summary>
        /// Month-to-date defaults in client time; the filter starts from these when the constructor
        /// gets no usable dates or returns early for sampling.
        /// </summary>
        DateTime fromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        DateTime toDate = DateUtility.TodayForClient();
        /// <summary>
        /// Recomputed on every load: true when any loaded row has DateOccurredIs13Period set.
        /// </summary>
        public bool Has13PeriodTransaction;
        IRibbonControl _primaryFilterView;
        IReportAdditionalFiltersView _additionalFilters;


        public ElectronicPaymentsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // A sampling report skips parameter parsing, so the filter later starts from the
            // default dates.
            if (PresumeReportIsSampling)
            {
                return;
            }
            var mpd = GetMyParamData(dataParameters);
            if (mpd.Success)
            {
                this.fromDate = mpd.FromDate;
                this.toDate = mpd.ToDate;
                // The fields are assigned before this first read of DateRangeFilter, so the filter
                // is created with the passed range.
                this.DateRangeFilter.Validate();
            }
            else
            {
                // Without both dates, the parameters are replaced by ones built from the filter,
                // that is the month-to-date defaults plus any RECORDID already present.
                DataParameters = this.GetDataParameters();
            }
        }

        protected override ObservableCollection<RFElectronicPaymentsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var mpd = GetMyParamData(dataParameters);

            if (mpd.Success)
            {
                // The range is widened to whole days, from midnight on the start date to the end
                // of the last day, so payments later on the To day are kept.
                this.fromDate = mpd.FromDate.Date;
                this.toDate = DateUtility.GetEndOfDay(mpd.ToDate); ;
            }
            else
            {
                // Unlike the constructor, a load without both dates fails instead of falling back
                // to defaults.
                throw new ArgumentException("Invalid date parameters!");
            }

            var rslt = RFDataViewModelFactory.GetElectronicPayments(this.fromDate, this.toDate);

            if (mpd.RecordId != null)
            {
                // A RECORDID keeps only payments whose ParentRecordID equals it.
                rslt = rslt.Where(e => e.ParentRecordID == mpd.RecordId);
            }

            var observableCollection = new ObservableCollection<RFElectronicPaymentsDataModel>(rslt);

            this.Has13PeriodTransaction = observableCollection.Any(a => a.DateOccurredIs13Period);

            return observableCollection;
        }

        #region Sorting

        /// <summary>
        /// Account Number > Payment Date > Payment Desription > Transaction Date > Details Sorting
        /// </summary>
        public override ComponentModel.SortDescriptionCollection GetDefaultSorting()
        {
            return new ComponentModel.SortDescriptionCollection
            {
                new ComponentModel.SortDescription("EletronicAccountHeaderGroupingDataModel.DisplayAccHeaderAccountNumber", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("EletronicPaymentHeaderGroupingDataModel.HeaderDateOccured", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("EletronicPaymentHeaderGroupingDataModel.HeaderDescription", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("EletronicPaymentHeaderGroupingDataModel.TransactionDate", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("DetailsDescription", ComponentModel.ListSortDirection.Ascending),
                new ComponentModel.SortDescription("PaymentAllocationIndex", ComponentModel.ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// Whenever the user has any sort keys, the four grouping keys (account number, payment
        /// date, payment description, transaction date) are inserted ahead of them, e.g. a sort on
        /// DetailsDescription becomes those four then DetailsDescription. With no keys the default
        /// sorting applies.
        /// </summary>
        protected override void OnSorting()
        {

            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                DataCollectionView.SortDescriptions.Insert(0, new ComponentModel.SortDescription("EletronicAccountHeaderGroupingDataModel.DisplayAccHeaderAccountNumber", ComponentModel.ListSortDirection.Ascending));
                DataCollectionView.SortDescriptions.Insert(1, new ComponentModel.SortDescription("EletronicPaymentHeaderGroupingDataModel.HeaderDateOccured", ComponentModel.ListSortDirection.Ascending));
                DataCollectionView.SortDescriptions.Insert(2, new ComponentModel.SortDescription("EletronicPaymentHeaderGroupingDataModel.HeaderDescription", ComponentModel.ListSortDirection.Ascending));
                DataCollectionView.SortDescriptions.Insert(3, new ComponentModel.SortDescription("EletronicPaymentHeaderGroupingDataModel.TransactionDate", ComponentModel.ListSortDirection.Ascending));
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }
        #endregion

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Both filter views are created on first read and reused after that.
                if (_primaryFilterView == null)
                    _primaryFilterView = new ElectronicPaymentsFilterRiboonView(this);

                return _primaryFilterView;
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                if (_additionalFilters == null)
                    _additionalFilters = new ElectronicPaymentsAdditionalFiltersViewModel(this);

                return _additionalFilters;
            }
        }

        /// <summary>
        /// Builds a new collection, so only FROMDATE, TODATE and, when present, RECORDID are passed
        /// on.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            var dataParms = new RFDataParameterCollection();
            dataParms[ParamKeys.FromDate] = DateRangeFilter.From;
            dataParms[ParamKeys.ToDate] = DateRangeFilter.To;
            // RECORDID is read from the current DataParameters so a reload stays on the same
            // parent record.
            var recordId = GetMyParamData(DataParameters).RecordId;
            if (recordId != null)
            {
                dataParms["RECORDID"] = recordId;
            }

            return dataParms;
        }

        ReportDateRangeFilter _DateRangeFilter;
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Created once from fromDate/toDate as they are at first read; the field updates
                // in GetDataModels do not move the filter afterwards.
                if (_DateRangeFilter == null)
                {
                    _DateRangeFilter = new ReportDateRangeFilter(this);

                    _DateRangeFilter.InitialiseDateRanges(this.fromDate, this.toDate, PresumeReportIsSampling);
                }

                return _DateRangeFilter;
            }
        }

        public override IRibbonControl DateRangeFilterView => this.DateRangeFilter;

        /// <summary>
        /// Returns a new instance on every call; callers read Success rather than Digest's return
        /// value.
        /// </summary>
        private MyParamData GetMyParamData(RFDataParameterCollection dataParameters)
        {
            var result = new MyParamData();
            result.Digest(dataParameters);
            return result;
        }

        /// <summary>
        /// Date keys shared by Digest and GetDataParameters; the record id key is written as a
        /// literal.
        /// </summary>
        struct ParamKeys
        {
            public const string FromDate = "FROMDATE";
            public const string ToDate = "TODATE";
        }

        class MyParamData
        {
            public bool Success;
            public DateTime FromDate;
            public DateTime ToDate;
            public int? RecordId;

            /// <summary>
            /// Success needs both FROMDATE and TODATE, and TODATE is only looked up when FROMDATE
            /// exists; a null collection returns false with every field at its default, and
            /// RecordId is only set when RECORDID is present.
            /// </summary>
            public bool Digest(RFDataParameterCollection dataParameters)
            {
                if (dataParameters == null)
                {
                    return false;
                }
                object fromObj;
                // toObj starts as a boxed default(DateTime) because the short-circuit below may
                // skip its TryGetValue.
                object toObj = default(DateTime);

                var success = dataParameters.TryGetValue(ParamKeys.FromDate, out fromObj);
                success = success && dataParameters.TryGetValue(ParamKeys.ToDate, out toObj);
                object recordIdObj;
                if (dataParameters.TryGetValue("RECORDID", out recordIdObj))
                {
                    // make it a nullable int, so null int will be null nullable.
                    this.RecordId = recordIdObj as int?;
                }

                this.Success = success;
                // A missing key leaves its object null, which becomes default(DateTime) here.
                this.FromDate = (DateTime)(fromObj ?? default(DateTime));
                this.ToDate = (DateTime)(toObj ?? default(DateTime));

                return success;
            }
        }

        public override ReportFilterProperties<RFElectronicPaymentsDataModel> BaseFilterProperties => this.FilterProperties;

        ElectricPaymentsFilterProperties _filterProps;
        /// <summary>
        /// Created on first read with no filters preset.
        /// </summary>
        public ElectricPaymentsFilterProperties FilterProperties => this._filterProps ?? (this._filterProps = new ElectricPaymentsFilterProperties());

    }
}
