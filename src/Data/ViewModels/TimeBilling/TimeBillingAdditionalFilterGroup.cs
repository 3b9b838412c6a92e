/*
 * Adds a job ID list to the base time-billing filter group for any time-billing data model. Reset
 * clears the list after the base reset, and HasFilters adds it to the base check.
 */
using System;
using System.Collections.Generic;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling;

namespace  VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling {
	[Serializable]
	public class TimeBillingAdditionalFilterGroup<DM> : BaseTimeBillingFilterGroup<DM> where DM: class, IRFTimeBillingBaseDataModel {
		#region ActivityLogFilterGroup Members

		[ReportFilterProperty(ReportFilterType.Additional)]
		public IEnumerable<int> JobFilters {
			get;
			set;
		}

		[ReportFilterProperty(ReportFilterType.Additional)]
		public virtual TimeBillingAdditionalFilterGroup<DM> TimeBillingAdditionalFiltersGroup {
			get { return null; }
		}

		#endregion
		#region Overrides BaseTimeBillingFilterGroup

		public override void Reset() {
			base.Reset();

			JobFilters = null;
		}

		public override bool HasFilters {
			get {
				// Any non-null list counts, even an empty one. BuildFilters in
				// ActivityLogFilterProperties then applies it as a clause that no row passes.
				return base.HasFilters ||
				       JobFilters != null;
			}
		}
	
		#endregion
	}
}
