/*
 * Builds the job slip summary report on top of the job slip detail view model. It reads the filter
 * parameters, fetches summary rows for the chosen date range, job, slip status, activity type and
 * subtotal type, then fills each row's display fields for the current subtotal grouping. The
 * ribbon's subtotal checkbox decides whether a job number key and a subtotal name key sit in the
 * collection view's sort list. After each regeneration of the data collection, the job header sort
 * is rebuilt to match the checkbox again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
    public class JobSlipSummaryDataViewModel : JobSlipDetailDataViewModel
    {
        public JobSlipSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection saleParams)
            : base(context, saleParams)
        {
        }

        public JobSlipSummaryDataViewModel()
        {
        }

        protected override ObservableCollection<RFActivityLogBaseDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var parameters = GetFiltering(dataParameters);
            var models = RFDataViewModelFactory.GetJobSummary(parameters.FromDate, parameters.ToDate, parameters.JobId, parameters.ActivitySlipStatus, parameters.ActivityType, parameters.SubTotalType);
            // Formats every fetched model in place before wrapping, so the returned collection
            // already holds display values; rows are neither filtered nor reordered.
            models.ForEach(ApplyViewFormats);

            return new ObservableCollection<RFActivityLogBaseDataModel>(models);
        }


        /// <summary>
        /// ViewSubtotalbyName starts as SubtotalbyName and is replaced only for the JobName
        /// grouping. Only the Job grouping writes the five numeric view fields through
        /// DecimalConverter. The card ID groupings take the card ID from the customer or employee
        /// details, and any other grouping sets just the subtotal name.
        /// </summary>
        void ApplyViewFormats(RFActivityLogBaseDataModel model)
        {
            model.ViewSubtotalbyName = model.SubtotalbyName;

            switch (SubtotalByGroup)
            {
                case SubtotalBy.Job:
                    model.ViewUnits = DecimalConverter.Convert(model.Units);
                    model.ViewAdjustNo = DecimalConverter.Convert(model.AdjustNo);
                    model.ViewBillableNo = DecimalConverter.Convert(model.BillableNo);
                    model.ViewBilledNo = DecimalConverter.Convert(model.BilledNo);
                    model.ViewBalanceNo = DecimalConverter.Convert(model.BalanceNo);
                    break;
                case SubtotalBy.JobName:
                    model.ViewSubtotalbyName = model.JobDetails.JobName;
                    break;
                case SubtotalBy.CustomerCardID:
                    model.ViewCardID = model.CustomerDetails.CardID;
                    break;
                case SubtotalBy.EmployeeCardID:
                    model.ViewCardID = model.EmployeeDetails.CardID;
                    break;
            }
        }

        /// <summary>
        /// Removes any existing job number key first so it is never listed twice, then re-adds it
        /// at index 0, making it the primary key, only when the box is ticked. An unticked or null
        /// box, or a ribbon of another type, leaves the key removed. Example: [SubtotalbyName] with
        /// the box ticked becomes [JobSlipDetailGroup.JobNo, SubtotalbyName].
        /// </summary>
        protected override void ApplyJobHeaderSubtotalSorting()
        {
            //As its doing sorting before populating in this class
            if (DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "JobSlipDetailGroup.JobNo"))
            {
                DataCollectionView.SortDescriptions.Remove(DataCollectionView.SortDescriptions.First(s => s.PropertyName == "JobSlipDetailGroup.JobNo"));
            }

            var timeBillingSummaryFilterRibbonView = _primaryFilterView as JobSlipFilterRibbonView;
            if (timeBillingSummaryFilterRibbonView != null)
            {
                if (timeBillingSummaryFilterRibbonView.chkSubtotalby.IsChecked.GetValueOrDefault())
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("JobSlipDetailGroup.JobNo", ListSortDirection.Ascending));
                }
            }
        }

        /// <summary>
        /// With no sort keys at all, the default sorting path runs instead. Otherwise a ticked box
        /// adds SubtotalbyName as the primary key if absent, and an unticked box removes it. A null
        /// box matches neither branch, so the keys stay unchanged.
        /// </summary>
        public override void ReapplySorting()
        {
            if (DataCollectionView.SortDescriptions.Any())
            {
                var timeBillingSummaryFilterRibbonView = _primaryFilterView as JobSlipFilterRibbonView;
                if (timeBillingSummaryFilterRibbonView != null)
                {
                    if (timeBillingSummaryFilterRibbonView.chkSubtotalby.IsChecked.GetValueOrDefault())
                    {
                        if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "SubtotalbyName"))
                        {
                            DataCollectionView.SortDescriptions.Insert(0, new SortDescription("SubtotalbyName", ListSortDirection.Ascending));
                        }
                    }
                    else if (timeBillingSummaryFilterRibbonView.chkSubtotalby.IsChecked == false)
                    {
                        if (DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "SubtotalbyName"))
                        {
                            DataCollectionView.SortDescriptions.Remove(
                                DataCollectionView.SortDescriptions.First(s => s.PropertyName == "SubtotalbyName"));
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
        /// JobNo ascending always comes first, then SubtotalbyName only when the box is ticked. For
        /// example, ticked gives [JobNo, SubtotalbyName], while unticked or no ribbon gives
        /// [JobNo].
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            var result = new SortDescriptionCollection();
            result.Add(new SortDescription("JobNo", ListSortDirection.Ascending));

            var timeBillingSummaryFilterRibbonView = _primaryFilterView as JobSlipFilterRibbonView;
            if (timeBillingSummaryFilterRibbonView != null)
            {
                if (timeBillingSummaryFilterRibbonView.chkSubtotalby.IsChecked.GetValueOrDefault())
                {
                    result.Add(new SortDescription("SubtotalbyName", ListSortDirection.Ascending));
                }
            }

            return result;
        }

        /// <summary>
        /// Reapplies the job header key after each regeneration so the sort list follows the
        /// current checkbox state.
        /// </summary>
        protected override void OnDataCollectionRegenerated()
        {
            ApplyJobHeaderSubtotalSorting();
        }
    }
}
