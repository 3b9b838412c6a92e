/*
 * Connects the employee activity report's additional-filters window to the report's filter group.
 * Each of the group's four properties is paired with a key of
 * EmployeeActivityAdditionalFilterView, so a committed window result is written back to the
 * matching property. The mapping list is built from the data view model passed to the constructor,
 * whose FilterProperties creates the group on first use.
 */
using System.Windows;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.FilterViews;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class EmployeeActivitySummaryAdditionalFilters : AdditionalFiltersWindowViewModelBase<EmployeesActivitySummaryDataViewModel, EmployeeActivityAdditionalFilterView>
    {
        public EmployeeActivitySummaryAdditionalFilters(EmployeesActivitySummaryDataViewModel dvm)
            : base(dvm)
        { }

        /// <summary>
        /// Hides the base member of the same name and returns its value unchanged.
        /// </summary>
        protected EmployeesActivitySummaryDataViewModel DataViewModel
        {
            get
            {
                return base.DataViewModel;
            }
        }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var mappings = new ResultCommittingList();
            // This is the cached group instance that the report's filter properties own, so values
            // committed through these mappings are the ones BuildFilters reads.
            var filters = DataViewModel.FilterProperties.EmployeeActivityFilterGroup;

            mappings.Set(filters, obj => obj.CustomListDesc1, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList1);
            mappings.Set(filters, obj => obj.CustomListDesc2, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList2);
            mappings.Set(filters, obj => obj.CustomListDesc3, EmployeeActivityAdditionalFilterView.MappingKeys.CustomList3);
            mappings.Set(filters, obj => obj.Identifier, EmployeeActivityAdditionalFilterView.MappingKeys.Identifier);

            return mappings;
        }
    }
}
