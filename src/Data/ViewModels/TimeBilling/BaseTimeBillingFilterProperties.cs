using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	/// <summary>
	/// Filter properties shared by the time-billing reports built on BaseTimeBillingDataViewModel.
	/// Each report supplies its own additional filter group through TimeBillingFilterGroup; the
	/// group's ID, amount, notes and identifier values are sent to the data service by the data
	/// view models, and the subclasses add their own row conditions on top of BuildFilters.
	/// </summary>
	[Serializable]
	public abstract class BaseTimeBillingFilterProperties<DM> : ReportFilterProperties<DM>
		where DM : class, IRFTimeBillingBaseDataModel
	{
		#region Constructor

		/// <summary>
		/// Amount filtering starts enabled; a report that takes no amount range turns it off.
		/// </summary>
		protected BaseTimeBillingFilterProperties()
		{
			IsFilterAmountEnable = true;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Clears every filter of the time-billing group.
		/// </summary>
		public override void ResetFilters()
		{
			if (TimeBillingFilterGroup != null)
			{
				TimeBillingFilterGroup.Reset();
			}
		}

		/// <summary>
		/// The start every subclass ANDs its own conditions onto: true for every row, since the
		/// group's shared filters are applied by the data service query.
		/// </summary>
		protected override Expression<Func<DM, bool>> BuildFilters()
		{
			return PredicateBuilder.True<DM>();
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// The time-billing filter group the additional filters window writes into.
		/// </summary>
		public abstract BaseTimeBillingFilterGroup<DM> TimeBillingFilterGroup { get; }

		/// <summary>
		/// Whether the report offers the amount range filter.
		/// </summary>
		public bool IsFilterAmountEnable { get; set; }

		/// <summary>
		/// True when the time-billing group has any filter set.
		/// </summary>
		public override bool HasFilters
		{
			get { return TimeBillingFilterGroup != null && TimeBillingFilterGroup.HasFilters; }
		}

		#endregion Properties
	}
}
