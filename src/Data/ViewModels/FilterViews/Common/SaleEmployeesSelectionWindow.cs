/*
 * Supplies an employee picker by reusing CardsSelectionWindow with Employee card rows, titled
 * Employees and reporting CustomerNameLookup as its lookup type. The rows are fetched once using
 * the user's SearchCustomersById preference and cached until ResetEntityList clears them. Each
 * read returns them ordered by CardName.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class SaleEmployeesSelectionWindow : CardsSelectionWindow
    {
        #region Fields
        private IEnumerable<RFCardFilterDataModel> _entityList;
        #endregion

        #region Constructor
        public SaleEmployeesSelectionWindow()
        {
        }

        public SaleEmployeesSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }


        #endregion

        #region Properties
        protected override string EntityName => "Employees";
        protected override SetType? LookupEntityType => SetType.CustomerNameLookup;

        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            _entityList = null;
        }
		#endregion

		#region Members
		public override IEnumerable<RFCardFilterDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
                    // The preference is read only when the cache is empty. Unlike the customer
                    // picker, it shapes only the lookup call and never the sort order.
                    var searchCustomersById = RFDataViewModelFactory.GetCurrentUserPreferences().SearchCustomersById;
                    var employees = CardFilterData.GetCardFilterList(CardType.Employee, searchCustomersById);
                    _entityList = employees;
                }
                return _entityList.OrderBy(f => f.CardName);
            }
        }
        #endregion
    }
}
