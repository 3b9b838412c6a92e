/*
 * Supplies a picker over superannuation payroll categories. EntityList loads them through the
 * base's GetEntityList under ReportFilterTypes.Superannuation, using
 * GetSuperannuationPayrollCategoryListDataModels as the loader. It sorts them by
 * SuperannuationContributionType and caches the query until ResetEntityList clears it.
 * LookupEntityType reports SetType.SuperannuationType to the base. Columns, EntityName and the
 * SuperannuationPayrollCategories mapping key on SelectedValues complete the picker.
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
    public class SuperannuationContributionTypeSelectionWindow : BaseEntitySelectionWindow<RFSuperannuationPayrollCategoryListDataModel>
    {
        public enum MappingKeys { SuperannuationPayrollCategories }

        private IEnumerable<RFSuperannuationPayrollCategoryListDataModel> _entityList;

        public SuperannuationContributionTypeSelectionWindow()
        {
        }

        public SuperannuationContributionTypeSelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        protected override Nullable<SetType> LookupEntityType =>
            SetType.SuperannuationType;

        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            // After the base reset, nulling the field forces the next EntityList read to call
            // GetEntityList again.
            _entityList = null;
        }

        public override IEnumerable<RFSuperannuationPayrollCategoryListDataModel> EntityList
        {
            get
            {
                // Unlike the payroll category picker, no rows are filtered out here, so every
                // loaded row is shown, grouped by contribution type. The stored query is deferred
                // and sorts again on each enumeration.
                return this._entityList ?? (
                    this._entityList = from a in GetEntityList(ReportFilterTypes.Superannuation,
                        RFDataViewModelFactory.GetSuperannuationPayrollCategoryListDataModels)
                        orderby a.SuperannuationContributionType
                        select a);
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                // Each read creates new column objects. The Type column shows
                // SuperannuationContributionType, the same value the list is sorted by.
                yield return new ColumnInfo { HeaderText = "Category Name", DataProperty = "CategoryDescription" };
                yield return new ColumnInfo { HeaderText = "Type", DataProperty = "SuperannuationContributionType" };
            }
        }

        protected override String EntityName => "Superannuation Contribution Types";

        /// <summary>
        /// The override adds only the SuperannuationPayrollCategories mapping key; the value is
        /// held by the base.
        /// </summary>
        [FieldMapper(MappingKeys.SuperannuationPayrollCategories)]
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
