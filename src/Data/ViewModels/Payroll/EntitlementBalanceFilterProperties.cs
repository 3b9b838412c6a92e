/*
 * Turns entitlement balance filter settings into one LINQ predicate over
 * RFEntitlementBalanceDataModelBase. Each clause tests the row's Employee or Entitlement: the id
 * lists match Employee.Id and Entitlement.Id, and the card-group values match the employee's
 * custom-list values and card tags. HasFilters is true when either id list is set or any
 * card-group value is non-empty. ResetFilters nulls both lists and resets the group, which is
 * created on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	[Serializable]
	public class EntitlementBalanceFilterProperties : ReportFilterProperties<RFEntitlementBalanceDataModelBase>
	{
		private EntilementBalanceCardFilterGroup _cardFilterGroup;

		public override void ResetFilters()
		{
			EmployeeIds = null;
            EntiltlementIds = null;
			CardFilterGroup.Reset();
		}

		public override bool HasFilters
		{
			get
			{
                return EmployeeIds != null 
                        || EntiltlementIds != null 
                        || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1) 
                        || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2) 
                        || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3)
                        || !string.IsNullOrEmpty(CardFilterGroup.Identifiers);
			}
		}

		protected override Expression<Func<RFEntitlementBalanceDataModelBase, bool>> BuildFilters()
		{
			var filter = PredicateBuilder.True<RFEntitlementBalanceDataModelBase>();

			if (EmployeeIds != null)
			{
				// A non-null but empty list adds a clause that no row can pass.
				filter = filter.And(t => EmployeeIds.Contains(t.Employee.Id));
			}

            if (EntiltlementIds != null)
			{
                filter = filter.And(t => EntiltlementIds.Contains(t.Entitlement.Id));
			}

			// Always true, because the getter creates the group when none exists.
			if (CardFilterGroup != null)
			{
				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
				{
					filter = filter.And(t => t.Employee.CustomListValue1 == CardFilterGroup.CustomListDesc1);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
				{
					filter = filter.And(t => t.Employee.CustomListValue2 == CardFilterGroup.CustomListDesc2);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
				{
					filter = filter.And(t => t.Employee.CustomListValue3 == CardFilterGroup.CustomListDesc3);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.Identifiers))
				{
					// Each identifier character must appear in at least one of the employee's card
					// tags, and different characters may match different tags: with "AB", tags
					// "A1" and "B2" together pass.
					filter = filter.And(t => t.Employee.CardTags != null && CardFilterGroup.Identifiers.All(c => t.Employee.CardTags.Any(tag => tag.Identifier.Contains(c))));
				}
			}

			return filter;
		}
		/// <summary>
		/// Unlike CardFilterGroup, neither id list carries the storable attribute.
		/// </summary>
		public IEnumerable<int> EmployeeIds { get; set; }
        public IEnumerable<int> EntiltlementIds { get; set; }
		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public EntilementBalanceCardFilterGroup CardFilterGroup
		{
			get { return _cardFilterGroup ?? (_cardFilterGroup = new EntilementBalanceCardFilterGroup()); }
		}
	}
}
