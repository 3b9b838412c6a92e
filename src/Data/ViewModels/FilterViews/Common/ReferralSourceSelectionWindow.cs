/*
 * Supplies the referral source picker for report filters. It loads referral sources from the data
 * factory on first use, sorted by description, and shows a single Description column. The picked
 * IDs are exposed under the ReferralSourceIds mapping key. EntityList and Columns are built on
 * first read and kept in fields. There is no reset override, so the list is loaded once per
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ReferralSourceSelectionWindow : BaseEntitySelectionWindow<RFReferralSourceDataModel>
    {
        #region Fields

        private IEnumerable<RFReferralSourceDataModel> _entityList;
        private List<ColumnInfo> _columns;

        #endregion

        #region Constructors

        public ReferralSourceSelectionWindow()
        {
        }

        public ReferralSourceSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }

        #endregion

        #region Overrides of BaseEntitySelectionWindow<RFReferralSourceDataModel>

        public override IEnumerable<RFReferralSourceDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
                    var data = RFDataViewModelFactory.GetReferralSourceList();
                    // The cached value is a deferred query, so each enumeration sorts the fetched
                    // data by Description again.
                    _entityList = data.OrderBy(t => t.Description);
                }
                return _entityList;
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (_columns == null)
                {
                    // A single column, bound to the model's Description property.
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { HeaderText = "Description", DataProperty = "Description" },
                    };
                }
                return _columns;
            }
        }

        #endregion

        public enum MappingKeys
        {
            ReferralSourceIds,
        }

        /// <summary>
        /// The attribute ties the selected IDs to the ReferralSourceIds key. Reads and writes go
        /// straight to the base property.
        /// </summary>
        [FieldMapper(MappingKeys.ReferralSourceIds)]
        public override IEnumerable<int> SelectedValues
        {
            get => base.SelectedValues;
            set => base.SelectedValues = value;
        }

        protected override string EntityName => "Referral Sources";
    }
}
