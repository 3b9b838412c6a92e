/*
 * Supplies the currency picker used as a report filter. It loads currencies from the data factory
 * on first use, sorted by code, and describes three grid columns. The picked currency IDs are
 * exposed under a field-mapping key. The EntityList and Columns getters each build their value on
 * first read and keep it in a field, so later reads reuse it.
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
    public class CurrencySelectionWindow : BaseEntitySelectionWindow<RFCurrencyDataModel>
    {
        #region Fields

        /// <summary>
        /// Cache for EntityList, null until the first read. Nothing in this class clears it, so the
        /// currency list is loaded once per object.
        /// </summary>
        private IEnumerable<RFCurrencyDataModel> _entityList;
        private List<ColumnInfo> _columns;

        #endregion

        #region Constructors

        public CurrencySelectionWindow()
        {
        }

        public CurrencySelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }

        #endregion

        #region Overrides of BaseEntitySelectionWindow<RFCurrencyDataModel>

        public override IEnumerable<RFCurrencyDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
                    var data = RFDataViewModelFactory.GetCurrencyList();
                    // The cached value is a deferred LINQ query, so each enumeration sorts the
                    // fetched data by Code again. For example, codes USD, AUD and EUR come out as
                    // AUD, EUR, USD.
                    _entityList = data.OrderBy(t => t.Code);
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
                    // Each DataProperty names the model property shown in that column, so the
                    // model's Description appears under the heading Name.
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { HeaderText = "Code", DataProperty = "Code" },
                        new ColumnInfo { HeaderText = "Name", DataProperty = "Description" },
                        new ColumnInfo { HeaderText = "Exchange Rate", DataProperty = "ExchangeRate" }
                    };
                }
                return _columns;
            }
        }

        #endregion

        public enum MappingKeys
        {
            CurrencyIDs,
        }

        /// <summary>
        /// The attribute ties the selected IDs to the CurrencyIDs key. The getter and setter only
        /// pass through to the base class, which keeps the actual selection.
        /// </summary>
        [FieldMapper(MappingKeys.CurrencyIDs)]
        public override IEnumerable<int> SelectedValues
        {
            get => base.SelectedValues;
            set => base.SelectedValues = value;
        }

        protected override string EntityName => "Currencies";
    }
}
