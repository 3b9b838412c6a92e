/*
 * Builds a job-slip detail report over activity-log records: filter choices are collected into a
 * time-billing filter set, rows are fetched for that date range, job list, slip status and
 * activity type, and display strings are set on each row. The ribbon filter view, once created,
 * overrides stored report parameters for activity type, slip status, jobs and subtotal grouping;
 * otherwise the stored parameters and their defaults apply. Sorting keeps the job number as the
 * leading key, then the chosen subtotal key, then date. Two companion classes hold the
 * serializable subtotal-by-group flag and the job, activity and status pre-filters that narrow
 * rows by job.
 */
#region Using Statements
using System;
using System.Linq;
using System.Data;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.Utilities;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;

using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.RF.Core.Services.Data;

using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
#endregion

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public class JobSlipDetailDataViewModel : ReportDataViewModel<RFActivityLogBaseDataModel> 
    {

        #region Constants & Fields

        /// <summary>
        /// Used both as the serialization key and as the property-change name for the
        /// subtotal-by-group flag in JobSlipDataViewProperties.
        /// </summary>
        public const string SUBTOTAL_BY_GROUP = "SubtotalByGroup";
        ReportDateRangeFilter _dateRangeFilter;
        /// <summary>
        /// Read directly in filtering and sorting so those paths don't create the ribbon; until
        /// PrimaryFiltersRibbonView is first read it stays null and the parameter-based branches
        /// run.
        /// </summary>
        public IRibbonControl _primaryFilterView;
        JobSlipDataViewProperties _dataViewProperties;
        JobSlipFilterProperties _filterProperties;
        public string oldSubTotalBy = string.Empty;
        public const string PRINT_CARD_TOTALS = "PrintCardTotals";

        private IReportPreFiltersView _preFilters;
        #endregion

        #region Constructor
        
        public JobSlipDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams)
            : base(context, saleParams)
        {
        }
        
        #endregion

        #region Overriden Methods for DataViewModel
        
        /// <summary>
        /// Fetches the rows for the current filters, fills each row's display strings, then wraps
        /// the list for binding.
        /// </summary>
        protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            RptTimeBillingFilters filters = GetFiltering(dataParameters);
            
            // The subtotal choice in the filter set is not passed here; it only sets
            // SubtotalByGroup as a side effect of GetFiltering.
            var jobsDetailDataModel = RFDataViewModelFactory.GetJobDetail(filters.FromDate, filters.ToDate, filters.JobId, filters.ActivitySlipStatus, filters.ActivityType);

            jobsDetailDataModel.ForEach(ApplyViewFormats);
            
            return new ObservableCollection<RFActivityLogBaseDataModel>(jobsDetailDataModel);
        }

        /// <summary>
        /// Only hour-based activities have meaningful cost, profit and hour figures; for any other
        /// activity type all seven display strings become the not-available text, e.g. a non-hours
        /// row shows that text under unit cost, estimated cost and every hours column.
        /// </summary>
        private void ApplyViewFormats(RFActivityLogBaseDataModel model)
        {
            var showData = model.ActivityType == ActivityType.Hours;
            model.ViewUnitCost = showData ? model.EmployeeDetails.CostPerHour.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewEstCost = showData ? model.EstCost.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewEstProfit = showData ? model.EstProfit.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            
            model.ViewHours = showData ? DecimalConverter.Convert(model.Hours) : RFStrings.Report_Text_NotAvailable;
            model.ViewAdjustHours = showData ? DecimalConverter.Convert(model.AdjustHours) : RFStrings.Report_Text_NotAvailable;
            model.ViewBilledHours = showData ? DecimalConverter.Convert(model.BilledHours) : RFStrings.Report_Text_NotAvailable;
            model.ViewBalanceHours = showData ? DecimalConverter.Convert(model.BalanceHours) : RFStrings.Report_Text_NotAvailable;
        }

        /// <summary>
        /// When the passed collection is null or lacks any of the seven keys, GetDataParameters is
        /// called, which writes the current date range, job selection and ribbon choices through
        /// SetReportParameter. Each value is then read with GetReportParameter and a default: first
        /// day of this month to today, both activity types, both slip statuses, no subtotal.
        /// </summary>
        protected RptTimeBillingFilters GetFiltering(RFDataParameterCollection dataParameters)
        {
            if ((dataParameters == null ||
               (!dataParameters.ContainsKey(ReportConstants.PARAM_FROM_DATE)
                || !dataParameters.ContainsKey(ReportConstants.PARAM_TO_DATE)
                || !dataParameters.ContainsKey(ReportConstants.PARAM_ACTIVITY_TYPE)
                || !dataParameters.ContainsKey(ReportConstants.PARAM_SLIP_STATUS)
                || !dataParameters.ContainsKey(ReportConstants.PARAM_SUBTOTALBY)
                || !dataParameters.ContainsKey(ReportConstants.PARAM_SUBTOTALBYGROUP)
                || !dataParameters.ContainsKey("SELECTEDJOBS"))))
            {
                dataParameters = GetDataParameters();
            }

            var fromDate = GetReportParameter(ReportConstants.PARAM_FROM_DATE, DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter(ReportConstants.PARAM_TO_DATE, DateUtility.TodayForClient());
            var groupMethod = GetReportParameter(ReportConstants.PARAM_ACTIVITY_TYPE, ActivityType.Both);
            var isSubtotalByGroup = GetReportParameter(ReportConstants.PARAM_SUBTOTALBYGROUP, false);
            var subTotalBy = GetReportParameter(ReportConstants.PARAM_SUBTOTALBY, SubtotalBy.None);
            var slipStatus = GetReportParameter(ReportConstants.PARAM_SLIP_STATUS, SlipStatus.Both);
            var jobIds = GetReportParameter<IEnumerable<int>>("SELECTEDJOBS");

            var filters = new RptTimeBillingFilters
            {
                FromDate = fromDate,
                ToDate = toDate,
                JobId = jobIds,
            };


            // Once the ribbon exists its controls take precedence over the stored activity type,
            // slip status and subtotal parameters, and the jobs come from FilterPropertyProvider
            // rather than the parameter read above.
            if (_primaryFilterView is JobSlipFilterRibbonView)
            {
                var jobSlipFilterRibbonView = (_primaryFilterView as JobSlipFilterRibbonView);

                filters.ActivityType = jobSlipFilterRibbonView.cmbActivityType.SelectedValue;
                filters.ActivitySlipStatus = jobSlipFilterRibbonView.cmbSlipStatus.SelectedValue;
                filters.JobId = FilterPropertyProvider.JobsFilter;

                // A subtotal applies only when the checkbox is checked and the combo holds Job,
                // Activity or Staff; an unchecked box or any other combo value gives None for both
                // the filter and SubtotalByGroup.
                if (jobSlipFilterRibbonView.chkSubtotalby.IsChecked.GetValueOrDefault() &&
                    jobSlipFilterRibbonView.cmbSubtotalBy.SelectedValue == SubtotalBy.Job)
                {
                    filters.SubTotalType = SubtotalBy.Job;
                    SubtotalByGroup = SubtotalBy.Job;
                }
                else if (jobSlipFilterRibbonView.chkSubtotalby.IsChecked.GetValueOrDefault() &&
                         jobSlipFilterRibbonView.cmbSubtotalBy.SelectedValue == SubtotalBy.Activity)
                {
                    filters.SubTotalType = SubtotalBy.Activity;
                    SubtotalByGroup = SubtotalBy.Activity;
                }
                else if (jobSlipFilterRibbonView.chkSubtotalby.IsChecked.GetValueOrDefault() &&
                         jobSlipFilterRibbonView.cmbSubtotalBy.SelectedValue == SubtotalBy.Staff)
                {
                    filters.SubTotalType = SubtotalBy.Staff;
                    SubtotalByGroup = SubtotalBy.Staff;
                }
                else
                {
                    filters.SubTotalType = SubtotalBy.None;
                    SubtotalByGroup = SubtotalBy.None;
                }
            }
            else
            {
                // Without the ribbon, the stored subtotal type is used only if the stored group
                // flag is true, e.g. flag false with Staff stored still gives None.
                filters.SubTotalType = isSubtotalByGroup
                                        ? subTotalBy
                                        : SubtotalBy.None;
                SubtotalByGroup = isSubtotalByGroup
                                    ? subTotalBy
                                    : SubtotalBy.None;

                filters.ActivityType = groupMethod;
                filters.ActivitySlipStatus = slipStatus;
            }

            return filters;
        }

        /// <summary>
        /// Removes one existing sort on each of Activity, staff name and customer name, makes sure
        /// Date is present, then inserts the current subtotal key at index 0 so it sorts first.
        /// Example: sorts [Amount] with Staff subtotal become [Date, Amount] and then
        /// [EmployeeDetails.Name, Date, Amount].
        /// </summary>
        public virtual void ReapplySorting()
        {
            if (DataCollectionView.SortDescriptions.Any())
            {
                if (DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Activity"))
                {
                    // Each Remove(First(...)) drops only the first matching description.
                    DataCollectionView.SortDescriptions.Remove(
                        DataCollectionView.SortDescriptions.First(s => s.PropertyName == "Activity"));
                }

                if (DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "EmployeeDetails.Name"))
                {
                    DataCollectionView.SortDescriptions.Remove(
                        DataCollectionView.SortDescriptions.First(s => s.PropertyName == "EmployeeDetails.Name"));
                }

                if (DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CustomerDetails.Name"))
                {
                    DataCollectionView.SortDescriptions.Remove(
                        DataCollectionView.SortDescriptions.First(s => s.PropertyName == "CustomerDetails.Name"));
                }

                // Date is inserted only if absent, so an existing Date sort keeps its position and
                // direction.
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Date"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Date", ListSortDirection.Ascending));
                }

                if (_primaryFilterView is JobSlipFilterRibbonView)
                {
                    var filter = _primaryFilterView as JobSlipFilterRibbonView;

                    // With the checkbox unchecked or no ribbon yet, the stale subtotal keys are
                    // removed and none is put back.
                    if (filter.chkSubtotalby.IsChecked.GetValueOrDefault())
                    {
                        if (filter.cmbSubtotalBy.SelectedValue == SubtotalBy.Activity)
                        {
                            if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Activity"))
                            {
                                DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Activity", ListSortDirection.Ascending));
                            }
                        }
                    
                        if (filter.cmbSubtotalBy.SelectedValue == SubtotalBy.Staff)
                        {
                            if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "EmployeeDetails.Name"))
                            {
                                DataCollectionView.SortDescriptions.Insert(0, new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
                            }
                        }

                        if (filter.cmbSubtotalBy.SelectedValue == SubtotalBy.Job)
                        {
                            if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CustomerDetails.Name"))
                            {
                                DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending));
                            }
                        }
                    }
               }
            }else
            {
                // An empty sort list is handed to the default-sorting routine instead of being
                // rebuilt here.
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Moves the job-number sort to the front, removing one existing copy first so it isn't
        /// listed twice; this keeps rows grouped by job whatever other sorts the user adds.
        /// </summary>
        protected virtual void ApplyJobHeaderSubtotalSorting()
        {
            if (DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "JobSlipDetailGroup.JobNo"))
            {
                DataCollectionView.SortDescriptions.Remove(
                    DataCollectionView.SortDescriptions.First(s => s.PropertyName == "JobSlipDetailGroup.JobNo"));
            }

            DataCollectionView.SortDescriptions.Insert(0, new SortDescription("JobSlipDetailGroup.JobNo", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Each regenerated collection gets the job-number key back in first place.
        /// </summary>
        protected override void OnDataCollectionRegenerated()
        {
            ApplyJobHeaderSubtotalSorting();
        }

        /// <summary>
        /// After a user sort, a non-empty list has job number forced back to the front; an empty
        /// list falls back to the default sorting.
        /// </summary>
        protected override void OnSorting()
        {
            if(DataCollectionView.SortDescriptions.Any())
            {
                ApplyJobHeaderSubtotalSorting();
            }else
            {
                DefaultSortingWhenNoSorting();
            } 
        }

        /// <summary>
        /// Builds job number, then the subtotal key if the ribbon's checkbox is checked, then date.
        /// Example: Activity checked gives [JobSlipDetailGroup.JobNo, Activity, Date]; unchecked or
        /// no ribbon gives [JobSlipDetailGroup.JobNo, Date].
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var sortDescriptionCollection = new SortDescriptionCollection();
            sortDescriptionCollection.Add(new SortDescription("JobSlipDetailGroup.JobNo", ListSortDirection.Ascending));

            if (_primaryFilterView is JobSlipFilterRibbonView)
            {
                var filter = _primaryFilterView as JobSlipFilterRibbonView;

                if (filter.chkSubtotalby.IsChecked.GetValueOrDefault())
                {
                    if (filter.cmbSubtotalBy.SelectedValue == SubtotalBy.Activity)
                    {
                        sortDescriptionCollection.Add(new SortDescription("Activity", ListSortDirection.Ascending));
                    }
                    
                    if (filter.cmbSubtotalBy.SelectedValue == SubtotalBy.Staff)
                    {
                        sortDescriptionCollection.Add(new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
                    }

                    if (filter.cmbSubtotalBy.SelectedValue == SubtotalBy.Job)
                    {
                        sortDescriptionCollection.Add(new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending));
                    }
                }
            }

            sortDescriptionCollection.Add(new SortDescription("Date", ListSortDirection.Ascending));

            return sortDescriptionCollection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set as a side effect of GetFiltering, so it reflects the subtotal choice of the last
        /// data load.
        /// </summary>
        public SubtotalBy SubtotalByGroup { get; set; }

        /// <summary>
        /// Reading either date creates the date-range filter if it doesn't exist yet.
        /// </summary>
        public DateTime? StartDate { get { return DateRangeFilter.From; } }
        public DateTime? EndDate { get { return DateRangeFilter.To; } }

        /// <summary>
        /// Writes the date range and job selection into the report parameters on every call; the
        /// four ribbon-driven values are written only once the ribbon has been created, otherwise
        /// the previously stored values remain.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter(ReportConstants.PARAM_FROM_DATE, StartDate);
            SetReportParameter(ReportConstants.PARAM_TO_DATE, EndDate);
            SetReportParameter("SELECTEDJOBS", FilterPropertyProvider.JobsFilter);

            if (PrimaryFiltersRibbonView is JobSlipFilterRibbonView)
            {
                var jobSlipFilterRibbonView = (PrimaryFiltersRibbonView as JobSlipFilterRibbonView);

                SetReportParameter(ReportConstants.PARAM_ACTIVITY_TYPE, jobSlipFilterRibbonView.SelectedType);
                SetReportParameter(ReportConstants.PARAM_SLIP_STATUS, jobSlipFilterRibbonView.SelectedSlipStatus);
                SetReportParameter(ReportConstants.PARAM_SUBTOTALBY, jobSlipFilterRibbonView.cmbSubtotalBy.SelectedValue);
                // IsChecked is a nullable bool and is stored as it is, so an indeterminate
                // checkbox stores null rather than false.
                SetReportParameter(ReportConstants.PARAM_SUBTOTALBYGROUP, jobSlipFilterRibbonView.chkSubtotalby.IsChecked);
            }

            return DataParameters;
        }

        #endregion
        
        #region Filter Views

        public override IRibbonControl DateRangeFilterView { get { return DateRangeFilter; } }
        

        /// <summary>
        /// Created once on first access, starting from any stored from and to dates, or the first
        /// day of the current month to today.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if (_dateRangeFilter == null)
                {
                    var defaultFromDate = GetReportParameter(ReportConstants.PARAM_FROM_DATE, DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var defaultToDate = GetReportParameter(ReportConstants.PARAM_TO_DATE, DateUtility.TodayForClient());

                    _dateRangeFilter = new ReportDateRangeFilter(this);
                    _dateRangeFilter.InitialiseDateRanges(defaultFromDate, defaultToDate, PresumeReportIsSampling);
                }

                return _dateRangeFilter;
            }
        }
        

        /// <summary>
        /// Creating the ribbon here is what switches GetFiltering and the sort methods over to the
        /// ribbon-driven branches.
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                    _primaryFilterView = new JobSlipFilterRibbonView(this);
                return _primaryFilterView;
            }
        }

        /// <summary>
        /// The job, activity and status pre-filters are cleared before the base reset runs.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #endregion

        #region Filter Properties Extension

        public override ReportFilterProperties<RFActivityLogBaseDataModel> BaseFilterProperties
        {
            get { return FilterPropertyProvider; }
        }

        public override ReportDataViewProperties<RFActivityLogBaseDataModel> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }

        /// <summary>
        /// Created on first access and kept for the life of this view model.
        /// </summary>
        public JobSlipDataViewProperties DataViewProperties
        {
            get { return _dataViewProperties ?? (_dataViewProperties = new JobSlipDataViewProperties()); }
        }

        protected internal JobSlipDetailDataViewModel() { }

        /// <summary>
        /// Created on first access with the job selection taken from the stored parameter, null
        /// meaning no job restriction; the setter replaces it outright.
        /// </summary>
        public JobSlipFilterProperties FilterPropertyProvider
        {
            get
            {
                return _filterProperties ?? (_filterProperties = new JobSlipFilterProperties
                {
                    JobsFilter = GetReportParameter<IEnumerable<int>>("SELECTEDJOBS", null)
                });
            }
            set { _filterProperties = value; }
        }

        #endregion

        #region IReportDataViewModel Implementation

        /// <summary>
        /// Created on first access as a date range with a job combo; SetReportPreFiltersView can
        /// replace it, and setting null causes a new default on the next read.
        /// </summary>
        public override IReportPreFiltersView ReportPreFiltersView
        {
            get { return _preFilters ?? (_preFilters = new ReportDateRangeWithJobCombo(this)); }
        }

        public void SetReportPreFiltersView(IReportPreFiltersView value)
        {
            _preFilters = value;
        }

        #endregion
    }

    [Serializable]
    public class JobSlipDataViewProperties : ReportDataViewProperties<RFActivityLogBaseDataModel>, ISerializable
    {
        /// <summary>
        /// Backing field so the setter can raise a change only when the value actually differs.
        /// </summary>
        private bool _subtotalByGroup;

        public JobSlipDataViewProperties()
        { }

        /// <summary>
        /// Besides the base reset, clears the subtotal flag, which also makes HasFilters false.
        /// </summary>
        public override void ResetFilters()
        {
            base.ResetFilters();
            SubtotalByGroup = false;
        }

        /// <summary>
        /// Deserialization restores only the subtotal flag; GetValue throws a
        /// SerializationException if the key is missing from the stream.
        /// </summary>
        public JobSlipDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            this.SubtotalByGroup = (bool)oInfo.GetValue(JobSlipDetailDataViewModel.SUBTOTAL_BY_GROUP, typeof(bool));
        }

        /// <summary>
        /// Writes only the subtotal flag, under the same key the deserialization constructor reads.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue(JobSlipDetailDataViewModel.SUBTOTAL_BY_GROUP, SubtotalByGroup);
        }

        /// <summary>
        /// Counts as filtered only while subtotalling by group is on; base filter state is not
        /// consulted here.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return SubtotalByGroup;
            }
        }

        public bool SubtotalByGroup
        {
            get { return _subtotalByGroup; }
            set
            {
                if (_subtotalByGroup != value)
                {
                    _subtotalByGroup = value;
                    RaisePropertyChangedEvent(JobSlipDetailDataViewModel.SUBTOTAL_BY_GROUP, value);
                }
            }
        }
    }

    [Serializable]
    public class JobSlipFilterProperties : ReportFilterProperties<RFActivityLogBaseDataModel>
    {
        /// <summary>
        /// The constructor and ResetFilters set identical defaults: no job restriction, both
        /// activity types, both slip statuses.
        /// </summary>
        public JobSlipFilterProperties()
        {
            JobsFilter = null;
            ActivityType = ActivityType.Both;
            SlipStatus = SlipStatus.Both;
        }

        public override void ResetFilters()
        {
            JobsFilter = null;
            ActivityType = ActivityType.Both;
            SlipStatus = SlipStatus.Both;
        }

        /// <summary>
        /// Starts from an always-true predicate and adds a job-membership test only when a job list
        /// is set. A non-null empty list lets no row through, while null lets every row through;
        /// activity type and slip status are not applied here.
        /// </summary>
        protected override Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFActivityLogBaseDataModel, bool>> pred = PredicateBuilder.True<RFActivityLogBaseDataModel>();

            if (JobsFilter != null)
            {
                pred = pred.And(t => JobsFilter.Contains(t.JobDetails.Job.Value));
            }

            return pred;
        }

        /// <summary>
        /// Activity type and slip status are marked as pre-filters and are not part of the
        /// predicate from BuildFilters.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.PreFilter)]
        public ActivityType ActivityType { get; set; }

        [ReportFilterProperty(ReportFilterType.PreFilter)]
        public SlipStatus SlipStatus { get; set; }
        
        [ReportFilterProperty(ReportFilterType.PreFilter)]
        public IEnumerable<int> JobsFilter { get; set; }
        
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true when a non-empty job list is set, or
        /// whenever the base reports filters; an empty list counts as no job filter here.
        /// </summary>
        public override bool HasFilters
        {
            get 
            {
                return JobsFilter != null && JobsFilter.Count() > 0
                    || base.HasFilters;
            }
        }
   }
}
