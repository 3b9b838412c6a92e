using System;
using System.Runtime.Serialization;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	/// <summary>
	/// Only the subtotal flag and choice are written by GetObjectData and read back by the
	/// serialization constructor; other state is not saved here.
	/// </summary>
	[System.Serializable()]
	public class TimeBillingDataViewProperties : BaseTimeBillingDataViewProperties, ISerializable
	{
		private bool _isSubtotalByChecked = false;
		private Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy _subtotalBy;
		
		public TimeBillingDataViewProperties()
		{
		}
		
		/// <summary>
		/// Reset all filters
		/// </summary>
		public override void ResetFilters()
		{
			base.ResetFilters();

			IsSubtotalByChecked = false;
			SubtotalBy =
				default(Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy);
		}
		
		public TimeBillingDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
		{
			// Keys must match those written in GetObjectData; a missing key makes GetValue throw.
			IsSubtotalByChecked = (bool)oInfo.GetValue("IsSubtotalByChecked", typeof(bool));
			SubtotalBy =
				(Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy)oInfo.GetValue("SubtotalBy", typeof(Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy));
		}

		void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
		{
			oInfo.AddValue("IsSubtotalByChecked", IsSubtotalByChecked);
			oInfo.AddValue("SubtotalBy", SubtotalBy);
		}

		/// <summary>
		/// Only the subtotal flag counts as a filter here; the chosen subtotal value alone does
		/// not.
		/// </summary>
		public override bool HasFilters
		{
			get
			{
				return IsSubtotalByChecked;
			}
		}

		/// <summary>
		/// Whether subtotal by is checked or not
		/// </summary>
		public bool IsSubtotalByChecked
		{
			get
			{
				return _isSubtotalByChecked;
			}
			set
			{
				// Assigns and raises ShowSubtotal whenever the value changes or the flag is already
				// true, so setting false always takes effect.
				if (_isSubtotalByChecked != value
					|| _isSubtotalByChecked == true)
				{
					_isSubtotalByChecked = value;
					RaisePropertyChangedEvent("ShowSubtotal", value);
				}
			}
		}

		/// <summary>
		/// Selected subtotal by
		/// </summary>
		public Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy SubtotalBy
		{
			get
			{
				// Always return SubtotalBy_None when IsSubtotalByChecked = false
				if (this._isSubtotalByChecked == false)
				{
					return Huxley.Presentation.API.Reporting.Reports.TimeBilling.SubtotalBy.None;
				}

				return _subtotalBy;
			}
			set
			{
				if (_subtotalBy != value)
				{
					_subtotalBy = value;
					RaisePropertyChangedEvent("SubtotalByGroup", value);
				}
			}
		}
	}
}
