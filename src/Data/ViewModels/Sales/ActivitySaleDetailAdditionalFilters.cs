/*
 * Extends the inherited additional-filter committing list for activity sale detail reports. The
 * sales person selection is also committed into the sale filter group held by the view model's
 * filter property provider.
 */
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// The additional filters contributes the filters that are external to the sales line items i.e. sales register header
    /// </summary>
    public class ActivitySaleDetailAdditionalFilters : BaseSaleAdditionalFilters<ActivitySaleDetailDataViewModel, RFActivitySaleDetailDataModel>
    {
        public ActivitySaleDetailAdditionalFilters(ActivitySaleDetailDataViewModel dvm) : base(dvm)
        { }

        protected override ResultCommittingList DefineResultCommittingList()
        {
            var committings = base.DefineResultCommittingList();
          
            // The cast holds because ActivitySaleFilterProperties returns an
            // ActivitySaleFilterGroup from SaleFilterGroup; a provider returning another group
            // type would throw here.
            var saleFilterGroup = (ActivitySaleFilterGroup<RFActivitySaleDetailDataModel>)DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            committings.Set(saleFilterGroup, obj => obj.SalesPersonFilters, PayrollEmployeeSelectionWindow.MappingKeys.Employees);
            
           return committings;
        }
    }
}
