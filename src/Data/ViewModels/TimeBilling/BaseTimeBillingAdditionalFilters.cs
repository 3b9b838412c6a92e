/*
 * Maps the time-billing filter group's ID range, amount range, slip-notes and identifier values
 * onto the additional-filter view's mapping keys. The filters window can then carry results
 * between the view and the group. The group comes from the data view model's filter property
 * provider, so that provider must be set up before the mapping is defined.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TimeBilling;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling
{
	public class BaseTimeBillingAdditionalFilters<TDVM, DM>
		: AdditionalFiltersWindowViewModelBase<TDVM, TimeBillingAdditionalFilterView>
		where TDVM : BaseTimeBillingDataViewModel
		where DM : class, IRFTimeBillingBaseDataModel
	{
		public BaseTimeBillingAdditionalFilters(TDVM dvm)
			: base(dvm)
		{
		}

		protected TDVM DataViewModel { get { return base.DataViewModel; } }


		#region Additional Filter Result mapping

		protected override ResultCommittingList DefineResultCommittingList()
		{
			var result = new ResultCommittingList();
			// The cast goes through object because the provider's group type is not statically
			// tied to DM. If the group is not a BaseTimeBillingFilterGroup<DM>, this throws
			// InvalidCastException.
			var group = (BaseTimeBillingFilterGroup<DM>)(object)DataViewModel.FilterPropertyProvider.TimeBillingFilterGroup;

			// Each entry ties one group property, chosen by expression, to one view mapping key.
			// The second type argument matches that property's type: string for the ID bounds and
			// text filters, decimal? for the amount bounds.
			result.Set<BaseTimeBillingFilterGroup<DM>, string>(group, obj => obj.IDFromFilter, IDRangeFilter.MappingKeys.IDFrom);
			result.Set<BaseTimeBillingFilterGroup<DM>, string>(group, obj => obj.IDToFilter, IDRangeFilter.MappingKeys.IDTo);
			result.Set<BaseTimeBillingFilterGroup<DM>, decimal?>(group, obj => obj.AmountFromFilter, AmountRangeFilter.MappingKeys.AmountFrom);
			result.Set<BaseTimeBillingFilterGroup<DM>, decimal?>(group, obj => obj.AmountToFilter, AmountRangeFilter.MappingKeys.AmountTo);
			result.Set<BaseTimeBillingFilterGroup<DM>, string>(group, obj => obj.SlipNotesFilter, TimeBillingAdditionalFilterView.MappingKeys.SlipNotes);
			result.Set<BaseTimeBillingFilterGroup<DM>, string>(group, obj => obj.IdentifierFilter, TimeBillingAdditionalFilterView.MappingKeys.Identifiers);

			return result;
		}

		#endregion Additional Filter Result mapping
	}
}
