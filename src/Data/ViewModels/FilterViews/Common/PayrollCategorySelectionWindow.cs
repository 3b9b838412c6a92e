/*
 * Supplies a payroll category picker. EntityList loads categories through the base's GetEntityList
 * under ReportFilterTypes.Superannuation, excludes category type ids 6 and 11, sorts by
 * description, and caches the query until ResetEntityList clears it. LookupEntityType reports
 * SetType.SuperannuationType to the base. Columns yields two column definitions, EntityName names
 * the picker, and SelectedValues forwards to the base under the PayrollCategories mapping key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class PayrollCategorySelectionWindow : BaseEntitySelectionWindow<RFPayrollCategoryLookupDataModel>
    {
        public enum MappingKeys { PayrollCategories }

        private IEnumerable<RFPayrollCategoryLookupDataModel> _entityList;

        public PayrollCategorySelectionWindow()
        {
        }

        public PayrollCategorySelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        protected override Nullable<SetType> LookupEntityType =>
            SetType.SuperannuationType;

        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            // Clearing the field after the base reset makes the next EntityList read run
            // GetEntityList again instead of returning the old query.
            _entityList = null;
        }

        public override IEnumerable<RFPayrollCategoryLookupDataModel> EntityList
        {
            get
            {
                // The ?? operator returns the cached query, or stores and returns a new one when
                // the field is null. The stored query is deferred, so its filter and sort run on
                // each enumeration. A row with either excluded type id never appears, whatever the
                // loader returns.
                return this._entityList ?? (
                    this._entityList = from a in GetEntityList(ReportFilterTypes.Superannuation,
                            RFDataViewModelFactory
                                .GetPayrollCategoryLookupListDataModels)
                        where a.CategoryTypeId != 6 && a.CategoryTypeId != 11
                        orderby a.CategoryDescription
                        select a);
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                // Because this is an iterator, each read of Columns creates new ColumnInfo objects
                // rather than returning a cached list.
                yield return new ColumnInfo { HeaderText = "Category Name", DataProperty = "CategoryDescription" };
                yield return new ColumnInfo { HeaderText = "Type", DataProperty = "CategoryTypeDescription" };
            }
        }

        protected override String EntityName => "Payroll Categories";

        /// <summary>
        /// The override adds only the PayrollCategories mapping key; reads and writes pass straight
        /// to the base.
        /// </summary>
        [FieldMapper(MappingKeys.PayrollCategories)]
        public override IEnumerable<Int32> SelectedValues
        {
            get
            {
                return base.SelectedValues;
            }

            set
            {
                base.SelectedValues = value;
            }
        }
    }
}
