/*
 * Holds the shared filter values for time-billing report entities: an ID range, an amount range,
 * slip notes and an identifier, each marked as a base report filter. Setting either ID bound
 * through its property also rebuilds the matching public IDComparer, keeping the comparer in step
 * with the string. Reset clears all six values, and HasFilters reports whether any of them is set.
 * Both search methods return null at this level.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections.Generic;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	[Serializable]
	public abstract class BaseTimeBillingFilterGroup<DM> : ReportEnityFilterGroup<DM>
		where DM : class, IRFTimeBillingBaseDataModel
	{
		#region Local Variables

		/// <summary>
		/// Public and writable, but assigning it directly does not change IDFromFilter. Only the
		/// property setter keeps the two aligned.
		/// </summary>
		public IDComparer IDComparerFrom;
		private string _IDFromFilter;
		public IDComparer IDComparerTo;
		private string _IDToFilter;

		#endregion Local Variables

		#region Report Filter Statement Filters implementation

		public override IEnumerable<DM> SearchEntities() { return null; }
		public override IEnumerable<int> SearchEntityIds() { return null; }

		#endregion Report Filter Statement Filters implementation

		#region Data Filtering

		public override void Reset()
		{
			// Reset assigns through the properties, so both comparers are rebuilt around empty
			// strings.
			IDFromFilter = string.Empty;
			IDToFilter = string.Empty;

			AmountFromFilter = null;
			AmountToFilter = null;

			SlipNotesFilter = string.Empty;
			IdentifierFilter = string.Empty;
		}

		public virtual bool HasFilters
		{
			get
			{
				// Null and empty strings both count as unset, but any amount counts as set. For
				// example, AmountToFilter = 0 alone makes this true.
				return !string.IsNullOrEmpty(IDFromFilter) ||
					!string.IsNullOrEmpty(IDToFilter) ||
					AmountFromFilter.HasValue ||
					AmountToFilter.HasValue ||
					!string.IsNullOrEmpty(SlipNotesFilter) ||
					!string.IsNullOrEmpty(IdentifierFilter);
			}
		}

		[ReportFilterProperty(ReportFilterType.BaseFilter)]
		public string IDFromFilter
		{
			get { return _IDFromFilter; }
			set
			{
				_IDFromFilter = value;
				// A new comparer is built on every assignment, including null or empty values.
				IDComparerFrom = new IDComparer(_IDFromFilter);
			}
		}

		[ReportFilterProperty(ReportFilterType.BaseFilter)]
		public string IDToFilter
		{
			get { return _IDToFilter; }
			set
			{
				_IDToFilter = value;
				IDComparerTo = new IDComparer(_IDToFilter);
			}
		}

		[ReportFilterProperty(ReportFilterType.BaseFilter)]
		public decimal? AmountFromFilter { get; set; }
		[ReportFilterProperty(ReportFilterType.BaseFilter)]
		public decimal? AmountToFilter { get; set; }

		[ReportFilterProperty(ReportFilterType.BaseFilter)]
		public string SlipNotesFilter {	get; set; }

		[ReportFilterProperty(ReportFilterType.BaseFilter)]
		public string IdentifierFilter { get; set; }

		#endregion Data Filtering
	}
}
