/*
 * Builds the rows of an employee slip summary time-billing report and formats them for display.
 * GetDataModels pulls the date range, activity type and subtotal choice from the report parameters
 * and pushes them into the filter ribbon controls. It then builds the query filters from those
 * controls, fetches the summary rows and fills each row's display strings. The subtotal mode
 * chosen while the filters are built is kept in SubtotalByGroup, and the formatting step and the
 * sort rules both depend on that choice. GetDataParameters writes the ribbon state back into the
 * same parameter keys, so a later load can restore it.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.RF.Resources.DataHelpers;
using VALNEVIK.Huxley.RF.Resources.Languages;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.TimeBilling;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Reflection;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public class EmployeeSlipSummaryDataViewModel : BaseTimeBillingDataViewModel
    {
        /// <summary>
        /// Property path of the employee name column, used both as the grouping sort key and as the
        /// default sort.
        /// </summary>
        private static readonly string FldNm_GroupByName = "EmployeeDetails.Name";
        /// <summary>
        /// Name of the SubtotalbyName property, obtained through ObjectDescriber from a member
        /// expression rather than written as a literal; OnSorting matches sort descriptions against
        /// it.
        /// </summary>
        private static readonly string FldNm_SubtotalbyName = ObjectDescriber.GetName<RFActivityLogBaseDataModel, string>(dm => dm.SubtotalbyName);
        private EmployeeSlipFilterRibbonView _primaryFilterView;
        private EmployeeSlipDetailAdditionalFilters<EmployeeSlipSummaryDataViewModel> _additionalFiltersView;
        private TimeBillingDataViewProperties _dataViewProperties;
        private EmployeeSlipFilterProperties _filterPropertyProvider;

        public EmployeeSlipSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams)
            : base(context, saleParams)
        {
        }

        /// <summary>
        /// Produces the report rows. The ribbon controls must be set before
        /// GetTimeBillingFiltersParams runs, because that method reads the filter values back from
        /// those controls. The rows must be fetched before ApplyViewFormats runs, because fetching
        /// also sets SubtotalByGroup, which the formatting depends on.
        /// </summary>
        protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If the caller passes no parameters, or the date keys are missing, the current filter
            // and ribbon state is saved into the report parameters first, so the reads below find
            // it.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
            {
                GetDataParameters();
            }

            // When nothing is stored, a fresh provider is used. Without this default, the filter
            // block in GetTimeBillingFiltersParams would be skipped.
            _filterPropertyProvider = GetReportParameter("FilterPropertyProvider", new EmployeeSlipFilterProperties());
            // The default range runs from the first day of the client's current month through the
            // client's today.
            var firstDayOfThisMonth = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient.Invoke()));
            var lastDayTodayOfThisMonth = GetReportParameter("TODATE", DateUtility.TodayForClient.Invoke());
            var activityType = GetReportParameter<ActivityType>("ACTIVITYTYPE");

            // Reading PrimaryFiltersView creates the ribbon if it doesn't exist yet. That makes
            // the cast non-null here, and it means _primaryFilterView is set when the filters are
            // built below.
            var ribbonview = PrimaryFiltersView as EmployeeSlipFilterRibbonView;
            ribbonview.chkSubtotalby.IsChecked = GetReportParameter("SUBTOTALBYGROUP", false);
            ribbonview.cmbSubtotalBy.SelectedValue = GetReportParameter("SUBTOTALBY", SubtotalBy.SlipType);
            ribbonview.cmbActivityType.SelectedValue = activityType;
            ribbonview.cmbSlipStatus.SelectedValue = _filterPropertyProvider.SlipStatus;

            var paramList = GetTimeBillingFiltersParams(firstDayOfThisMonth, lastDayTodayOfThisMonth, activityType);
            var dataModels = RFDataViewModelFactory.GetEmployeeSummary(paramList);
            // Formats each row in place, using the SubtotalByGroup value just set by
            // GetTimeBillingFiltersParams.
            dataModels.ForEach(ApplyViewFormats);

            return new ObservableCollection<RFActivityLogBaseDataModel>(dataModels);
        }

        /// <summary>
        /// Saves the filter provider and, when the base ribbon view is an
        /// EmployeeSlipFilterRibbonView, the subtotal choice and checkbox state. These are stored
        /// under the same keys that GetDataModels reads back.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            base.GetDataParameters();
            // On a first call, before any load, this stores whatever _filterPropertyProvider
            // currently holds, which may be null.
            SetReportParameter("FilterPropertyProvider", _filterPropertyProvider);
            var ribbonview = PrimaryFiltersRibbonView as EmployeeSlipFilterRibbonView;
            if (ribbonview != null)
            {
                SetReportParameter("SUBTOTALBY", ribbonview.cmbSubtotalBy.SelectedValue);
                SetReportParameter("SUBTOTALBYGROUP", ribbonview.chkSubtotalby.IsChecked);
            }
            return DataParameters;
        }

        /// <summary>
        /// Fills the string View* fields of one row. The format depends on the subtotal mode,
        /// whether the slip is hourly and whether it is current. A void slip, meaning any status
        /// other than Current, shows the not-available text instead of its figures.
        /// </summary>
        private void ApplyViewFormats(RFActivityLogBaseDataModel model)
        {
            var isHour = model.ActivityType == ActivityType.Hourly;
            var isNotVoid = model.ActivityStatus == ActivityStatus.Current;

            // This branch handles no subtotal and subtotal by employee. Slip-type and default
            // subtotals take the else branch, where every figure is shown as a number.
            if (SubtotalByGroup == SubtotalBy.None || SubtotalByGroup == SubtotalBy.Employee)
            {
                // Unit, adjust and billable counts are formatted only when there is no subtotal.
                // With an employee subtotal they are left untouched.
                if (SubtotalByGroup != SubtotalBy.Employee)
                {
                    model.ViewUnits = DecimalConverter.Convert(model.Units);
                    model.ViewAdjustNo = isNotVoid ? DecimalConverter.Convert(model.AdjustNo) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBillableNo = isNotVoid ? DecimalConverter.Convert(model.BillableNo) : RFStrings.Report_Text_NotAvailable;
                }
                model.ViewBilledNo = isNotVoid ? DecimalConverter.Convert(model.BilledNo) : RFStrings.Report_Text_NotAvailable;
                model.ViewBalanceNo = isNotVoid ? DecimalConverter.Convert(model.BalanceNo) : RFStrings.Report_Text_NotAvailable;

                // Estimated cost and profit exist only for hourly slips. For example, a non-hourly
                // current slip shows its amounts but the not-available text for both estimates.
                model.ViewEstCost = isHour ? model.EstCost.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewEstProfit = isHour ? model.EstProfit.FormatCurrency() : RFStrings.Report_Text_NotAvailable;

                // Total of Amount fields
                model.ViewAmount = isNotVoid ? model.Amount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewAdjustAmount = isNotVoid ? model.AdjustAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewBillableAmount = isNotVoid ? model.BillableAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewBilledAmount = isNotVoid ? model.BilledAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;
                model.ViewBalanceAmount = isNotVoid ? model.BalanceAmount.FormatCurrency() : RFStrings.Report_Text_NotAvailable;

                // With an employee subtotal on an hourly report, the hour figures depend only on
                // the slip being hourly, not on whether it is void.
                if (SubtotalByGroup == SubtotalBy.Employee && IsHourly)
                {
                    model.ViewHours = isHour ? DecimalConverter.Convert(model.Hours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewAdjustHours = isHour ? DecimalConverter.Convert(model.AdjustHours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBilledHours = isHour ? DecimalConverter.Convert(model.BilledHours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBalanceHours = isHour ? DecimalConverter.Convert(model.BalanceHours) : RFStrings.Report_Text_NotAvailable;
                }
                else
                {
                    // Total hours ignore void status, but adjusted, billed and balance hours also
                    // require a current slip.
                    model.ViewHours = isHour ? DecimalConverter.Convert(model.Hours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewAdjustHours = isHour & isNotVoid ? DecimalConverter.Convert(model.AdjustHours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBilledHours = isHour & isNotVoid ? DecimalConverter.Convert(model.BilledHours) : RFStrings.Report_Text_NotAvailable;
                    model.ViewBalanceHours = isHour & isNotVoid ? DecimalConverter.Convert(model.BalanceHours) : RFStrings.Report_Text_NotAvailable;
                }
            }
            else
            {

                model.ViewEstCost = model.EstCost.FormatCurrency();
                model.ViewEstProfit = model.EstProfit.FormatCurrency();

                // Total of Amount fields
                model.ViewAmount = model.Amount.FormatCurrency();
                model.ViewAdjustAmount = model.AdjustAmount.FormatCurrency();
                model.ViewBillableAmount = model.BillableAmount.FormatCurrency();
                model.ViewBilledAmount = model.BilledAmount.FormatCurrency();
                model.ViewBalanceAmount = model.BalanceAmount.FormatCurrency();

                model.ViewHours = DecimalConverter.Convert(model.Hours);
                model.ViewAdjustHours = DecimalConverter.Convert(model.AdjustHours);
                model.ViewBilledHours = DecimalConverter.Convert(model.BilledHours);
                model.ViewBalanceHours = DecimalConverter.Convert(model.BalanceHours);

                // Count columns are filled only when the filter's activity type is Hourly.
                // Otherwise they keep whatever value the model already holds.
                if (FilterPropeties.ActivityType == ActivityType.Hourly)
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
        /// Builds the query filters from the filter provider and the ribbon. As a side effect, it
        /// sets SubtotalByGroup to the same mode that is sent as SubTotalType.
        /// </summary>
        private RptTimeBillingFilters GetTimeBillingFiltersParams(DateTime fromDate, DateTime toDate, ActivityType activityType)
        {
            var paramList = new RptTimeBillingFilters
            {
                FromDate = fromDate,
                ToDate = toDate
            };

            if (_filterPropertyProvider != null)
            {
                // An empty amount bound is sent as zero.
                paramList.FromAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.HasValue ? _filterPropertyProvider.TimeBillingFilterGroup.AmountFromFilter.Value : 0;
                paramList.ToAmount = _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.HasValue ? _filterPropertyProvider.TimeBillingFilterGroup.AmountToFilter.Value : 0;
                paramList.Notes = _filterPropertyProvider.TimeBillingFilterGroup.SlipNotesFilter;
                paramList.FromId = _filterPropertyProvider.TimeBillingFilterGroup.IDFromFilter;
                paramList.ToId = _filterPropertyProvider.TimeBillingFilterGroup.IDToFilter;
                paramList.CardId = _filterPropertyProvider.EmployeeSuppliers;
                paramList.JobId = _filterPropertyProvider.EmployeeFilterGroup.JobFilters;
            }

            // When the ribbon exists, the activity type and slip status come from its combo boxes
            // rather than from the activityType argument.
            if (_primaryFilterView != null)
            {
                paramList.ActivityType = _primaryFilterView.cmbActivityType.SelectedValue;
                paramList.ActivitySlipStatus = _primaryFilterView.cmbSlipStatus.SelectedValue;

                // A subtotal mode is used only when the checkbox is checked. For example, checked
                // with Employee selected gives Employee. Unchecked gives Default whatever the
                // combo shows.
                if (_primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault() && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.SlipType)
                {
                    paramList.SubTotalType = SubtotalBy.SlipType;
                    SubtotalByGroup = SubtotalBy.SlipType;
                }
                else if (_primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault() && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.None)
                {
                    paramList.SubTotalType = SubtotalBy.None;
                    SubtotalByGroup = SubtotalBy.None;
                }
                else if (_primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault() && _primaryFilterView.cmbSubtotalBy.SelectedValue == SubtotalBy.Employee)
                {
                    paramList.SubTotalType = SubtotalBy.Employee;
                    SubtotalByGroup = SubtotalBy.Employee;
                }
                else
                {
                    // In the Default fallback, the ribbon's activity type is replaced with the
                    // value read from the report parameters.
                    paramList.ActivityType = activityType;
                    SubtotalByGroup = SubtotalBy.Default;
                    paramList.SubTotalType = SubtotalBy.Default;
                }
            }
            else
            {
                paramList.ActivityType = activityType;
                SubtotalByGroup = SubtotalBy.Default;
                paramList.SubTotalType = SubtotalBy.Default;
            }
            return paramList;
        }

        /// <summary>
        /// When subtotals are enabled, the sort order is rearranged so that rows sort first by
        /// employee name, then by the subtotal key, then by the user's own sorts. With no sorts at
        /// all, the default sorting is applied instead.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (_primaryFilterView != null && _primaryFilterView.chkSubtotalby != null)
                {
                    if (_primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault(false))
                    {
                        SortDescription? groupingSortDescription = null;
                        SortDescription? subtotalingSortDescription = null;

                        // Takes the first sort description on each key and stops as soon as both
                        // have been found.
                        foreach (SortDescription sd in DataCollectionView.SortDescriptions)
                        {
                            if (!groupingSortDescription.HasValue && sd.PropertyName == FldNm_GroupByName)
                            {
                                groupingSortDescription = sd;
                            }

                            if (!subtotalingSortDescription.HasValue && sd.PropertyName == FldNm_SubtotalbyName)
                            {
                                subtotalingSortDescription = sd;
                            }

                            if ((groupingSortDescription.HasValue) && (subtotalingSortDescription.HasValue))
                            {
                                break;
                            }
                        }

                        // A missing subtotal key is put in front. Because the grouping key is
                        // placed at position 0 afterwards, the subtotal key ends up second.
                        if (!subtotalingSortDescription.HasValue)
                        {
                            subtotalingSortDescription = new SortDescription(FldNm_SubtotalbyName, ListSortDirection.Ascending);

                            if (DataCollectionView.SortDescriptions.Count > 0)
                            {
                                DataCollectionView.SortDescriptions.Insert(0, subtotalingSortDescription.Value);
                            }
                            else
                            {
                                DataCollectionView.SortDescriptions.Add(subtotalingSortDescription.Value);
                            }
                        }

                        bool needToReOrderSorting = false;

                        if (!groupingSortDescription.HasValue)
                        {
                            // Trace with user sorts [Amount]: the subtotal insert gives [Subtotal,
                            // Amount], and the grouping insert gives [Name, Subtotal, Amount].
                            groupingSortDescription = new SortDescription(FldNm_GroupByName, ListSortDirection.Ascending);
                            needToReOrderSorting = true;
                        }
                        else
                        {
                            // If an existing grouping sort is not first, it is removed here and
                            // re-inserted at position 0 below, keeping its direction. For example,
                            // [Subtotal, Amount, Name] becomes [Name, Subtotal, Amount].
                            int index = DataCollectionView.SortDescriptions.IndexOf(groupingSortDescription.Value);
                            if (index != 0)
                            {
                                DataCollectionView.SortDescriptions.RemoveAt(index);
                                needToReOrderSorting = true;
                            }
                        }

                        if (needToReOrderSorting)
                        {
                            if (DataCollectionView.SortDescriptions.Count > 0)
                            {
                                DataCollectionView.SortDescriptions.Insert(0, groupingSortDescription.Value);
                            }
                            else
                            {
                                DataCollectionView.SortDescriptions.Add(groupingSortDescription.Value);
                            }
                        }
                    }
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// The default sort is employee name ascending, the same key that OnSorting forces to the
        /// front when subtotals are on.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection { new SortDescription(FldNm_GroupByName, ListSortDirection.Ascending) };
        }
        /// <summary>
        /// Set by GetTimeBillingFiltersParams and read by ApplyViewFormats, so it reflects the most
        /// recent data load.
        /// </summary>
        public SubtotalBy SubtotalByGroup { get; set; }

        public override ITimeBillingPrimaryFiltersRibbonView PrimaryFiltersView
        {
            // Created on first access and then reused, so the controls that GetDataModels sets are
            // the same ones GetTimeBillingFiltersParams reads.
            get { return _primaryFilterView ?? (_primaryFilterView = new EmployeeSlipFilterRibbonView(this)); }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFiltersView ?? (_additionalFiltersView = new EmployeeSlipDetailAdditionalFilters<EmployeeSlipSummaryDataViewModel>(this)); }
        }

        public override BaseTimeBillingDataViewProperties DataViewProperties
        {
            get { return _dataViewProperties ?? (_dataViewProperties = new TimeBillingDataViewProperties()); }
        }

        public override BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel> FilterPropertyProvider
        {
            get
            {
                // When created here, the provider has amount filtering turned off. GetDataModels
                // may later replace it with the instance stored in the report parameters.
                return _filterPropertyProvider
                    ?? (_filterPropertyProvider = new EmployeeSlipFilterProperties() { IsFilterAmountEnable = false });
            }
        }

        /// <summary>
        /// Typed view of FilterPropertyProvider. Reading it creates the provider if none exists
        /// yet.
        /// </summary>
        private EmployeeSlipFilterProperties FilterPropeties
        {
            get { return (EmployeeSlipFilterProperties)FilterPropertyProvider; }
        }

        /// <summary>
        /// True when the filter provider's activity type is Hourly. ApplyViewFormats uses it to
        /// decide how the hour figures are shown under an employee subtotal.
        /// </summary>
        public bool IsHourly
        {
            get { return FilterPropeties.ActivityType == ActivityType.Hourly; }
        }
    }
}
