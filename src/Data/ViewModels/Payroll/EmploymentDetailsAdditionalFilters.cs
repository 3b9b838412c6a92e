using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using System.Windows;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    /// <summary>
    /// View model for the EmploymentDetailsAdditionalFilters window.
    /// It is derived from <see cref="AdditionalFiltersWindowViewModelBase{EmploymentDetailsDataViewModel, PayrollCardBasedAdditionalFilterView}"/>
    /// </summary>
    public class EmploymentDetailsAdditionalFilters : AdditionalFiltersWindowViewModelBase<EmploymentDetailsDataViewModel,PayrollCardBasedAdditionalFilterView> 
    {
        /// <summary>
        /// This links the card-based additional-filters window to the employment details data view
        /// model.
        /// </summary>
        public EmploymentDetailsAdditionalFilters(EmploymentDetailsDataViewModel dvm)
            : base(dvm)
        { }

        /// <summary>
        /// Defines the result committing list.
        /// Each mapping of this list will contain
        /// 1. A source of the Employee filter group.
        /// 2. A property selector expression that points at the source.
        /// 3. A destination object consumed by the filter view for
        /// committing the result.
        /// </summary>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            var mappings = new ResultCommittingList();
            // The mappings are bound to the current CardFilterGroup instance. Replacing that group
            // would leave the window writing to the old object.
            var filters = DataViewModel.FilterProperties.CardFilterGroup;

            mappings.Set(filters, obj => obj.CustomListDesc1, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList1);
            mappings.Set(filters, obj => obj.CustomListDesc2, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList2);
            mappings.Set(filters, obj => obj.CustomListDesc3, PayrollCardBasedAdditionalFilterView.MappingKeys.CustomList3);
            // This report uses a plural Identifiers property and key, unlike the single Identifier
            // used by the activity summary.
            mappings.Set(filters, obj => obj.Identifiers, PayrollCardBasedAdditionalFilterView.MappingKeys.Identifiers);

            return mappings;
        }
    }
}
