/*
 * Loads the activity log detail rows for a time billing report and fills in their display text.
 * GetDataModels reads the date range, activity type, filter properties and employee list from the
 * report parameters. It builds a filter object from them and from the primary ribbon's combo
 * boxes, fetches the rows through RFDataViewModelFactory, and then formats each row's View*
 * strings. GetDataParameters writes the filter properties and employee list back under the same
 * keys, so a later load can restore them. The filter views, view properties and filter property
 * provider are created on first access and reused after that. The provider field is shared between
 * the load path and those properties.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public class ActivityLogDetailDataViewModel : BaseTimeBillingDataViewModel
    {
        /// <summary>
        /// Holds the rows from the last load, which RefreshViewData formats in place.
        /// RefreshViewData returns early while this is still null.
        /// </summary>
        private ObservableCollection<RFActivityLogBaseDataModel> _dataModels;
        /// <summary>
        /// Created on the first read of PrimaryFiltersView. Once it exists, its combo selections
        /// override the activity type and status that come from the parameters.
        /// </summary>
        protected ActivityLogFilterRibbonView _primaryFilterView;
        private ActivityLogDetailAdditionalFilters _additionalFiltersView;
        private ActivityLogDetailDataViewProperties _dataViewProperties;
        /// <summary>
        /// Shared by the load path, GetDataParameters and FilterPropertyProvider. GetDataModels
        /// replaces it with the stored report parameter, or with a new instance when none is
        /// stored.
        /// </summary>
        protected ActivityLogFilterProperties _filterPropertyProvider;

        public ActivityLogDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        /// <summary>
        /// Returns an empty collection without querying when the report is sampled, when no
        /// parameters are given, or when either StartDate or EndDate is unset.
        /// </summary>
        protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (PresumeReportIsSampling || dataParameters == null || !StartDate.HasValue || !EndDate.HasValue)
            {
                return new ObservableCollection<RFActivityLogBaseDataModel>();
            }

            // Stored parameters win over the defaults. Without FROMDATE and TODATE, the range runs
            // from the first day of the client's current month to the client's today; for example,
            // a today of 17 March gives 1 March to 17 March.
            _filterPropertyProvider = GetReportParameter<ActivityLogFilterProperties>("FilterPropertyProvider", new ActivityLogFilterProperties());
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var activityType = GetReportParameter("ACTIVITYTYPE", ActivityType.AllActivities);

            // The employee list is copied into the provider restored just above. An EMPLOYEES
            // value that is not a sequence of ints is ignored, so the provider's own employee
            // filter stays as it was.
            if (dataParameters.ContainsKey("EMPLOYEES"))
            {
                var employees = dataParameters["EMPLOYEES"] as IEnumerable<int>;
                if(employees != null)
                    FilterProperties.EmployeeSuppliersFilters = employees;
            }

            // The filters are built after the employee list has been copied into the provider, so
            // CardId carries that list.
            var models = RFDataViewModelFactory.GetActivityLogDetails(GetTimeBillingFiltersParams(fromDate, toDate, activityType));

            _dataModels = new ObservableCollection<RFActivityLogBaseDataModel>(models);
            // Formatting happens before the collection is returned, so the view receives rows
            // whose display strings are already set.
            RefreshViewData();
            return _dataModels;
        }

        /// <summary>
        /// Builds the query filters in three layers. The method arguments and the provider's status
        /// come first. Amounts, notes, identifiers, the ID range, employees and jobs then come from
        /// the provider. Last, the ribbon's combo selections overwrite the activity type and
        /// status.
        /// </summary>
        private RptTimeBillingFilters GetTimeBillingFiltersParams(DateTime fromDate, DateTime toDate, ActivityType activityType)
        {
            var timeBillingFiltersParams = new RptTimeBillingFilters
            {
                FromDate = fromDate,
                ToDate = toDate,
                ActivityType = activityType,
                ActivityStatus = _filterPropertyProvider.ActivityStatus,
            };

            if (_filterPropertyProvider != null)
            {
                // An unset amount bound becomes 0, so a missing From amount and an explicit 0
                // produce the same filter.
                timeBillingFiltersParams.FromAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.HasValue ? _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.Value : 0;
                timeBillingFiltersParams.ToAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.HasValue ? _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.Value : 0;
                timeBillingFiltersParams.Notes = _filterPropertyProvider.TimeBillingFilterGroup.SlipNotesFilter;
                timeBillingFiltersParams.Identifiers = _filterPropertyProvider.TimeBillingFilterGroup.IdentifierFilter;
                timeBillingFiltersParams.FromId = _filterPropertyProvider.TimeBillingFilterGroup.IDFromFilter;
                timeBillingFiltersParams.ToId = _filterPropertyProvider.TimeBillingFilterGroup.IDToFilter;
                timeBillingFiltersParams.CardId = _filterPropertyProvider.EmployeeSuppliersFilters;
                // The group is cast to the activity-log-typed filter group to reach JobFilters. A
                // group of any other type makes this explicit cast throw InvalidCastException.
                var timeBillingFilterGroup = (TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>)_filterPropertyProvider.TimeBillingFilterGroup;
                timeBillingFiltersParams.JobId = timeBillingFilterGroup.JobFilters;
            }

            // The ribbon view exists only after PrimaryFiltersView has been read. From then on,
            // its selections take precedence over the ACTIVITYTYPE parameter and the provider's
            // status.
            if (_primaryFilterView != null)
            {
                timeBillingFiltersParams.ActivityType = _primaryFilterView.cmbActivityType.SelectedValue;
                timeBillingFiltersParams.ActivityStatus = _primaryFilterView.cmbActivityStatus.SelectedValue;
            }

            return timeBillingFiltersParams;
        }

        /// <summary>
        /// The base class fills the parameters first. The filter provider and employee list are
        /// then added under the keys GetDataModels reads, so a reload restores the same filters.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            base.GetDataParameters();
            SetReportParameter("FilterPropertyProvider", _filterPropertyProvider);
            SetReportParameter("EMPLOYEES", _filterPropertyProvider.EmployeeSuppliersFilters);

            return DataParameters;
        }

        /// <summary>
        /// Fills each row's View* display strings. Money, rate and adjust/billable/billed/balance
        /// counts appear only for invoiced rows, and hours appear only for time rows. Adjusted,
        /// billed and balance hours need both conditions; every other case shows the localized
        /// not-available text. For example, an invoiced row that is not a time row shows its
        /// amounts but the not-available text for every hours column.
        /// </summary>
        void RefreshViewData()
        {
            if (_dataModels == null)
            {
                return;
            }

            var notAvailableText = RFStrings.Report_Text_NotAvailable;
            foreach (var rfModel in _dataModels)
            {
                var isTimeActivity = rfModel.ActivityType == ActivityType.Time;
                var isInvoicedTransaction = rfModel.ActivityStatus == ActivityStatus.Invoiced;

                rfModel.ViewUnits = DecimalConverter.Convert(rfModel.Units);
                rfModel.ViewAdjustNo = isInvoicedTransaction ? DecimalConverter.Convert(rfModel.AdjustNo) : notAvailableText;
                rfModel.ViewBillableNo = isInvoicedTransaction ? DecimalConverter.Convert(rfModel.BillableNo) : notAvailableText;
                rfModel.ViewBilledNo = isInvoicedTransaction ? DecimalConverter.Convert(rfModel.BilledNo) : notAvailableText;
                rfModel.ViewBalanceNo = isInvoicedTransaction ? DecimalConverter.Convert(rfModel.BalanceNo) : notAvailableText;
                rfModel.ViewAmount = isInvoicedTransaction ? rfModel.Amount.FormatCurrency() : notAvailableText;
                rfModel.ViewAdjustAmount = isInvoicedTransaction ? rfModel.AdjustAmount.FormatCurrency() : notAvailableText;
                rfModel.ViewBillableAmount = isInvoicedTransaction ? rfModel.BillableAmount.FormatCurrency() : notAvailableText;
                rfModel.ViewBilledAmount = isInvoicedTransaction ? rfModel.BilledAmount.FormatCurrency() : notAvailableText;
                rfModel.ViewBalanceAmount = isInvoicedTransaction ? rfModel.BalanceAmount.FormatCurrency() : notAvailableText;
                // Percent complete is shown only when a job is attached with a non-zero record id.
                // Otherwise the cell is left empty rather than showing the not-available text.
                rfModel.ViewPerComplete = rfModel.JobDetails != null && rfModel.JobDetails.JobRecordId != default(int) ? PercentageConverter.Convert(rfModel.JobDetails.PerComplete) : string.Empty;
                rfModel.ViewRate = isInvoicedTransaction ? rfModel.Rate.FormatCurrency() : notAvailableText;
                rfModel.ViewHours = isTimeActivity ? DecimalConverter.Convert(rfModel.Hours) : notAvailableText;
                rfModel.ViewAdjustHours = isTimeActivity && isInvoicedTransaction ? DecimalConverter.Convert(rfModel.AdjustHours) : notAvailableText;
                rfModel.ViewBilledHours = isTimeActivity && isInvoicedTransaction ? DecimalConverter.Convert(rfModel.BilledHours) : notAvailableText;
                rfModel.ViewBalanceHours = isTimeActivity && isInvoicedTransaction ? DecimalConverter.Convert(rfModel.BalanceHours) : notAvailableText;                
            }
        }

        /// <summary>
        /// When the user has sorted, employee name is inserted as the first key unless it is
        /// already present, so rows stay grouped by employee. For example, sorting by Date gives
        /// Name, then Date. When there is no sort at all, the default sort is applied.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if(!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "EmployeeDetails.Name"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Sorts by employee name, then by date, both ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending),
                new SortDescription("Date", ListSortDirection.Ascending)
            };
        }

        /// <summary>
        /// The ribbon view is created once, bound to this view model, and reused on every later
        /// read.
        /// </summary>
        public override ITimeBillingPrimaryFiltersRibbonView PrimaryFiltersView
        {
            get { return _primaryFilterView ?? (_primaryFilterView = new ActivityLogFilterRibbonView(this)); }
        }
        
        public override IReportAdditionalFiltersView AdditionalFiltersView => _additionalFiltersView ?? (_additionalFiltersView = new ActivityLogDetailAdditionalFilters(this));
        public override BaseTimeBillingDataViewProperties DataViewProperties => _dataViewProperties ?? (_dataViewProperties = new ActivityLogDetailDataViewProperties());
        /// <summary>
        /// Casts the lazily created provider to its concrete type to reach the
        /// activity-log-specific members.
        /// </summary>
        public ActivityLogFilterProperties FilterProperties => (ActivityLogFilterProperties)FilterPropertyProvider;
        public override BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider => _filterPropertyProvider ?? (_filterPropertyProvider = new ActivityLogFilterProperties());
    }
}
