/*
 * Turns the employment-details report filter settings into one LINQ predicate over
 * RFEmploymentDetailsDataModel. BuildFilters starts from an always-true expression and ANDs in a
 * clause for each setting that is present: the employee id list, each non-empty card-group value
 * and the terminated flag. HasFilters reports whether any of those settings is present, and
 * ResetFilters clears them all. The card group is created lazily on first read and then shared by
 * all three members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	[Serializable]
	public class EmploymentDetailsFilterProperties : ReportFilterProperties<RFEmploymentDetailsDataModel>
	{
		private EmploymentDetailsCardFilterGroup _cardFilterGroup;

		public override void ResetFilters()
		{
			EmployeeIds = null;
			CardFilterGroup.Reset();
			TerminatedOnly = false;
		}

		protected override Expression<Func<RFEmploymentDetailsDataModel, bool>> BuildFilters()
		{
			var filter = PredicateBuilder.True<RFEmploymentDetailsDataModel>();

			if (EmployeeIds != null)
			{
				// A non-null but empty id list still adds this clause, so no row passes.
				filter = filter.And(t => EmployeeIds.Contains(t.Id));
			}

			if (CardFilterGroup != null)
			{
				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1))
				{
					filter = filter.And(t => t.CustomList1 == CardFilterGroup.CustomListDesc1);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2))
				{
					filter = filter.And(t => t.CustomList2 == CardFilterGroup.CustomListDesc2);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3))
				{
					filter = filter.And(t => t.CustomList3 == CardFilterGroup.CustomListDesc3);
				}

				if (!string.IsNullOrEmpty(CardFilterGroup.Identifiers))
				{
					// Identifiers is treated as a set of characters: with "AB", a row passes only
					// if its Identifier contains both 'A' and 'B', in any position.
					filter = filter.And(t => !string.IsNullOrEmpty(t.Identifier) && CardFilterGroup.Identifiers.All(c => t.Identifier.Contains(c)));
				}

				// This check sits inside the card-group block, but the block always runs because
				// the CardFilterGroup getter never returns null.
				if (TerminatedOnly)
				{
					filter = filter.And(t => t.TerminationDate != null);
				}
			}

			return filter;
		}

		[ReportFilterProperty(ReportFilterType.IdsOnly)]
		public IEnumerable<int> EmployeeIds { get; set; }

		[ReportFilterProperty(ReportFilterType.IdsOnly)]
		public bool TerminatedOnly { get; set; }

		public override bool HasFilters
		{
			get
			{
				// Reading CardFilterGroup here creates the group if it does not exist yet.
				return EmployeeIds != null
					   || TerminatedOnly
					   || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc1)
					   || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc2)
					   || !string.IsNullOrEmpty(CardFilterGroup.CustomListDesc3)
					   || !string.IsNullOrEmpty(CardFilterGroup.Identifiers);
			}
		}

		[ReportFilterProperty(ReportFilterType.FilterStorable)]
		public EmploymentDetailsCardFilterGroup CardFilterGroup
		{
			get
			{
				if (_cardFilterGroup == null)
					_cardFilterGroup = new EmploymentDetailsCardFilterGroup();
				return _cardFilterGroup;
			}
		}
	}
}
