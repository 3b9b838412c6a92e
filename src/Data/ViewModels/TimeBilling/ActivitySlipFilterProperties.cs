/*
 * Holds the filter settings of the activity slip report and turns them into one query predicate
 * over activity log rows. Selection properties (activity type, slip status, activity and employee
 * lists) sit beside a lazily created additional filter group that carries the amount, ID, notes,
 * identifier and job criteria. BuildFilters starts from the base predicate and ANDs one clause for
 * each criterion that is set. HasFilters and ResetFilters use the same defaults, so after a reset
 * only the group can report filters.
 */
using VALNEVIK.Huxley.RF.Data.Access.DAO;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using System.Linq.Expressions;
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Resources.TimeBilling;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Resources;
using System.Linq;

using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.Presentation.API;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
   [Serializable]
   public class ActivitySlipFilterProperties : BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel>, IActivitySlipFilterProperties
   {
      /// <summary>
      /// Backing field for TimeBillingFilterGroup. The getter creates it on first read, and
      /// BuildFilters also reads it directly.
      /// </summary>
      public TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>
         _activitySlipFilterGroup;


      /// <summary>
      /// Starts with the same defaults that ResetFilters restores and HasFilters treats as
      /// unfiltered.
      /// </summary>
      public ActivitySlipFilterProperties()
     : base()
      {
         ActivityType = ActivityType.ActivitySlipActivityType;
         SlipStatus = SlipStatus.All;
      }

      /// <summary>
      /// Restores the constructor's defaults and resets the group. The base ResetFilters is not
      /// called here.
      /// </summary>
      public override void ResetFilters()
      {
         ActivitiesFilter = null;
         EmployeesFilter = null;
         ActivityType = ActivityType.ActivitySlipActivityType;
         SlipStatus = SlipStatus.All;
         TimeBillingFilterGroup.Reset();
      }

      #region Base Data Properties

      /// <summary>
      /// This one is passed from Primary Ribbon Filters ActivitySlip
      /// </summary>
      [ReportFilterProperty(ReportFilterType.Selection)]
      public ActivityType ActivityType { get; set; }

      [ReportFilterProperty(ReportFilterType.Selection)]
      public SlipStatus SlipStatus { get; set; }

      [ReportFilterProperty(ReportFilterType.Selection)]
      public IEnumerable<int> ActivitiesFilter { get; set; }

      [ReportFilterProperty(ReportFilterType.Selection)]
      public IEnumerable<int> EmployeesFilter { get; set; }

      [ReportFilterProperty(ReportFilterType.Full)]
      public override BaseTimeBillingFilterGroup<RFActivityLogBaseDataModel> TimeBillingFilterGroup
      {
         get
         {
            if (_activitySlipFilterGroup == null)
            {
               _activitySlipFilterGroup = new TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>();
            }
            return _activitySlipFilterGroup;
         }
      }

      /// <summary>
      /// Gets a value indicating whether there is any filter defined
      /// </summary>
      /// <returns>True if any criteria are defined</returns>
      public override bool HasFilters
      {
         get
         {
            // A non-empty activity or employee list or any non-default type or status counts as a
            // filter; otherwise the answer comes from the group.
            if ((ActivitiesFilter != null && ActivitiesFilter.Any())
            || (EmployeesFilter != null && EmployeesFilter.Any())
            || ActivityType != ActivityType.ActivitySlipActivityType
            || SlipStatus != SlipStatus.All)
            {
               return true;
            }

            return TimeBillingFilterGroup.HasFilters;
         }
      }

      #endregion

      #region Building Query filter


      protected override Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters()
      {
         // The lambdas below capture this, not copies of the filter values, so they read the
         // current values when the predicate is evaluated. Changing a filter after building
         // therefore changes what the predicate matches.
         var queryFilter = base.BuildFilters();
         if (ActivitiesFilter != null && ActivitiesFilter.Any())
         {
            // A null or empty list skips this step, as in HasFilters. A row with a null
            // ActivityID is skipped.
            queryFilter = queryFilter.And(t => t.ActivityID.HasValue && ActivitiesFilter.Contains(t.ActivityID.Value));
         }
         if (EmployeesFilter != null && EmployeesFilter.Any())
         {
            queryFilter = queryFilter.And(t => EmployeesFilter.Contains(t.GroupEmpID));
         }

         // Add filter for SlipStatus
         if(SlipStatus == SlipStatus.Unpaid)
         {
                // Unpaid keeps rows where both balances are non-zero and the status value is 1.
                // For example, a row with zero hours but an open amount is excluded.
                queryFilter = queryFilter.And(t => t.BalanceAmount != 0 && t.BalanceHours != 0 && (int)t.ActivityStatus == 1);
         }
         else if(SlipStatus == SlipStatus.PartlyPaidOrChargedFull)
         {
                // This status keeps a row when either balance is non-zero. For example, amount 0
                // with 2 hours left passes.
                queryFilter = queryFilter.And(t => t.BalanceAmount != 0 || t.BalanceHours != 0);
         }

         // Add Filter for Amount
         if (TimeBillingFilterGroup.AmountFromFilter.HasValue)
         {
            // Amount bounds are inclusive: with From 100 and To 200, rows of 100 and 200 both
            // pass.
            queryFilter = queryFilter.And(t => t.Amount >= this.TimeBillingFilterGroup.AmountFromFilter);
         }
         if (TimeBillingFilterGroup.AmountToFilter.HasValue)
         {
            queryFilter = queryFilter.And(t => t.Amount <= this.TimeBillingFilterGroup.AmountToFilter);
         }

         // Add Filter for the slip ID range; an empty bound applies no limit.
         if (!string.IsNullOrEmpty(TimeBillingFilterGroup.IDFromFilter))
         {
            // The ID order comes from the CompareTo results of the group's IDComparerFrom and
            // IDComparerTo against each SlipID.
            queryFilter = queryFilter.And(t => this.TimeBillingFilterGroup.IDComparerFrom.CompareTo(t.SlipID) >= 0);
         }
         if (!string.IsNullOrEmpty(TimeBillingFilterGroup.IDToFilter))
         {
            queryFilter = queryFilter.And(t => this.TimeBillingFilterGroup.IDComparerTo.CompareTo(t.SlipID) <= 0);
         }

         // Add Filter for Slip Notes: the text is found case-insensitively in the notes; slips
         // without notes are dropped.
         if (!string.IsNullOrEmpty(TimeBillingFilterGroup.SlipNotesFilter))
         {
            queryFilter = queryFilter.And(t => t.Notes != null && t.Notes.IndexOf(this.TimeBillingFilterGroup.SlipNotesFilter, StringComparison.CurrentCultureIgnoreCase) > -1);
         }

         // With the default type this clause is true for every row. Otherwise the row's type must
         // equal the selected one by integer value.
         queryFilter = queryFilter.And(t => ActivityType == ActivityType.ActivitySlipActivityType || (int)t.ActivityType == (int)ActivityType);
            
         if (_activitySlipFilterGroup != null)
         {
            if (_activitySlipFilterGroup.IdentifierFilter != null)
            {
               // Matching each row's Identifier is left to TimeBillingHelper.IsMatchIdentifier.
               queryFilter = queryFilter.And(C => TimeBillingHelper.IsMatchIdentifier(this._activitySlipFilterGroup.IdentifierFilter, C.Identifier));
            }


            if (_activitySlipFilterGroup.JobFilters != null)
            {
               // A null JobId is treated as 0, so rows without a job pass only if 0 is in the
               // list. A non-null but empty list matches no row.
               queryFilter = queryFilter.And(t => _activitySlipFilterGroup.JobFilters.Contains(t.JobId.HasValue ? t.JobId.Value : 0));
            }

         }

         return queryFilter;
      }

      #endregion
   }
}
