/*
 * Builds the rows of the customer slip detail time-billing report and keeps the grid's sorting in
 * step with the chosen subtotal grouping. The constructor copies job, customer, slip status and
 * activity type values from the incoming parameters into the filter properties. GetDataModels
 * restores any stored filter provider and normalises the subtotal choice. It then turns the date
 * range and provider into one filter object, fetches the rows and fills their display strings.
 * GetDataParameters writes the provider and the ribbon's subtotal controls back into the
 * parameters so a later load can read them. OnSorting keeps customer name as the first sort key
 * and rewrites the keys after it when the subtotal mode changes, remembering the last applied mode
 * in _oldSubTotalBy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.ViewModels.Reports;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Utility.Common;
using VALNEVIK.Huxley.RF.Data.Utilities;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Common.ViewModel;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.Data.ViewModels.TimeBilling;
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public class CustomerSlipDetailDataViewModel : BaseTimeBillingDataViewModel
    {
        /// <summary>
        /// Created on first access to PrimaryFiltersView and reused after that.
        /// </summary>
        private CustomerSlipFilterRibbonView _primaryFilterView;
        private CustomerSlipAdditionalFilters _additionalFiltersView;
        /// <summary>
        /// Created on first access to DataViewProperties; holds the subtotal check state and mode
        /// that GetDataModels and OnSorting read.
        /// </summary>
        private TimeBillingDataViewProperties _dataViewProperties;
        /// <summary>
        /// Subtotal mode last applied by OnSorting: empty for none, otherwise "Employee",
        /// "Activity" or "Job". The next call uses it to remove the keys that mode added before
        /// adding the new mode's keys, and to decide whether Date and the trailing keys are
        /// reinserted.
        /// </summary>
        public string _oldSubTotalBy = string.Empty;
        /// <summary>
        /// Backing field of FilterProperties, created lazily there. GetDataModels replaces it with
        /// the provider stored in the report parameters, GetDataParameters saves it, and
        /// GetFiltersParams copies it into the query filter.
        /// </summary>
        private CustomerSlipFilterProperties _filterPropertyProvider;
        /// <summary>
        /// Reading FilterProperties creates the provider on first use, so values set here live in
        /// _filterPropertyProvider until GetDataModels swaps in a stored provider.
        /// </summary>
        public CustomerSlipDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            if (dataParameters != null)
            {
                // JOBS and CUSTOMERS are read with "as", so a value that is not an
                // IEnumerable<int> is skipped and the filter keeps its current value.
                if (dataParameters.ContainsKey("JOBS"))
                {
                    var value = dataParameters["JOBS"] as IEnumerable<int>;
                    if (value != null)
                    {
                        FilterProperties.CustomerSlipFilterGroup.JobFilters = value;
                    }
                }
                if (dataParameters.ContainsKey("CUSTOMERS"))
                {
                    var value = dataParameters["CUSTOMERS"] as IEnumerable<int>;
                    if (value != null)
                    {
                        FilterProperties.CustomersFilter = value;
                    }
                }
                // SLIPSTATUS and ACTIVITYTYPE are unboxed with a direct cast rather than "as", so
                // a stored value that cannot be unboxed to the enum throws InvalidCastException
                // here instead of being skipped.
                if (dataParameters.ContainsKey("SLIPSTATUS"))
                {
                    var value = (SlipStatus)dataParameters["SLIPSTATUS"];
                    FilterProperties.SlipStatus = value;
                }
                if (dataParameters.ContainsKey("ACTIVITYTYPE"))
                {
                    var value = (ActivityType)dataParameters["ACTIVITYTYPE"];
                    FilterProperties.ActivityType = value;
                }
            }
        }
        /// <summary>
        /// Runs the whole load in order: parameter fallback, provider restore, subtotal
        /// normalising, date range, fetch, then per-row formatting.
        /// </summary>
        protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection
                                                                                              dataParameters)
        {
            // When either date is missing, GetDataParameters first writes the current provider and
            // ribbon subtotal values into the report parameters, before they are read back below.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") ||
                !dataParameters.ContainsKey("TODATE"))
            {
                this.GetDataParameters();
            }
            // Swaps in the stored filter provider, or keeps the current one (which the
            // constructor may have filled in) when none is stored.
            _filterPropertyProvider = base.GetReportParameter("FilterPropertyProvider",
                                                                     FilterProperties);
            // Writes the normalised mode back, so a mode left selected while the subtotal box is
            // unchecked becomes None and OnSorting sees one consistent value. For example,
            // unchecked with Job selected gives None.
            TimeBillingDataViewProperties.SubtotalBy = GetSubtotalByGroup();
            // With no stored dates, the range runs from the first of the current month through
            // today by the client's date. For example, on the 17th it covers the 1st to the 17th.
            DateTime fromDate = base.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            DateTime todate = base.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var customerDetails = RFDataViewModelFactory.GetCustomerDetails(GetFiltersParams(fromDate, todate));
            // Formatting runs before the rows are wrapped, so the collection is handed out with
            // every display string already set.
            customerDetails.ForEach(ApplyViewFormats);
            return new ObservableCollection<RFActivityLogBaseDataModel>(customerDetails);
        }

        /// <summary>
        /// The base collects its own parameters first. This override then adds the filter provider,
        /// plus the subtotal combo value and check state when the primary ribbon is a
        /// CustomerSlipFilterRibbonView.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            base.GetDataParameters();
            // Stores the field as it stands rather than going through FilterProperties, so nothing
            // is created here; GetDataModels reads it back under the same key.
            base.SetReportParameter("FilterPropertyProvider", _filterPropertyProvider);
            // Uses the base's PrimaryFiltersRibbonView; when that is null or of another type, the
            // two subtotal keys are left untouched.
            CustomerSlipFilterRibbonView filters = this.PrimaryFiltersRibbonView as CustomerSlipFilterRibbonView;
            if (filters!=null)
            {
                
                base.SetReportParameter("SUBTOTALBY", filters.cmbSubtotalBy.SelectedValue);
                base.SetReportParameter("SUBTOTALBYGROUP", filters.chkSubtotalby.IsChecked);
            }
            return this.DataParameters;
        }

        /// <summary>
        /// Dates always go in; the other criteria are copied only when a provider exists, otherwise
        /// they keep the filter's defaults.
        /// </summary>
        private RptTimeBillingFilters GetFiltersParams(DateTime fromDate, DateTime toDate)
        {
            var filter = new RptTimeBillingFilters
            {
                FromDate = fromDate,
                ToDate = toDate
            };
            if (_filterPropertyProvider != null)
            {
                // Empty amount bounds become 0 through GetValueOrDefault, so no "from" amount
                // yields FromAmount 0.
                filter.FromAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.GetValueOrDefault();
                filter.ToAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.GetValueOrDefault();
                filter.Notes = _filterPropertyProvider.TimeBillingFilterGroup.SlipNotesFilter;
                filter.FromId = _filterPropertyProvider.TimeBillingFilterGroup.IDFromFilter;
                filter.ToId = _filterPropertyProvider.TimeBillingFilterGroup.IDToFilter;
                filter.CardId = _filterPropertyProvider.CustomersFilter;
                filter.CustomList1 = _filterPropertyProvider.CardFilterGroup.CustomListDesc1;
                filter.CustomList2 = _filterPropertyProvider.CardFilterGroup.CustomListDesc2;
                filter.CustomList3 = _filterPropertyProvider.CardFilterGroup.CustomListDesc3;
                filter.JobId = _filterPropertyProvider.CustomerSlipFilterGroup.JobFilters;
                filter.ActivitySlipStatus = _filterPropertyProvider.SlipStatus;
                filter.ActivityType = _filterPropertyProvider.ActivityType;
                
            }
            return filter;
        }

        /// <summary>
        /// Fills the View* display strings of one row. Cost and profit columns need an
        /// Activity-type row, quantity and amount columns need an Open row, and the adjust, billed
        /// and balance hours need both; every other case shows the localised not-available text.
        /// </summary>
        private static void ApplyViewFormats(RFActivityLogBaseDataModel model)
        {
            var isActivityType = model.ActivityType == ActivityType.Activity;
            var isOpen = model.ActivityStatus == ActivityStatus.Open;


            // A conditional evaluates only the chosen branch, so EmployeeDetails is read only for
            // Activity-type rows.
            model.ViewUnitCost = isActivityType ? model.EmployeeDetails.CostPerHour.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewEstCost = isActivityType ? model.EstCost.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewEstProfit = isActivityType
                                      ? model.EstProfit.FormatCurrency()
                                      : RFStrings.Report_Text_NotAvailable;
            model.ViewAdjustNo = isOpen
                                     ? DecimalConverter.Convert(model.AdjustNo)
                                     : RFStrings.Report_Text_NotAvailable;
            model.ViewBillableNo = isOpen
                                       ? DecimalConverter.Convert(model.BillableNo)
                                       : RFStrings.Report_Text_NotAvailable;
            model.ViewBilledNo = isOpen
                                     ? DecimalConverter.Convert(model.BilledNo)
                                     : RFStrings.Report_Text_NotAvailable;
            model.ViewBalanceNo = isOpen
                                      ? DecimalConverter.Convert(model.BalanceNo)
                                      : RFStrings.Report_Text_NotAvailable;
            model.ViewAmount = isOpen ? model.Amount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewAdjustAmount = isOpen ? model.AdjustAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewBillableAmount = isOpen ? model.BillableAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewBilledAmount = isOpen ? model.BilledAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewBalanceAmount = isOpen ? model.BalanceAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;

            // JobDetails is read for every row. Percent complete shows only when JobStatus is true
            // and is blank rather than not-available otherwise.
            model.ViewPerComplete = model.JobDetails.JobStatus ? PercentageConverter.Convert(model.JobDetails.PerComplete) : string.Empty;
            
            model.ViewRate = isOpen ? model.Rate.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            // Plain hours need only the Activity type, while the three below also need Open; & on
            // two bools gives the same result as && without short-circuiting. For example, an
            // Activity row that is not Open shows its hours but not-available for adjust, billed
            // and balance hours.
            model.ViewHours = isActivityType ? DecimalConverter.Convert(model.Hours) : RFStrings.Report_Text_NotAvailable;
            model.ViewAdjustHours = isActivityType & isOpen
                                        ? DecimalConverter.Convert(model.AdjustHours)
                                        : RFStrings.Report_Text_NotAvailable;
            model.ViewBilledHours = isActivityType & isOpen
                                        ? DecimalConverter.Convert(model.BilledHours)
                                        : RFStrings.Report_Text_NotAvailable;
            model.ViewBalanceHours = isActivityType & isOpen
                                         ? DecimalConverter.Convert(model.BalanceHours)
                                         : RFStrings.Report_Text_NotAvailable;
        }

        /// <summary>
        /// Maps the stored mode to the effective one: None when the subtotal box is unchecked, the
        /// stored value when it is Employee, Job or Activity, and None for anything else.
        /// </summary>
        private SubtotalBy GetSubtotalByGroup()
        {
            
            if (!TimeBillingDataViewProperties.IsSubtotalByChecked)
            {
                return SubtotalBy.None;
            }

            if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Employee)
            {
                return SubtotalBy.Employee;
            }
            else if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Job)
            {
                return SubtotalBy.Job;
            }
            else if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Activity)
            {
                return SubtotalBy.Activity;
            }
            return SubtotalBy.None;
        }

        /// <summary>
        /// Keys are matched two ways. Any on PropertyName finds a key by name in either direction,
        /// while Contains and Remove compare whole SortDescription values, so they hit only the
        /// ascending key built here and leave a descending key of the same name in place.
        /// </summary>
        protected override void OnSorting()
        {
            SortDescriptionCollection sorting = this.DataCollectionView.SortDescriptions;
            // An empty list gets the base default instead and skips all mode logic, so
            // _oldSubTotalBy stays unchanged.
            if (sorting.Count == 0)
            {
                this.DefaultSortingWhenNoSorting();
                return;
            }
            // Customer name is put in front only when no key on it exists; a customer-name key the
            // user moved elsewhere keeps its place.
            if (!sorting.Any(s => s.PropertyName == "CustomerDetails.Name"))
            {
                sorting.Insert(0, new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending));
            }
            var cardIdSorting = new SortDescription("EmployeeDetails.CardID", ListSortDirection.Ascending);
            // The previous mode's keys are removed first, then the new mode's key goes to index 1
            // and Date and a third key go to indexes 2 and 3. Example: from the default [Name,
            // Date, CardID] with no previous mode and Employee chosen, dropping CardID gives
            // [Name, Date]. EmployeeDetails.Name at 1 gives [Name, EmpName, Date], and Activity at
            // 3 ends it as [Name, EmpName, Date, Activity].
            if (this.TimeBillingDataViewProperties.IsSubtotalByChecked)
            {
                var dateSorting = new SortDescription("Date", ListSortDirection.Ascending);
                // Card ID belongs only to the ungrouped layout, so it is dropped when grouping is
                // first turned on.
                if (_oldSubTotalBy == string.Empty)
                {
                    sorting.Remove(cardIdSorting);                    
                }
                if (this.TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Employee)
                {
                    var activitySorting = new SortDescription("Activity", ListSortDirection.Ascending);
                    // Switching from another mode removes that mode's keys, including the employee
                    // name, which is re-added at index 1 just below so it sits right after
                    // customer name.
                    if (_oldSubTotalBy.Equals("Activity"))
                    {
                        sorting.Remove(activitySorting);
                        var employeeSorting = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
                        sorting.Remove(employeeSorting);
                    }
                    else if (_oldSubTotalBy.Equals("Job"))
                    {
                        var jobSorting = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
                        sorting.Remove(jobSorting);
                        var employeeSorting = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
                        sorting.Remove(employeeSorting);

                    }
                    if (!sorting.Any(s => s.PropertyName == "EmployeeDetails.Name"))
                    {
                        sorting.Insert(1, new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
                    }

                    // When the ascending Date is present, the name check inside fails, so in
                    // effect Date is inserted only on the first pass after a mode change. While
                    // the mode stays the same, a Date key the user removed is not put back; the
                    // Activity key below follows the same pattern.
                    if (sorting.Contains(dateSorting) || _oldSubTotalBy!="Employee")
                    {
                        if (!sorting.Any(s => s.PropertyName == "Date"))
                        {
                            sorting.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
                        }
                    }
                    if (sorting.Contains(activitySorting) || _oldSubTotalBy!="Employee")
                    {
                        if (!sorting.Any(s => s.PropertyName == "Activity"))
                        {
                            sorting.Insert(3, new SortDescription("Activity", ListSortDirection.Ascending));
                        }
                    }
                    _oldSubTotalBy = "Employee";
                }
                else if (this.TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Activity)
                {
                    var employeeSorting = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
                    // Leaving Employee removes the employee name and Activity keys; Activity is
                    // then re-added at index 1, so it moves to directly after customer name.
                    if (_oldSubTotalBy == "Employee")
                    {
                        sorting.Remove(employeeSorting);
                        var activitySorting = new SortDescription("Activity", ListSortDirection.Ascending);
                        sorting.Remove(activitySorting);
                    }
                    else if (_oldSubTotalBy == "Job")
                    {
                        var jobSorting = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
                        sorting.Remove(jobSorting);
                        sorting.Remove(employeeSorting);
                    }
                    
                    if (!sorting.Any(s => s.PropertyName == "Activity"))
                    {
                        sorting.Insert(1, new SortDescription("Activity", ListSortDirection.Ascending));
                    }
                    // As in the Employee branch, Date and then the employee name are added only
                    // when switching into this mode.
                    if (sorting.Contains(dateSorting) || _oldSubTotalBy!="Activity")
                    {
                        if (!sorting.Any(s => s.PropertyName == "Date"))
                        {
                            sorting.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
                        }
                    }
                    if (sorting.Contains(employeeSorting) || _oldSubTotalBy!="Activity")
                    {
                        if (!sorting.Any(s => s.PropertyName == "EmployeeDetails.Name"))
                        {
                            sorting.Insert(3, new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
                        }
                    }
                    _oldSubTotalBy = "Activity";
                }
                else if (this.TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Job)
                {
                    var employeeSorting = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
                    if (_oldSubTotalBy == "Employee")
                    {
                        sorting.Remove(employeeSorting);
                        var activitySorting = new SortDescription("Activity", ListSortDirection.Ascending);
                        sorting.Remove(activitySorting);
                    }
                    else if (_oldSubTotalBy == "Activity")
                    {
                        var activitySorting = new SortDescription("Activity", ListSortDirection.Ascending);
                        sorting.Remove(activitySorting);

                        sorting.Remove(employeeSorting);

                    }

                    // Job number becomes the second key; Date and the employee name are added at 2
                    // and 3 only when switching into Job.
                    if (!sorting.Any(s => s.PropertyName == "JobDetails.JobNo"))
                    {
                        sorting.Insert(1, new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending));
                    }
                    if (sorting.Contains(dateSorting) || _oldSubTotalBy!="Job")
                    {
                        if (!sorting.Any(s => s.PropertyName == "Date"))
                        {
                            sorting.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
                        }
                    }
                    if (sorting.Contains(employeeSorting) || _oldSubTotalBy!="Job")
                    {
                        if (!sorting.Any(s => s.PropertyName == "EmployeeDetails.Name"))
                        {
                            sorting.Insert(3, new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
                        }
                    }
                    _oldSubTotalBy = "Job";
                }
                else
                {
                    // Checked with no recognised mode: only Date and card ID are ensured, at
                    // indexes 1 and 2, and _oldSubTotalBy is left as it was.
                    if (!sorting.Any(s => s.PropertyName == "Date"))
                    {
                        sorting.Insert(1, new SortDescription("Date", ListSortDirection.Ascending));
                    }
                    if (!sorting.Any(s => s.PropertyName == "EmployeeDetails.CardID"))
                    {
                        sorting.Insert(2, new SortDescription("EmployeeDetails.CardID", ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                if (!sorting.Contains(cardIdSorting))
                {
                    sorting.Remove(cardIdSorting);
                }
                // Restores the order [customer name, Date, card ID] and then drops the previous
                // mode's keys. Example: from [Name, EmpName, Date, Activity] after Employee, the
                // ascending Date at 2 is removed and reinserted at 1, giving [Name, Date, EmpName,
                // Activity]. Card ID goes to 2, giving [Name, Date, CardID, EmpName, Activity],
                // and removing the Employee keys leaves [Name, Date, CardID].
                var dateSorting = new SortDescription("Date", ListSortDirection.Ascending);
                if (sorting.Contains(dateSorting) || (_oldSubTotalBy != string.Empty))
                {
                    // IndexOf returns -1 when the ascending Date is absent, and removing an absent
                    // value does nothing, so this only moves an ascending Date that sits away from
                    // index 1.
                    if (sorting.IndexOf(dateSorting) != 1)
                    {
                        sorting.Remove(dateSorting);
                    }
                    if (!sorting.Any(s => s.PropertyName == "Date"))
                    {
                        sorting.Insert(1, new SortDescription("Date", ListSortDirection.Ascending));
                    }
                }
                if (sorting.Contains(cardIdSorting) || (_oldSubTotalBy != string.Empty))
                {                    
                    if (!sorting.Any(s => s.PropertyName == "EmployeeDetails.CardID"))
                    {
                        sorting.Insert(2, new SortDescription("EmployeeDetails.CardID", ListSortDirection.Ascending));
                    }
                }
                // Clearing _oldSubTotalBy means the next checked pass treats grouping as newly
                // turned on and drops card ID again.
                if (_oldSubTotalBy == "Employee")
                {
                    var employeeSorting = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
                    sorting.Remove(employeeSorting);
                    var activitySorting = new SortDescription("Activity", ListSortDirection.Ascending);
                    sorting.Remove(activitySorting);
                    _oldSubTotalBy = string.Empty;
                }
                else if (_oldSubTotalBy == "Activity")
                {                    
                    var activitySorting = new SortDescription("Activity", ListSortDirection.Ascending);
                    sorting.Remove(activitySorting);
                    var employeeSorting = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
                    sorting.Remove(employeeSorting);
                    _oldSubTotalBy = string.Empty;
                }
                else if (_oldSubTotalBy == "Job")
                {
                    var jobSorting = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
                    sorting.Remove(jobSorting);
                    var employeeSorting = new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending);
                    sorting.Remove(employeeSorting);
                    _oldSubTotalBy = string.Empty;
                }
            }
        }
        /// <summary>
        /// Same three keys the unchecked branch of OnSorting rebuilds, so leaving grouping returns
        /// the grid to this order.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {            
            return new SortDescriptionCollection{new SortDescription("CustomerDetails.Name",ListSortDirection.Ascending),
                                                 new SortDescription("Date",ListSortDirection.Ascending),
                                                 new SortDescription("EmployeeDetails.CardID",ListSortDirection.Ascending)
                                                };
        }

        public override ITimeBillingPrimaryFiltersRibbonView PrimaryFiltersView
        {
            // Created on first read with this view model passed in, then reused.
            get { return this._primaryFilterView ?? (_primaryFilterView = new CustomerSlipFilterRibbonView(this)); }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return this._additionalFiltersView ?? (_additionalFiltersView = new CustomerSlipAdditionalFilters(this)); }
        }

        public override BaseTimeBillingDataViewProperties DataViewProperties
        {
            get { return _dataViewProperties ?? (_dataViewProperties = new TimeBillingDataViewProperties()); }
        }

        /// <summary>
        /// The cast holds because this class's DataViewProperties getter creates only a
        /// TimeBillingDataViewProperties.
        /// </summary>
        private TimeBillingDataViewProperties TimeBillingDataViewProperties
        {
            get { return (TimeBillingDataViewProperties)this.DataViewProperties; }
        }

        public override BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider
        {
            get { return this.FilterProperties; }
        }

        /// <summary>
        /// Created lazily while the field is empty; once GetDataModels stores the provider read
        /// from the report parameters, this returns that object instead, and FilterPropertyProvider
        /// returns the same instance.
        /// </summary>
        public CustomerSlipFilterProperties FilterProperties
        {
            get { return this._filterPropertyProvider ?? (_filterPropertyProvider = new CustomerSlipFilterProperties()); }
        }
    }
}
