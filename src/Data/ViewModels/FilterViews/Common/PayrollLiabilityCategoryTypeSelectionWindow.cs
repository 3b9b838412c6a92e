/*
 * Supplies a payroll category picker limited to the category types in CategoryTypeList and sorted
 * by type description. It keeps its own cache, which ResetEntityList clears after the base reset.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class PayrollLiabilityCategoryTypeSelectionWindow : PayrollCategorySelectionWindow
    {
        #region Fields
        private IEnumerable<RFPayrollCategoryLookupDataModel> _entityList;
        #endregion

        #region Constructors

        public PayrollLiabilityCategoryTypeSelectionWindow()
        {
        }

        public PayrollLiabilityCategoryTypeSelectionWindow(IEnumerable<int> preSelectedTypeIds) : base(preSelectedTypeIds)
        {
        }

        #endregion

        /// <summary>
        /// Must be set before EntityList is enumerated, since the filter calls Contains on it.
        /// </summary>
        public List<int> CategoryTypeList { get; set; }

        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            _entityList = null;
        }


        #region Overrides of BaseEntitySelectionWindow<RFPayrollCategoryLookupDataModel>

        /// <summary>
        /// The Where and OrderBy are deferred, so CategoryTypeList is read on each enumeration and
        /// changing it later changes what the cached query yields. For example, with
        /// CategoryTypeList {2, 5}, only rows whose CategoryTypeId is 2 or 5 appear.
        /// </summary>
        public override IEnumerable<RFPayrollCategoryLookupDataModel> EntityList => _entityList ?? (_entityList = GetEntityList(ReportFilterTypes.PayrollCategory, () => RFDataViewModelFactory.GetPayrollCategoryLookupListDataModels())
            .Where(t => CategoryTypeList.Contains(t.CategoryTypeId))
            .OrderBy(t => t.CategoryTypeDescription));

        #endregion

        protected override string EntityName => "Payroll Liability Categories Types";
    }
}
