/*
 * Filter settings for customer slip reports over activity log records.
 * CustomerSlipFilterProperties holds the customer, activity type, slip status, card custom-list,
 * identifier and job filters, and reports whether any of them differ from their defaults. It
 * builds one predicate expression by ANDing its conditions onto the base class's predicate. The
 * summary subclass returns PredicateBuilder.True instead. CustomerSlipAdditionalFilters registers
 * the job and custom-list properties of the current filter provider's groups with a result list,
 * casting the provider to the concrete types declared here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Resources.Properties;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	[Serializable]
	public class CustomerSlipFilterProperties : BaseTimeBillingFilterProperties<RFActivityLogBaseDataModel>,
	                                            ICustomerSlipFilterProperties
	{
		/// <summary>
		///     Sets intial Customer Slip Filters
		/// </summary>
		public CustomerSlipFilterProperties()
		{
			// These defaults must match ResetFilters and the baseline that HasFilters compares
			// against. Changing one means changing all three.
			ActivityType = ActivityType.Customer;
			SlipStatus = SlipStatus.All;
		}

		/// <summary>
		/// Created lazily in the CustomerSlipFilterGroup getter. TimeBillingFilterGroup returns
		/// this same instance, so the base class and this class share one group.
		/// </summary>
		private TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel> _customerSlipFilterGroup;

		private CardSummaryCardFilterGroup _cardFilterGroup;

		/// <summary>
		///     Custom resetter for the filters
		/// </summary>
		public override void ResetFilters()
		{
			// The groups are reached through their getters, which create them if needed, so
			// neither is null here.
			CustomersFilter = null;
			TimeBillingFilterGroup.Reset();
			CardFilterGroup.Reset();
			ActivityType = ActivityType.Customer;
			SlipStatus = SlipStatus.All;
		}

		public ActivityType ActivityType { get; set; }

		public SlipStatus SlipStatus { get; set; }

		/// <summary>
		/// Both null and an empty sequence mean no customer restriction, here and in BuildFilters.
		/// </summary>
		[ReportFilterPropertyAttribute(ReportFilterType.SingleValue)]
		public IEnumerable<int> CustomersFilter { get; set; }

		public TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel> CustomerSlipFilterGroup
		{
			get { return _customerSlipFilterGroup ?? (_customerSlipFilterGroup = new TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>()); }
		}

		[ReportFilterProperty(ReportFilterType.Hierarchical)]
		public override BaseTimeBillingFilterGroup<RFActivityLogBaseDataModel> TimeBillingFilterGroup
		{
			// Returns the lazily created CustomerSlipFilterGroup, so Reset and HasFilters on this
			// property act on the same object BuildFilters reads.
			get { return CustomerSlipFilterGroup; }
		}

		/// <summary>
		///     Checks to see if any filters were set.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
				// True as soon as any setting differs from its default. For example, SlipStatus
				// other than All counts as a filter even with no customers chosen.
				return (CustomersFilter != null && CustomersFilter.Any())
				       || TimeBillingFilterGroup.HasFilters
				       || ActivityType != ActivityType.Customer
				       || SlipStatus != SlipStatus.All
				       || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)
				       || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)
				       || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3);
			}
		}

		/// <summary>
		///     Constructs the filters
		/// </summary>
		/// <returns>Filter Expression</returns>
		protected override Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters()
		{
			// Each condition below is ANDed onto the base predicate, so a record must pass all of
			// them.
			var filters = base.BuildFilters();

			if (CustomersFilter != null && CustomersFilter.Any())
			{
				// A null or empty list adds no condition. Slips with no customer are compared as 0.
				filters = PredicateBuilder.And(filters, t => CustomersFilter.Contains(t.GroupCustomerID.GetValueOrDefault()));
			}

			// The getter creates the group on demand, so this block runs on every call.
			if (CustomerSlipFilterGroup != null)
			{
				// Exact string equality against the customer's details. For example,
				// CustomListDesc1 "A" keeps only records whose CustomerDetails.CustomListNo1 is
				// "A". A null or empty description adds no condition.
				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
				{
					filters = PredicateBuilder.And(filters,
					                                 t => t.CustomerDetails.CustomListNo1 == CardFilterGroup.CustomListDesc1);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
				{
					filters = PredicateBuilder.And(filters,
					                                 t => t.CustomerDetails.CustomListNo2 == CardFilterGroup.CustomListDesc2);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
				{
					filters = PredicateBuilder.And(filters,
					                                 t => t.CustomerDetails.CustomListNo3 == CardFilterGroup.CustomListDesc3);
				}

				// Added whenever the identifier filter is non-null. The matching rule lives in
				// TimeBillingHelper.IsMatchIdentifier.
				if (CustomerSlipFilterGroup.IdentifierFilter != null)
					filters = PredicateBuilder.And(filters,
												   C => TimeBillingHelper.IsMatchIdentifier(CustomerSlipFilterGroup.IdentifierFilter, C.Identifier));

				// Only null is skipped here, so a non-null empty list matches no record. Records
				// without a job are compared as 0, so including 0 in the list keeps jobless slips.
				if (CustomerSlipFilterGroup.JobFilters != null)
				{
					filters = PredicateBuilder.And(filters,
												   t => CustomerSlipFilterGroup.JobFilters.Contains(t.JobId.HasValue ? t.JobId.Value : 0));
				}
			}

			return filters;
		}

		/// <summary>
		///     The card filter group (contains filters)
		/// </summary>
		[ReportFilterProperty(ReportFilterType.Hierarchical)]
		public CardSummaryCardFilterGroup CardFilterGroup
		{
			// Created on first access, so callers such as HasFilters and ResetFilters never see
			// null.
			get { return _cardFilterGroup ?? (_cardFilterGroup = new CardSummaryCardFilterGroup()); }
		}
	}

	[Serializable]
	public class CustomerSlipSummaryFilterProperties : CustomerSlipFilterProperties{
        /// <summary>
        ///     Constructs the filters
        /// </summary>
        /// <returns>Filter Expression</returns>
        protected override Expression<Func<RFActivityLogBaseDataModel, bool>> BuildFilters()
        {
            // The base predicate is not called, so none of the inherited or customer-slip
            // conditions apply to summary reports.
            return PredicateBuilder.True<RFActivityLogBaseDataModel>();
        }
    }

	public class CustomerSlipAdditionalFilters : BaseTimeBillingAdditionalFilters<BaseTimeBillingDataViewModel, RFActivityLogBaseDataModel>
	{
		public CustomerSlipAdditionalFilters(BaseTimeBillingDataViewModel dvm) : base(dvm)
		{
		}

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var resultCommittingList = base.DefineResultCommittingList();

			// Cast through object to the concrete generic group. This throws InvalidCastException
			// if the provider's group is a different type.
			var timeBillingFilterGroup = (TimeBillingAdditionalFilterGroup<RFActivityLogBaseDataModel>) (object) DataViewModel.FilterPropertyProvider.TimeBillingFilterGroup;
			// Registers JobFilters against the jobs selection window's mapping key.
			resultCommittingList.Set(timeBillingFilterGroup, obj => obj.JobFilters, JobsSelectionWindow.MappingKeys.Jobs);

			// Requires the provider to be a CustomerSlipFilterProperties, which includes the
			// summary subclass.
			var cardSummaryCardFilterGroup = ((CustomerSlipFilterProperties) DataViewModel.FilterPropertyProvider).CardFilterGroup;
			// Registers each custom-list description against its key, the same three values
			// BuildFilters compares with CustomListNo1 to CustomListNo3.
			resultCommittingList.Set(cardSummaryCardFilterGroup, obj => obj.CustomListDesc1, TimeBillingAdditionalFilterView.MappingKeys.CustomList1);
			resultCommittingList.Set(cardSummaryCardFilterGroup, obj => obj.CustomListDesc2, TimeBillingAdditionalFilterView.MappingKeys.CustomList2);
			resultCommittingList.Set(cardSummaryCardFilterGroup, obj => obj.CustomListDesc3, TimeBillingAdditionalFilterView.MappingKeys.CustomList3);

			return resultCommittingList;
		}
	}
}
