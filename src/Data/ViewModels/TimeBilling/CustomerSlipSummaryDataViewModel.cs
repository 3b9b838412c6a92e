/*
 * Builds the rows of a customer slip summary report. GetDataModels restores the filter properties
 * and the subtotal settings from the report parameters, combines them with a date range into a
 * filter object, fetches the rows from the data factory and formats each row's display strings.
 * The subtotal choice is passed through the shared SubtotalByGroup property: GetFiltersParams sets
 * it from the ribbon's checkbox and combo, and ApplyViewFormats then reads it, so the two must run
 * in that order. GetDataParameters writes the same settings back, and OnSorting keeps customer
 * name as the leading sort key while subtotalling is on.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.EntityService.DataEntityService;
using VALNEVIK.Huxley.RF.Data.EntityService.Entity;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.Utilities;
using System.Collections.Generic;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Constraints;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    /// <summary>
    /// ActivityLog Summary
    /// </summary>
    public class CustomerSlipSummaryDataViewModel : BaseTimeBillingDataViewModel
    {
        /// <summary>
        /// Replaced in GetDataModels by the stored "FilterPropertyProvider" report parameter and
        /// written back under that key in GetDataParameters, so any instance created lazily
        /// beforehand does not survive a data load.
        /// </summary>
        private CustomerSlipSummaryFilterProperties _filterPropertyProvider;
        /// <summary>
        /// Created lazily by PrimaryFiltersView; GetFiltersParams and OnSorting read it directly
        /// and skip their subtotal logic while it is still null.
        /// </summary>
        private CustomerSlipFilterRibbonView _primaryFilterView;
        private CustomerSlipAdditionalFilters _additionalFiltersView;
        private TimeBillingDataViewProperties _dataViewProperties;

        public CustomerSlipSummaryDataViewModel(IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            //If the report ran is Report Viewer report and no data parameters, generate the default parameters.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                // The returned collection is discarded; the call is made for its effect of running
                // the base setup and storing the filter provider and subtotal choices as report
                // parameters.
                GetDataParameters();
            }

            _filterPropertyProvider = GetReportParameter("FilterPropertyProvider", new CustomerSlipSummaryFilterProperties());

            var primaryView = PrimaryFiltersView as CustomerSlipFilterRibbonView;
            // Accessing PrimaryFiltersView creates the ribbon if needed, so the cast cannot yield
            // null here and the ribbon controls can be restored from the saved parameters.
            primaryView.chkSubtotalby.IsChecked = GetReportParameter("SUBTOTALBYGROUP", false);
            primaryView.cmbSubtotalBy.SelectedValue = GetReportParameter("SUBTOTALBY", SubtotalBy.None);
            // Reset before GetFiltersParams recomputes it from the ribbon controls just restored;
            // this keeps a previous run's grouping from leaking into ApplyViewFormats.
            SubtotalByGroup = SubtotalBy.None;

            // With no stored dates the range runs from the first day of the client's current month
            // to the client's today.
            var fromDate = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
            var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
            var lst = RFDataViewModelFactory.GetCustomerSummary(GetFiltersParams(fromDate, toDate));
            // Must follow GetFiltersParams, because formatting depends on the SubtotalByGroup
            // value that call sets.
            lst.ForEach(ApplyViewFormats);
            return new ObservableCollection<RFActivityLogBaseDataModel>(lst);
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            base.GetDataParameters();

            SetReportParameter("FilterPropertyProvider", _filterPropertyProvider);
            var viewModel = PrimaryFiltersRibbonView as CustomerSlipFilterRibbonView;
            if (viewModel != null)
            {
                // Stored only when the ribbon view resolves to a CustomerSlipFilterRibbonView;
                // otherwise any earlier subtotal parameters are left as they were.
                SetReportParameter("SUBTOTALBY", viewModel.cmbSubtotalBy.SelectedValue);
                SetReportParameter("SUBTOTALBYGROUP", viewModel.chkSubtotalby.IsChecked);
            }
            return DataParameters;
        }

        /// <summary>
        /// Fills each row's View* display strings from its numeric fields, using the not-available
        /// text where a value does not apply to the current grouping or row.
        /// </summary>
        private void ApplyViewFormats(RFActivityLogBaseDataModel model)
        {
            var hasActivityType = model.ActivityType != ActivityType.None;
            var hasActivityStatus = model.ActivityStatus != ActivityStatus.None;

            // Customer and Activity groupings can produce rows lacking an activity type or status,
            // so each column is guarded by the relevant flag. For example, a Customer-grouped row
            // with a type but no status shows Units, EstCost, EstProfit and Hours, while every
            // amount and the adjust, billed and balance hours read as not available.
            if (SubtotalByGroup == SubtotalBy.Customer || SubtotalByGroup == SubtotalBy.Activity)
            {
                // For Activity grouping the Units, AdjustNo and BillableNo display strings are not
                // assigned at all.
                if (SubtotalByGroup != SubtotalBy.Activity)
                {
                    model.ViewUnits = DecimalConverter.Convert(model.Units);
                    model.ViewAdjustNo = hasActivityStatus ? DecimalConverter.Convert(model.AdjustNo) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBillableNo = hasActivityStatus ? DecimalConverter.Convert(model.BillableNo) : RFStrings.Report_Text_NotAvailable;
                }
                model.ViewBilledNo = hasActivityStatus ? DecimalConverter.Convert(model.BilledNo) : RFStrings.Report_Text_NotAvailable;
                model.ViewBalanceNo = hasActivityStatus ? DecimalConverter.Convert(model.BalanceNo) : RFStrings.Report_Text_NotAvailable;
                model.ViewEstCost = hasActivityType ? model.EstCost.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewEstProfit = hasActivityType ? model.EstProfit.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewAmount = hasActivityStatus ? model.Amount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewAdjustAmount = hasActivityStatus ? model.AdjustAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewBillableAmount = hasActivityStatus ? model.BillableAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewBilledAmount = hasActivityStatus ? model.BilledAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewBalanceAmount = hasActivityStatus ? model.BalanceAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;

                // For hourly Activity grouping the hour columns depend only on activity type; in
                // every other case adjust, billed and balance hours also need a status.
                if (SubtotalByGroup == SubtotalBy.Activity && IsHourly)
                {
                    model.ViewHours = hasActivityType ? DecimalConverter.Convert(model.Hours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewAdjustHours = hasActivityType ? DecimalConverter.Convert(model.AdjustHours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBilledHours = hasActivityType ? DecimalConverter.Convert(model.BilledHours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBalanceHours = hasActivityType ? DecimalConverter.Convert(model.BalanceHours) : RFStrings.Report_Text_NotAvailable;
                }
                else
                {
                    model.ViewHours = hasActivityType ? DecimalConverter.Convert(model.Hours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewAdjustHours = hasActivityType && hasActivityStatus ? DecimalConverter.Convert(model.AdjustHours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBilledHours = hasActivityType && hasActivityStatus ? DecimalConverter.Convert(model.BilledHours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBalanceHours = hasActivityType && hasActivityStatus ? DecimalConverter.Convert(model.BalanceHours) : RFStrings.Report_Text_NotAvailable;
                }
            }
            else
            {
                // None and Job groupings format every amount and hour column without checking the
                // row's type or status.
                model.ViewEstCost = model.EstCost.FormatCurrency();
                model.ViewEstProfit = model.EstProfit.FormatCurrency();
                model.ViewAmount = model.Amount.FormatCurrency();
                model.ViewAdjustAmount = model.AdjustAmount.FormatCurrency();
                model.ViewBillableAmount = model.BillableAmount.FormatCurrency();
                model.ViewBilledAmount = model.BilledAmount.FormatCurrency();
                model.ViewBalanceAmount = model.BalanceAmount.FormatCurrency();
                model.ViewHours = DecimalConverter.Convert(model.Hours);
                model.ViewAdjustHours = DecimalConverter.Convert(model.AdjustHours);
                model.ViewBilledHours = DecimalConverter.Convert(model.BilledHours);
                model.ViewBalanceHours = DecimalConverter.Convert(model.BalanceHours);
                // Unit counts are filled in only when the hourly activity filter is active;
                // otherwise the View*No and ViewUnits strings keep whatever values the row already
                // held.
                if (FilterPropeties.ActivityType == ActivityType.Hour)
                {
                    model.ViewUnits = DecimalConverter.Convert(model.Units);
                    model.ViewAdjustNo = DecimalConverter.Convert(model.AdjustNo);
                    model.ViewBillableNo = DecimalConverter.Convert(model.BillableNo);
                    model.ViewBilledNo = DecimalConverter.Convert(model.BilledNo);
                    model.ViewBalanceNo = DecimalConverter.Convert(model.BalanceNo);
                }
            }
        }

        /// <summary>
        /// Builds the query filters from the date range, the filter provider and the ribbon's
        /// subtotal controls, and as a side effect records the chosen grouping in SubtotalByGroup.
        /// </summary>
        private RptTimeBillingFilters GetFiltersParams(DateTime fromDate, DateTime toDate)
        {
            var filterParams = new RptTimeBillingFilters
            {
                FromDate = fromDate,
                ToDate = toDate
            };

            if (_filterPropertyProvider != null)
            {
                // An empty amount bound is sent as 0; for example, a blank "to" amount becomes
                // 0.0M rather than being left unset.
                filterParams.FromAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter ?? 0.0M;
                filterParams.ToAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter ?? 0.0M;
                filterParams.Notes = _filterPropertyProvider.TimeBillingFilterGroup.SlipNotesFilter;
                filterParams.FromId = _filterPropertyProvider.TimeBillingFilterGroup.IDFromFilter;
                filterParams.ToId = _filterPropertyProvider.TimeBillingFilterGroup.IDToFilter;
                filterParams.CardId = _filterPropertyProvider.CustomersFilter;
                filterParams.CustomList1 = _filterPropertyProvider.CardFilterGroup.CustomListDesc1;
                filterParams.CustomList2 = _filterPropertyProvider.CardFilterGroup.CustomListDesc2;
                filterParams.CustomList3 = _filterPropertyProvider.CardFilterGroup.CustomListDesc3;
                filterParams.JobId = _filterPropertyProvider.CustomerSlipFilterGroup.JobFilters;
                filterParams.ActivitySlipStatus = _filterPropertyProvider.SlipStatus;
                filterParams.ActivityType = _filterPropertyProvider.ActivityType;
            }

            if (_primaryFilterView != null)
            {
                // A subtotal applies only when the checkbox is ticked; a combo value other than
                // Customer, Job or Activity, or an unticked or indeterminate checkbox, falls
                // through to None.
                if ((_primaryFilterView.chkSubtotalby.IsChecked ?? false) && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Customer)
                {
                    filterParams.SubTotalType = SubtotalBy.Customer;
                    SubtotalByGroup = SubtotalBy.Customer;
                }
                else if ((_primaryFilterView.chkSubtotalby.IsChecked ?? false) && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Job)
                {
                    filterParams.SubTotalType = SubtotalBy.Job;
                    SubtotalByGroup = SubtotalBy.Job;
                }
                else if ((_primaryFilterView.chkSubtotalby.IsChecked ?? false) && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Activity)
                {
                    filterParams.SubTotalType = SubtotalBy.Activity;
                    SubtotalByGroup = SubtotalBy.Activity;
                }
                else
                {
                    filterParams.SubTotalType = SubtotalBy.None;
                    SubtotalByGroup = SubtotalBy.None;
                }
            }

            return filterParams;
        }

        /// <summary>
        /// With no sort set, the default sort is used. With subtotalling on, customer name is kept
        /// as a sort key: it is inserted at position 0 when absent and left where it is when
        /// already present. With subtotalling off, or with no ribbon, the first customer-name sort
        /// is removed.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count == 0)
            {
                DefaultSortingWhenNoSorting();
                return;
            }

            var viewModel = _primaryFilterView;
            if (viewModel != null)
            {
                if (viewModel.chkSubtotalby.IsChecked ?? false)
                {
                    // Skipping the insert when the key is already present keeps it from being
                    // added twice on repeated sorts.
                    if (DataCollectionView.SortDescriptions.Any(i => i.PropertyName == "CustomerDetails.Name")) return;
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CustomerDetails.Name", ListSortDirection.Ascending));
                    return;
                }
            }
            if (DataCollectionView.SortDescriptions.Any(i => i.PropertyName == "CustomerDetails.Name"))
            {
                DataCollectionView.SortDescriptions.Remove(DataCollectionView.SortDescriptions.First(s => s.PropertyName == "CustomerDetails.Name"));
            }
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // A new collection is returned on each call, so callers can modify it without
            // affecting later defaults.
            return new SortDescriptionCollection()
            {
                new SortDescription("SubtotalbyName", ListSortDirection.Ascending)
            };
        }

        public override BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider
        {
            // Created on first access, though GetDataModels later replaces the field with the
            // stored parameter value.
            get { return _filterPropertyProvider ?? (_filterPropertyProvider = new CustomerSlipSummaryFilterProperties()); }
        }

        public override ITimeBillingPrimaryFiltersRibbonView PrimaryFiltersView
        {
            get { return _primaryFilterView ?? (_primaryFilterView = new CustomerSlipFilterRibbonView(this)); }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFiltersView ?? (_additionalFiltersView = new CustomerSlipAdditionalFilters(this)); }
        }

        public override BaseTimeBillingDataViewProperties DataViewProperties
        {
            get { return _dataViewProperties ?? (_dataViewProperties = new TimeBillingDataViewProperties()); }
        }

        private CustomerSlipSummaryFilterProperties FilterPropeties
        {
            // The cast relies on the field behind FilterPropertyProvider always being a
            // CustomerSlipSummaryFilterProperties.
            get { return (CustomerSlipSummaryFilterProperties)FilterPropertyProvider; }
        }

        /// <summary>
        /// Written by GetDataModels and GetFiltersParams and read by ApplyViewFormats to choose
        /// which columns are filled.
        /// </summary>
        public SubtotalBy SubtotalByGroup
        {
            get;
            set;
        }

        public bool IsHourly
        {
            // True when the filter's activity type is Hour; this value drives both the
            // Activity-grouping hour rule and the unit-count columns.
            get { return FilterPropeties.ActivityType == ActivityType.Hour; }
        }
    }
}
