/*
 * Builds the employee slip detail report for the time billing screens. It reads saved report
 * parameters and pushes them into the primary filter ribbon. It then fetches activity log rows for
 * a date range through the data view model factory and fills each row's display strings.
 * GetDataModels drives a load: it falls back to GetDataParameters when the from or to date is
 * missing, and GetTimeBillingFiltersParams turns the stored filter properties and ribbon
 * selections into the query object. The filter ribbon, additional filters, view properties and
 * filter property provider are created on first access and cached in private fields. OnSorting
 * keeps the grid's sort list in line with the chosen subtotal mode, and uses _oldSubTotalBy to
 * remember which mode's sorts it last added so they can be removed on a switch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.Presentation.API.Services;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    /// <summary>
    /// EmployeeSlipDetailDataViewModel
    /// </summary>
    public class EmployeeSlipDetailDataViewModel : BaseTimeBillingDataViewModel
    {
        /// <summary>
        /// Ribbon created on the first read of PrimaryFiltersView; GetTimeBillingFiltersParams
        /// reads ribbon selections only once this is set.
        /// </summary>
        private EmployeeSlipFilterRibbonView _primaryFilterView;
        /// <summary>
        /// Cached additional filters panel, created on first read of AdditionalFiltersView.
        /// </summary>
        private EmployeeSlipDetailAdditionalFilters<EmployeeSlipDetailDataViewModel> _additionalFiltersView;
        /// <summary>
        /// Backing field for DataViewProperties; the subtotal check state and mode used by the
        /// subtotal and sorting logic are read from this object.
        /// </summary>
        private TimeBillingDataViewProperties _dataViewProperties;
        /// <summary>
        /// Filter settings used to build the query. GetDataModels replaces it with the value stored
        /// under the "FilterPropertyProvider" report parameter, and FilterPropertyProvider creates
        /// an empty one when it is still null.
        /// </summary>
        private EmployeeSlipFilterProperties _filterPropertyProvider;
        /// <summary>
        /// Last subtotal mode OnSorting arranged sorts for: empty means none, otherwise "Customer",
        /// "Activity" or "Job". The next call uses it to remove the entries that mode added before
        /// it adds the entries for the new mode.
        /// </summary>
        public string _oldSubTotalBy = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeSlipDetailDataViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="saleParams">The sale params.</param>
        public EmployeeSlipDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams)
            : base(context, saleParams)
        {
        }

        /// <summary>
        /// The SubtotalBy Group Property
        /// </summary>
        public SubtotalBy SubtotalByGroup { get; set; }


        /// <summary>
        /// Retrieves the data models.
        /// </summary>
        /// <param name="dataParameters">The data parameters.</param>
        /// <returns></returns>
        protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // When the parameters lack either date, GetDataParameters is called to fill the stored
            // report parameters from the base and the ribbon. Its return value is discarded; the
            // reads below go through GetReportParameter.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                GetDataParameters();
            }
            // Restores the filter settings saved by GetDataParameters, falling back to a new empty
            // set when none were stored.
            _filterPropertyProvider = GetReportParameter("FilterPropertyProvider", new EmployeeSlipFilterProperties());

            // Normalizes the stored subtotal mode: an unchecked subtotal box, or a mode other than
            // Customer, Activity or Job, becomes Group.
            TimeBillingDataViewProperties.SubtotalBy = GetSubtotalByGroup();
            // Missing dates default to the range from the first of the current month through
            // today, both taken from the client's date.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var activityType = GetReportParameter<ActivityType>("ACTIVITYTYPE");



            // Reading PrimaryFiltersView creates and caches the ribbon. So _primaryFilterView is
            // set before GetTimeBillingFiltersParams runs below, and the ribbon branch there is
            // taken.
            var primaryFilter = PrimaryFiltersView as EmployeeSlipFilterRibbonView;
            // Saved selections are pushed back into the ribbon controls; the subtotal box defaults
            // to unchecked and the mode to Customer.
            primaryFilter.chkSubtotalby.IsChecked = GetReportParameter("SUBTOTALBYGROUP", false);
            primaryFilter.cmbSubtotalBy.SelectedValue = GetReportParameter("SUBTOTALBY", SubtotalBy.Customer);
            primaryFilter.cmbActivityType.SelectedValue = activityType;
            primaryFilter.cmbSlipStatus.SelectedValue = _filterPropertyProvider.SlipStatus;
            // Fetches rows with the combined filters. GetTimeBillingFiltersParams also sets
            // SubtotalByGroup as a side effect.
            var slipTimeBilling = RFDataViewModelFactory.GetEmployeeDetails(GetTimeBillingFiltersParams(fromDate, toDate, activityType));
            // Each row's display strings are filled in place before the rows are wrapped in the
            // observable collection for binding.
            slipTimeBilling.ForEach(ApplyViewFormats);
            return (new ObservableCollection<RFActivityLogBaseDataModel>(slipTimeBilling));

        }

        /// <summary>
        /// Gets the data parameters.
        /// </summary>
        /// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            // The base call fills DataParameters first; the entries set below are added to that
            // same collection.
            base.GetDataParameters();
            // Stores the current field under the key GetDataModels reads back, so filter settings
            // survive a reload.
            SetReportParameter("FilterPropertyProvider", _filterPropertyProvider);
            // Uses the base ribbon property; when it is not an EmployeeSlipFilterRibbonView the
            // subtotal entries are not written.
            var primaryFiltersView = this.PrimaryFiltersRibbonView as EmployeeSlipFilterRibbonView;
            if (primaryFiltersView != null)
            {
                SetReportParameter("SUBTOTALBY", primaryFiltersView.cmbSubtotalBy.SelectedValue);
                SetReportParameter("SUBTOTALBYGROUP", primaryFiltersView.chkSubtotalby.IsChecked);
            }
            return DataParameters;
        }

        /// <summary>
        /// Applies the view formats.
        /// </summary>
        /// <param name="model">The model.</param>
        private static void ApplyViewFormats(RFActivityLogBaseDataModel model)
        {
            // Two flags gate the display strings. Cost, profit and hours apply only to slip
            // activities, and number, amount and rate only to valid statuses. Adjust, billed and
            // balance hours need both. Any column gated out shows the localized not-available
            // text.
            var isSlip = model.ActivityType == ActivityType.Slip;
            var isValidActivityStatus = model.ActivityStatus == ActivityStatus.Valid;
            // For example, a valid non-slip row shows its amounts and rate, but not-available for
            // unit cost, estimated cost, estimated profit and every hours column.
            model.ViewUnitCost = isSlip ? model.EmployeeDetails.CostPerHour.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewEstCost = isSlip ? model.EstCost.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewEstProfit = isSlip ? model.EstProfit.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewAdjustNo = isValidActivityStatus ? DecimalConverter.Convert(model.AdjustNo, null) : RFStrings.Report_Text_NotAvailable;
            model.ViewBillableNo = isValidActivityStatus ? DecimalConverter.Convert(model.BillableNo, null) : RFStrings.Report_Text_NotAvailable;
            model.ViewBilledNo = isValidActivityStatus ? DecimalConverter.Convert(model.BilledNo, null) : RFStrings.Report_Text_NotAvailable;
            model.ViewBalanceNo = isValidActivityStatus ? DecimalConverter.Convert(model.BalanceNo, null) : RFStrings.Report_Text_NotAvailable;
            model.ViewAmount = isValidActivityStatus ? model.Amount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewAdjustAmount = isValidActivityStatus ? model.AdjustAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewBillableAmount = isValidActivityStatus ? model.BillableAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewBilledAmount = isValidActivityStatus ? model.BilledAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            model.ViewBalanceAmount = isValidActivityStatus ? model.BalanceAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            // Percent complete is blank rather than not-available when the row has no job, that is
            // a job record id of zero or below.
            model.ViewPerComplete = model.JobDetails.JobRecordId > 0 ? PercentageConverter.Convert(model.JobDetails.PerComplete, null) : string.Empty;

            // Rate depends only on a valid status, so it shows for non-slip activities too.
            model.ViewRate = isValidActivityStatus ? model.Rate.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
            // Hours depend only on the slip flag: an invalid slip still shows its hours but
            // not-available for adjust, billed and balance hours.
            model.ViewHours = isSlip ? DecimalConverter.Convert(model.Hours, null) : RFStrings.Report_Text_NotAvailable;
            model.ViewAdjustHours = isSlip && isValidActivityStatus ? DecimalConverter.Convert(model.AdjustHours, null) : RFStrings.Report_Text_NotAvailable;
            model.ViewBilledHours = isSlip && isValidActivityStatus ? DecimalConverter.Convert(model.BilledHours, null) : RFStrings.Report_Text_NotAvailable;
            model.ViewBalanceHours = isSlip && isValidActivityStatus ? DecimalConverter.Convert(model.BalanceHours, null) : RFStrings.Report_Text_NotAvailable;
        }

        /// <summary>
        /// Gets the time billing summary filtered results.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<RFActivityLogBaseDataModel> GetTimeBillingSummaryFilteredResults()
        {
            // Pulls the whole summary for the stored date range, then filters it in memory with a
            // predicate built from the slip status filter and the stored activity type.
            var timeBillingSummary = GetTimeBillingSummary();
            var activityType = GetReportParameter<ActivityType>("ACTIVITYTYPE");
            return timeBillingSummary.Where(TimeBillingHelper.GetPredicate(FilterPropeties.SlipStatus, activityType));
        }

        #region Private Helpers Methods


        /// <summary>
        /// Gets the filterPropeties Proprty.
        /// </summary>
        private EmployeeSlipFilterProperties FilterPropeties
        {
            // The base getter creates the provider when the field is null, so this cast never
            // receives null.
            get { return (EmployeeSlipFilterProperties)FilterPropertyProvider; }
        }

        /// <summary>
        /// Gets the time billing summary.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<RFActivityLogBaseDataModel> GetTimeBillingSummary()
        {
            // Uses the same date defaults as GetDataModels: the first of the current month through
            // today.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            return RFDataViewModelFactory.GetTimeBillingSummary(fromDate, toDate);
        }

        /// <summary>
        /// Gets the subtotal by group.
        /// </summary>
        /// <returns></returns>
        private SubtotalBy GetSubtotalByGroup()
        {
            // An unchecked subtotal box always means Group, whatever mode is stored.
            if (!TimeBillingDataViewProperties.IsSubtotalByChecked)
            {
                return SubtotalBy.Group;
            }
            if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Customer)
            {
                return SubtotalBy.Customer;
            }
            if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Activity)
            {
                return SubtotalBy.Activity;
            }
            if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Job)
            {
                return SubtotalBy.Job;
            }
            // Any other stored mode falls back to Group.
            return SubtotalBy.Group;
        }

        /// <summary>
        /// Gets the time billing filters params.
        /// </summary>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <param name="activityType">Type of the activity.</param>
        /// <returns></returns>
        private RptTimeBillingFilters GetTimeBillingFiltersParams(DateTime fromDate, DateTime toDate, ActivityType activityType)
        {
            // Dates always come from the arguments. The other fields keep their defaults when the
            // sources below are absent.
            var filterParams = new RptTimeBillingFilters
            {
                FromDate = fromDate,
                ToDate = toDate
            };
            if (_filterPropertyProvider != null)
            {
                // An empty amount bound becomes zero, so a missing bound and an explicit zero are
                // sent the same way.
                filterParams.FromAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.HasValue ? _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.Value : 0;
                filterParams.ToAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.HasValue ? _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.Value : 0;
                filterParams.Notes = _filterPropertyProvider.TimeBillingFilterGroup.SlipNotesFilter;
                filterParams.FromId = _filterPropertyProvider.TimeBillingFilterGroup.IDFromFilter;
                filterParams.ToId = _filterPropertyProvider.TimeBillingFilterGroup.IDToFilter;
                // The selected employees or suppliers become the card filter, and the employee
                // group's job filters become the job filter.
                filterParams.CardId = _filterPropertyProvider.EmployeeSuppliers;
                filterParams.JobId = _filterPropertyProvider.EmployeeFilterGroup.JobFilters;
            }
            // When the ribbon exists, its activity type and slip status selections are used.
            if (_primaryFilterView != null)
            {
                filterParams.ActivityType = _primaryFilterView.cmbActivityType.SelectedValue;
                filterParams.ActivitySlipStatus = _primaryFilterView.cmbSlipStatus.SelectedValue;

                // A null check state counts as unchecked. When checked, only Customer, Activity
                // and Job become a subtotal type. SubtotalByGroup is kept equal to the query's
                // subtotal type in every branch.
                if (_primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault() && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Customer)
                {
                    filterParams.SubTotalType = SubtotalBy.Customer;
                    SubtotalByGroup = SubtotalBy.Customer;
                }
                else if (_primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault() && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Activity)
                {
                    filterParams.SubTotalType = SubtotalBy.Activity;
                    SubtotalByGroup = SubtotalBy.Activity;
                }
                else if (_primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault() && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Job)
                {
                    filterParams.SubTotalType = SubtotalBy.Job;
                    SubtotalByGroup = SubtotalBy.Job;
                }
                else
                {
                    // Without a recognised subtotal, the activity type argument replaces the
                    // ribbon's selection and grouping falls back to Group.
                    filterParams.ActivityType = activityType;
                    SubtotalByGroup = SubtotalBy.Group;
                    filterParams.SubTotalType = SubtotalBy.Group;
                }
            }
            else
            {
                // Without a ribbon, the argument supplies the activity type and grouping is Group.
                filterParams.ActivityType = activityType;
                SubtotalByGroup = SubtotalBy.Group;
                filterParams.SubTotalType = SubtotalBy.Group;
            }

            return filterParams;
        }
        #endregion

        /// <summary>
        /// Called when client side datagrid sorting occurs.
        /// </summary>
        protected override void OnSorting()
        {
            // Edits the live sort list of the grid's collection view in place.
            SortDescriptionCollection sortDescriptionCollection = DataCollectionView.SortDescriptions;
            // An empty list means sorting was cleared, so the base default is applied and nothing
            // else changes.
            if (sortDescriptionCollection.Count == 0)
            {
                DefaultSortingWhenNoSorting();
                return;
            }
            // Employee name is forced to first place only if no sort on it exists. A user sort on
            // it at another position or direction is kept. It also guarantees at least one entry,
            // so the inserts at index 1 below are valid.
            if (!sortDescriptionCollection.Any(s => s.PropertyName == "EmployeeDetails.Name"))
            {
                sortDescriptionCollection.Insert(0, new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending));
            }
            // SortDescription equality compares property and direction. So these Remove and
            // Contains calls match only ascending entries and leave a descending user sort on the
            // same column alone.
            var defaultSort = new SortDescription("CustomerDetails.CardID", ListSortDirection.Ascending);
            if (TimeBillingDataViewProperties.IsSubtotalByChecked)
            {
                // Despite its name, this is the ascending Date sort; it serves as the date check
                // in all three subtotal modes.
                var defaultCustomerSort = new SortDescription("Date", ListSortDirection.Ascending);
                // Coming from the layout without subtotals, the default card-ID sort is dropped so
                // the subtotal columns can take its place.
                if (_oldSubTotalBy == string.Empty)
                {
                    sortDescriptionCollection.Remove(defaultSort);
                }
                // Customer mode aims for employee, customer name, date, activity. Example from the
                // default [employee, date, card ID]: card ID is removed, customer name is inserted
                // at 1 giving [employee, customer name, date], date is already present, and
                // activity is inserted at 3.
                if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Customer)
                {
                    var defaultActivitySort = new SortDescription("Activity", ListSortDirection.Ascending);
                    // Clears the entries the previous mode added before this mode adds its own.
                    if (_oldSubTotalBy == "Activity")
                    {
                        sortDescriptionCollection.Remove(defaultActivitySort);
                        var defaultJobSort = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
                        sortDescriptionCollection.Remove(defaultJobSort);
                    }
                    else if (_oldSubTotalBy.Equals("Job"))
                    {
                        var defaultJobSort = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
                        sortDescriptionCollection.Remove(defaultJobSort);
                        var defaultCustomerNameSort = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
                        sortDescriptionCollection.Remove(defaultCustomerNameSort);
                    }
                    if (!sortDescriptionCollection.Any(s => s.PropertyName == "CustomerDetails.Name"))
                    {
                        sortDescriptionCollection.Insert(1, new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending));
                    }
                    // Date is re-added on entering this mode. While staying in it, a date sort the
                    // user removed is not forced back.
                    if (sortDescriptionCollection.Contains(defaultCustomerSort) || _oldSubTotalBy != "Customer")
                    {
                        if (!sortDescriptionCollection.Any(s => s.PropertyName == "Date"))
                        {
                            sortDescriptionCollection.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
                        }
                    }

                    // Activity follows the same rule: added on entering Customer mode, not
                    // restored if removed while the mode stays.
                    if (sortDescriptionCollection.Contains(defaultActivitySort) || _oldSubTotalBy != "Customer")
                    {
                        if (!sortDescriptionCollection.Any(s => s.PropertyName == "Activity"))
                        {
                            sortDescriptionCollection.Insert(3, new SortDescription("Activity", ListSortDirection.Ascending));
                        }
                    }
                    // Records the mode so the next call knows which entries to remove on a switch.
                    _oldSubTotalBy = "Customer";
                }
                else if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Activity)
                {
                    // Activity mode aims for employee, activity, date, customer name, with the
                    // same clear-then-add steps as Customer mode.
                    var defaultCustomerSort1 = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
                    if (_oldSubTotalBy == "Customer")
                    {
                        sortDescriptionCollection.Remove(defaultCustomerSort1);
                        var defaultActivitySort1 = new SortDescription("Activity", ListSortDirection.Ascending);
                        sortDescriptionCollection.Remove(defaultActivitySort1);
                    }
                    else if (_oldSubTotalBy.Equals("Job"))
                    {
                        var defaultJobSort = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
                        sortDescriptionCollection.Remove(defaultJobSort);
                        sortDescriptionCollection.Remove(defaultCustomerSort1);
                    }
                    if (!sortDescriptionCollection.Any(s => s.PropertyName == "Activity"))
                    {
                        sortDescriptionCollection.Insert(1, new SortDescription("Activity", ListSortDirection.Ascending));
                    }
                    if (sortDescriptionCollection.Contains(defaultCustomerSort) || _oldSubTotalBy != "Activity")
                    {
                        if (!sortDescriptionCollection.Any(s => s.PropertyName == "Date"))
                        {
                            sortDescriptionCollection.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
                        }
                    }
                    if (sortDescriptionCollection.Contains(defaultCustomerSort1) || _oldSubTotalBy != "Activity")
                    {
                        if (!sortDescriptionCollection.Any(s => s.PropertyName == "CustomerDetails.Name"))
                        {
                            sortDescriptionCollection.Insert(3, new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending));
                        }
                    }
                    _oldSubTotalBy = "Activity";
                }
                else if (TimeBillingDataViewProperties.SubtotalBy == SubtotalBy.Job)
                {

                    // Job mode aims for employee, job number, date, customer name, clearing
                    // Customer or Activity entries first.
                    var defaultCustomerSort1 = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
                    if (_oldSubTotalBy == "Customer")
                    {
                        sortDescriptionCollection.Remove(defaultCustomerSort1);
                        var defaultActivitySort1 = new SortDescription("Activity", ListSortDirection.Ascending);
                        sortDescriptionCollection.Remove(defaultActivitySort1);
                    }
                    else if (_oldSubTotalBy == "Activity")
                    {
                        var defaultActivitySort1 = new SortDescription("Activity", ListSortDirection.Ascending);
                        sortDescriptionCollection.Remove(defaultActivitySort1);
                        sortDescriptionCollection.Remove(defaultCustomerSort1);
                    }
                    if (!sortDescriptionCollection.Any(s => s.PropertyName == "JobDetails.JobNo"))
                    {
                        sortDescriptionCollection.Insert(1, new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending));
                    }
                    if (sortDescriptionCollection.Contains(defaultCustomerSort) || _oldSubTotalBy != "Job")
                    {
                        if (!sortDescriptionCollection.Any(s => s.PropertyName == "Date"))
                        {
                            sortDescriptionCollection.Insert(2, new SortDescription("Date", ListSortDirection.Ascending));
                        }
                    }
                    if (sortDescriptionCollection.Contains(defaultCustomerSort1) || _oldSubTotalBy != "Job")
                    {
                        if (!sortDescriptionCollection.Any(s => s.PropertyName == "CustomerDetails.Name"))
                        {
                            sortDescriptionCollection.Insert(3, new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending));
                        }
                    }
                    _oldSubTotalBy = "Job";
                }
                else
                {
                    // Any other mode while the box is checked restores date and card ID at
                    // positions 1 and 2; _oldSubTotalBy is left unchanged here.
                    if (!sortDescriptionCollection.Any(s => s.PropertyName == "Date"))
                    {
                        sortDescriptionCollection.Insert(1, new SortDescription("Date", ListSortDirection.Ascending));
                    }
                    if (!sortDescriptionCollection.Any(s => s.PropertyName == "CustomerDetails.CardID"))
                    {
                        sortDescriptionCollection.Insert(2, new SortDescription("CustomerDetails.CardID", ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                // With subtotals off, this branch rebuilds the default layout. Example from
                // Customer mode [employee, customer name, date, activity]: date sits at index 2,
                // so it is removed and reinserted at 1. Card ID is inserted at 2. Then customer
                // name and activity are removed, leaving [employee, date, card ID].
                sortDescriptionCollection.Remove(defaultSort);
                var defaultDateSort = new SortDescription("Date", ListSortDirection.Ascending);
                if (sortDescriptionCollection.Contains(defaultDateSort) || _oldSubTotalBy != string.Empty)
                {
                    // IndexOf returns -1 when the entry is absent, so this moves only an ascending
                    // date sort that is out of position.
                    if (sortDescriptionCollection.IndexOf(defaultDateSort) != 1)
                    {
                        sortDescriptionCollection.Remove(defaultDateSort);
                    }
                    if (!sortDescriptionCollection.Any(s => s.PropertyName == "Date"))
                    {
                        sortDescriptionCollection.Insert(1, new SortDescription("Date", ListSortDirection.Ascending));
                    }
                }
                // The ascending card-ID entry was removed just above, so this re-adds it at
                // position 2 when leaving a subtotal mode.
                if (sortDescriptionCollection.Contains(defaultSort) || _oldSubTotalBy != string.Empty)
                {
                    if (!sortDescriptionCollection.Any(s => s.PropertyName == "CustomerDetails.CardID"))
                    {
                        sortDescriptionCollection.Insert(2, new SortDescription("CustomerDetails.CardID", ListSortDirection.Ascending));
                    }
                }

                // The previous mode's own entries are removed last, after date and card ID are
                // placed, and the remembered mode is cleared.
                if (_oldSubTotalBy == "Customer")
                {
                    var defaultCustomerSort1 = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
                    sortDescriptionCollection.Remove(defaultCustomerSort1);
                    var defaultActivitySort1 = new SortDescription("Activity", ListSortDirection.Ascending);
                    sortDescriptionCollection.Remove(defaultActivitySort1);
                    _oldSubTotalBy = string.Empty;
                }
                else if (_oldSubTotalBy == "Activity")
                {
                    var defaultActivitySort1 = new SortDescription("Activity", ListSortDirection.Ascending);
                    sortDescriptionCollection.Remove(defaultActivitySort1);
                    var defaultJobSort = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
                    sortDescriptionCollection.Remove(defaultJobSort);

                    _oldSubTotalBy = string.Empty;
                }
                else if (_oldSubTotalBy == "Job")
                {
                    var defaultJobSort = new SortDescription("JobDetails.JobNo", ListSortDirection.Ascending);
                    sortDescriptionCollection.Remove(defaultJobSort);
                    var defaultCustomerNameSort = new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending);
                    sortDescriptionCollection.Remove(defaultCustomerNameSort);
                    _oldSubTotalBy = string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the default sorting.
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Employee name, date, card ID, all ascending: the same layout OnSorting rebuilds when
            // subtotals are turned off.
            var sortDescriptionCollection = new SortDescriptionCollection
            {
                new SortDescription("EmployeeDetails.Name", ListSortDirection.Ascending),
                new SortDescription("Date", ListSortDirection.Ascending),
                new SortDescription("CustomerDetails.CardID", ListSortDirection.Ascending)
            };
            return sortDescriptionCollection;
        }

        /// <summary>
        /// Gets the primary filter view.
        /// </summary>
        /// <value>The primary filter view.</value>
        public override ITimeBillingPrimaryFiltersRibbonView PrimaryFiltersView
        {
            get
            {
                // Created once with this view model and cached. Reading this property is what sets
                // the field that GetTimeBillingFiltersParams checks.
                return _primaryFilterView ?? (_primaryFilterView = new EmployeeSlipFilterRibbonView(this));
            }
        }

        /// <summary>
        /// Gets the additional filter view.
        /// </summary>
        /// <value>The additional filter view.</value>
        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // Created once with this view model and cached for later reads.
                return _additionalFiltersView ?? (_additionalFiltersView = new EmployeeSlipDetailAdditionalFilters<EmployeeSlipDetailDataViewModel>(this));
            }
        }

        /// <summary>
        /// Gets the <see cref="TimeBillingDataViewProperties"/>.
        /// </summary>
        /// <value>The provider.</value>
        public override BaseTimeBillingDataViewProperties DataViewProperties
        {
            get
            {
                // Created once and shared, so the subtotal normalization and the sorting logic see
                // the same check state and mode.
                return _dataViewProperties ?? (_dataViewProperties = new TimeBillingDataViewProperties());
            }
        }
        /// <summary>
        /// Gets the time billing data view properties.
        /// </summary>
        /// <value>The time billing data view properties.</value>
        private TimeBillingDataViewProperties TimeBillingDataViewProperties
        {
            // Typed view of DataViewProperties; the cast holds because that getter only stores and
            // returns this type.
            get { return (TimeBillingDataViewProperties)DataViewProperties; }
        }


        /// <summary>
        /// Gets the filter properties.
        /// </summary>
        /// <value>The filter properties.</value>
        public override BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider
        {
            get
            {
                // Never returns null. A provider assigned in GetDataModels takes the place of the
                // one created here.
                return _filterPropertyProvider ?? (_filterPropertyProvider = new EmployeeSlipFilterProperties());
            }
        }




        /// <summary>
        /// Checks the if any filters are applied.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                // Delegates to the typed filter settings to report whether any filter is set.
                return FilterPropeties.HasFilters;
            }
        }
    }
}
