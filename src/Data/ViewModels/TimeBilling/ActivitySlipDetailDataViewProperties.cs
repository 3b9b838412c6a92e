/*
 * Holds the slip report's subtotal grouping, which starts at Date and counts as a filter only when
 * set to something else. ResetFilters puts Date back before the base reset, and the setter raises
 * a SubtotalByGroup change notice only on a real change.
 */
using System;

using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling {
	[Serializable]
	public class ActivitySlipDetailDataViewProperties : BaseTimeBillingDataViewProperties{
		#region Private Constants

		private const SubtotalBy SubtotalByDefault = SubtotalBy.Date;

		#endregion
		#region Private Fields

		private SubtotalBy _subtotalByGroup = SubtotalByDefault;

		#endregion
		#region VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Filters.ReportFilterProperties

		public override void ResetFilters() {
			this.SubtotalByGroup = SubtotalByDefault;

			base.ResetFilters();
		}

		#endregion
		#region Overrides IReportFilterPropertiesBase

		public override bool HasFilters {
			get {
				return this.SubtotalByGroup != SubtotalBy.Date;
			}
		}

		#endregion

		[ReportFilterProperty(ReportFilterType.Primary)]
		public SubtotalBy SubtotalByGroup {
			get { return this._subtotalByGroup; }
			set {
				// Assigning the current value, such as Date to Date, raises no event.
				if (this._subtotalByGroup != value) {
					this._subtotalByGroup = value;
					this.RaisePropertyChangedEvent("SubtotalByGroup", value);
				}
			}
		}
	}
}
