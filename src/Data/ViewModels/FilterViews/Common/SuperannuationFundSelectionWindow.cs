/*
 * Supplies a superannuation fund picker. EntityList loads funds directly from
 * RFDataViewModelFactory rather than through the base's GetEntityList, orders them by Description,
 * and caches the query. Nothing in this class clears that cache. Columns builds two columns once,
 * EntityName names the picker, and SelectedValues forwards to the base under the
 * SuperannuationFunds mapping key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.API.Filters;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class SuperannuationFundSelectionWindow : BaseEntitySelectionWindow<RFSuperannuationFundsDataModel>
    {
        public enum MappingKeys { SuperannuationFunds }

        private IEnumerable<RFSuperannuationFundsDataModel> _entityList;
        private List<ColumnInfo> _columns;

        public SuperannuationFundSelectionWindow()
        {
        }

        public SuperannuationFundSelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        public override IEnumerable<RFSuperannuationFundsDataModel> EntityList
        {
            get
            {
                // The loader is called only on the first read. The stored query is deferred, so
                // sorting by Description runs each time it is enumerated.
                if (this._entityList == null)
                {
                    IEnumerable<RFSuperannuationFundsDataModel> superannuationFunds = RFDataViewModelFactory.GetSuperannuationFundsViewModels();

                    this._entityList = from t in superannuationFunds orderby t.Description select t;
                }

                return _entityList;
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                // The list is created on first read and reused. The second column shows
                // EmployerMembershipNumber next to the fund name.
                return _columns ?? (this._columns = new List<ColumnInfo>
                {
                    new ColumnInfo { HeaderText = "Superannuation Fund Name", DataProperty = "Description" },
                    new ColumnInfo { HeaderText = "Employer Membership Number", DataProperty = "EmployerMembershipNumber" }
                });
            }
        }

        /// <summary>
        /// The override adds only the SuperannuationFunds mapping key; reads and writes go straight
        /// to the base.
        /// </summary>
        [FieldMapper(MappingKeys.SuperannuationFunds)]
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

        protected override String EntityName => "Superannuation Funds";
    }
}
