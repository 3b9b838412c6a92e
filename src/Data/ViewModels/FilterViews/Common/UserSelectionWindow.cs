/*
 * Supplies a user picker. EntityList loads users from RFDataViewModelFactory on first read and
 * caches a query ordered by UserName, which nothing in the class clears. Columns builds a name
 * column and a last-login column once, EntityName names the picker, and SelectedValues forwards to
 * the base under the UserIDs mapping key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class UserSelectionWindow : BaseEntitySelectionWindow<RFUserDataModel>
    {
        public enum MappingKeys { UserIDs }

        private IEnumerable<RFUserDataModel> _entityList;
        private List<ColumnInfo> _columns;

        public UserSelectionWindow()
        {
        }

        public UserSelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        public override IEnumerable<RFUserDataModel> EntityList
        {
            get
            {
                if (this._entityList == null)
                {
                    IEnumerable<RFUserDataModel> users = RFDataViewModelFactory.GetUserViewModels();
                    // The stored query is deferred, so the sort by UserName reruns whenever the
                    // list is enumerated, but the loader is called only once.
                    this._entityList = from u in users orderby u.UserName select u;
                }

                return _entityList;
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                // The list is built on first read and reused. The login column binds to
                // LastAccessShortDate.
                return _columns ?? (this._columns = new List<ColumnInfo>
                {
                    new ColumnInfo { HeaderText = "Name", DataProperty = "UserName" },
                    new ColumnInfo { HeaderText = "Last Login Date", DataProperty = "LastAccessShortDate" }
                });
            }
        }

        /// <summary>
        /// The override adds only the UserIDs mapping key; reads and writes go straight to the
        /// base.
        /// </summary>
        [FieldMapper(MappingKeys.UserIDs)]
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

        protected override String EntityName => "Users";
    }
}
