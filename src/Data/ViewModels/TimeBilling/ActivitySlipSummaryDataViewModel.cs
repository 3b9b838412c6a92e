/*
 * Builds the summary form of the activity slip report by collapsing the filtered slip rows into
 * one row per activity and subgroup. UpdateViewData picks the subtotal mode from the report
 * parameter or the filter ribbon. SubGroupBy then stamps that mode on each row and replaces
 * FilteredDataModels with the summed rows, and only after that does the base refresh run. Sorting
 * defaults to the activity identifier. While subtotalling is ticked, OnSorting keeps the activity
 * identifier and subtotal-by fields at the front of the view's sort order.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Core.Data.Models.Collections;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.Utilities.Reflection;
using System.Collections.ObjectModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public class ActivitySlipSummaryDataViewModel : ActivitySlipDetailDataViewModel
    {
        /// <summary>
        /// Built once by GetDefaultSorting and then returned on every later call.
        /// </summary>
        private SortDescriptionCollection DefaultSorting;
        private string SortField01;
        
        /// <summary>
        /// Property names are resolved once from expressions, so OnSorting can match them against
        /// each SortDescription.PropertyName.
        /// </summary>
        private static readonly string FldNm_GroupByName = ObjectDescriber.GetName<RFActivityLogBaseDataModel, string>(dm => dm.ActivityIdentifier);
        private static readonly string FldNm_SubtotalbyName = ObjectDescriber.GetName<RFActivityLogBaseDataModel, string>(dm => dm.SubtotalbyName);

        public ActivitySlipSummaryDataViewModel(RFDataParameterCollection dataParameters)
            : base(null, dataParameters) 
        {
            
        }

        protected override void UpdateViewData()
        {
            // The report parameter is the fallback, with Estimatedhours used when it is absent. A
            // checked ribbon checkbox overrides it with the combo's selection.
            SubtotalBy subtotalBy = GetReportParameter<SubtotalBy>("SUBTOTALBY", SubtotalBy.Estimatedhours);

            var primaryFilterView = _primaryFilterView as ActivitySlipFilterRibbonView;
            if (primaryFilterView != null && primaryFilterView.chkSubtotalby.IsChecked == true) {
                subtotalBy = primaryFilterView.cmbSubtotalBy.SelectedValue;
            }
            
            // Grouping must finish before base.UpdateViewData, so the base refresh works on the
            // summed rows rather than the raw slips.
            SubGroupBy(subtotalBy);

            base.UpdateViewData();
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get
            {
                // The summary view offers no additional filters panel.
                return null;
            }
        }

        /// <summary>
        /// Replaces FilteredDataModels with one summed row per distinct (ActivityID, SubGroupId)
        /// pair. Calling it twice would regroup rows that are already summaries.
        /// </summary>
        protected void SubGroupBy(SubtotalBy subtotalBy)
        {
            // The chosen mode is set on every row before the grouping query runs, and each summary
            // copies it from its group's first row.
            foreach (var activityLog in FilteredDataModels)
            {
                activityLog.SubtotalbyType = subtotalBy; 
            }

            var groups = from m in FilteredDataModels
                         group m by new { m.ActivityID, m.SubGroupId } into g
                         select g;

            var index = 0;
            var sums = new ObservableCollection<RFActivityLogBaseDataModel>();
            foreach (var c in groups)
            {
                var dm = c.First();
                // Ids are 1-based and follow the order in which groups are enumerated. For three
                // groups they are 1, 2, 3.
                index++;
                var ret = new ActivitySlipSummaryModel();
                ret.Id = index;
                ret.ActivityType = dm.ActivityType;
                // Stored as a bool that is true only when the first row's status equals
                // ActivityStatus.Activity.
                ret.ActivityStatus = (dm.ActivityStatus == ActivityStatus.Activity);
                ret.Activity = dm.Activity;
                ret.SubtotalbyType = dm.SubtotalbyType;
                ret.ActivityID = dm.ActivityID;
                ret.EmployeeDetails = dm.ViewEmployeeDetails;
                ret.JobDetails = dm.JobDetails;
                ret.CustomerDetails = dm.CustomerDetails;
                ret.SupplierDetails = dm.ViewSupplierDetails;
                // Quantity and money fields are summed across the group. For example, slips of 2
                // and 3 hours give 5.
                ret.Units = c.Sum(m => m.Units);
                ret.EstCost = c.Sum(m => m.EstCost);
                ret.EstProfit = c.Sum(m => m.EstProfit);
                ret.AdjustNo = c.Sum(m => m.AdjustNo);
                ret.BillableNo = c.Sum(m => m.BillableNo);
                ret.BilledNo = c.Sum(m => m.BilledNo);
                ret.BalanceNo = c.Sum(m => m.BalanceNo);
                ret.Amount = c.Sum(m => m.Amount);
                ret.AdjustAmount = c.Sum(m => m.AdjustAmount);
                ret.BillableAmount = c.Sum(m => m.BillableAmount);
                ret.BilledAmount = c.Sum(m => m.BilledAmount);
                ret.BalanceAmount = c.Sum(m => m.BalanceAmount);
                // Rate is not summed; it comes from the group's first row, so two slips at a rate of 50 give 50.
                ret.Rate = dm.Rate;
                ret.Hours = c.Sum(m => m.Hours);
                ret.AdjustHours = c.Sum(m => m.AdjustHours);
                ret.BilledHours = c.Sum(m => m.BilledHours);
                ret.BalanceHours = c.Sum(m => m.BalanceHours);
                ret.GroupActivityID = dm.GroupActivityID;
                ret.GroupCustomerID = dm.GroupCustomerID;
                ret.GroupEmpID = dm.GroupEmpID;
                ret.ActivityIdentifier = dm.ActivityIdentifier;
                ret.ActivityRateBasis = dm.ActivityRateBasis;
                ret.ActivityRateToUse = dm.ActivityRateToUse;
                // A null ActivityID becomes 0.
                ret.ActivityRecordId = dm.ActivityID ?? 0;
                ret.ActivitySlipRecordId = dm.ActivitySlipRecordId;
                // Notes from every row are joined with semicolons, and a null note adds an empty
                // segment. For example, "a", null and "b" give "a;;b".
                ret.Notes = string.Join(";", c.Select(m => m.Notes));

                sums.Add(new RFActivityLogBaseDataModel(ret));
            }

            FilteredDataModels = sums;
        }

        /// <summary>
        /// Lazily builds and caches a single ascending sort on the activity identifier.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            if (DefaultSorting == null)
            {
                if (SortField01 == null)
                {
                    SortField01 = ObjectDescriber.GetName<RFActivityLogBaseDataModel, string>(dm => dm.ActivityIdentifier);
                }

                DefaultSorting = new SortDescriptionCollection();
                DefaultSorting.Add(new SortDescription(SortField01, ListSortDirection.Ascending));
            }
            return DefaultSorting;
        }
        
        protected override void OnSorting()
        {
            // An empty sort list falls through to DefaultSortingWhenNoSorting. Otherwise the list
            // is only adjusted while the subtotal checkbox is ticked.
            if (base.DataCollectionView.SortDescriptions.Count > 0)
            {
                if (_primaryFilterView != null && _primaryFilterView.chkSubtotalby != null)
                {
                    if (_primaryFilterView.chkSubtotalby.IsChecked.GetValueOrDefault(false))
                    {
                        SortDescription? sortDesc_GroupBy = null;
                        SortDescription? sortDesc_SubtotalBy = null;
                        
                        // Takes the first sort entry for each of the two fields and stops early
                        // once both are found.
                        foreach (var sortDesc in base.DataCollectionView.SortDescriptions)
                        {
                            if (!sortDesc_GroupBy.HasValue && sortDesc.PropertyName == FldNm_GroupByName) { sortDesc_GroupBy = sortDesc; }
                            if (!sortDesc_SubtotalBy.HasValue && sortDesc.PropertyName == FldNm_SubtotalbyName) { sortDesc_SubtotalBy = sortDesc; }
                            if (sortDesc_GroupBy.HasValue && sortDesc_SubtotalBy.HasValue) break;
                        }

                        // A missing subtotal-by sort is inserted at position 0. Any existing
                        // group-by entry is pushed down, which the step below then corrects.
                        if (!sortDesc_SubtotalBy.HasValue)
                        {
                            sortDesc_SubtotalBy = new SortDescription(FldNm_SubtotalbyName, ListSortDirection.Ascending);
                            if (base.DataCollectionView.SortDescriptions.Count > 0)
                            {
                                base.DataCollectionView.SortDescriptions.Insert(0, sortDesc_SubtotalBy.Value);
                            }
                            else
                            {
                                base.DataCollectionView.SortDescriptions.Add(sortDesc_SubtotalBy.Value);
                            }
                        }

                        var secondStep = false;
                        if (!sortDesc_GroupBy.HasValue)
                        {
                            sortDesc_GroupBy = new SortDescription(FldNm_GroupByName, ListSortDirection.Ascending);
                            secondStep = true;
                        }
                        else
                        {
                            // A group-by entry not at position 0 is removed so it can be
                            // reinserted at the front. It can end up off the front just because
                            // the subtotal-by entry was inserted above it.
                            var _idx = base.DataCollectionView.SortDescriptions.IndexOf(sortDesc_GroupBy.Value);
                            if (_idx != 0)
                            {
                                base.DataCollectionView.SortDescriptions.RemoveAt(_idx);
                                secondStep = true;
                            }
                        }

                        // The resulting order starts with the activity identifier, then
                        // subtotal-by, then the user's fields. For example, a single Amount sort
                        // becomes ActivityIdentifier, SubtotalbyName, Amount.
                        if (secondStep) {
                            if (base.DataCollectionView.SortDescriptions.Count > 0)
                            {
                                base.DataCollectionView.SortDescriptions.Insert(0, sortDesc_GroupBy.Value);
                            }
                            else
                            {
                                base.DataCollectionView.SortDescriptions.Add(sortDesc_GroupBy.Value);
                            }
                        }
                    }
                }

                return;
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }
    }
}
