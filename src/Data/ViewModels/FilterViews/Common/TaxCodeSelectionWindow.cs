/*
 * Supplies a tax-code picker over tax-code summary rows that can be narrowed by parameters passed
 * to the constructor. Rows come from the base GetEntityList helper with the TaxCodes filter type.
 * They are kept to one code type or stripped of one or more excluded types, then sorted by Code
 * and cached until ResetEntityList clears them. The grid shows Code, Description and a
 * right-aligned Rate, draws Group rows in bold, and maps chosen ids to the TaxCodes key.
 */
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class TaxCodeSelectionWindow : BaseEntitySelectionWindow<RFTaxCodeSummaryDataModel>
    {
        #region Fields
        private IEnumerable<RFTaxCodeSummaryDataModel> _entityList;
        private List<ColumnInfo> _columns;
        #endregion

        /// <summary>
        /// Defaults to an empty collection, so the constructors without filterParameters apply no
        /// filtering. The constructor that takes filterParameters replaces it, possibly with null,
        /// which the null checks in EntityList treat as no filter.
        /// </summary>
        private readonly RFDataParameterCollection _filterParameters = new RFDataParameterCollection();

        #region Constructor
        public TaxCodeSelectionWindow()
        {
        }

        public TaxCodeSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }

        public TaxCodeSelectionWindow(IEnumerable<int> preSelectedIds, RFDataParameterCollection filterParameters) : base(preSelectedIds)
        {
            _filterParameters = filterParameters;
        }
        #endregion

        /// <summary>
        /// TAXTYPE keeps a single code type; EXCLUDETAX removes either one type or an object array
        /// of types.
        /// </summary>
        public struct ParamKeys
        {
            public const string TaxCodeType = "TAXTYPE";
            public const string ExcludeTaxCode = "EXCLUDETAX";
        }

        protected override SetType? LookupEntityType => SetType.SalesTaxCodes;

        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            _entityList = null;
        }

        #region Members
        public override IEnumerable<RFTaxCodeSummaryDataModel> EntityList
        {
            get
            {
                if (_entityList == null)
                {
                    var taxCodes = GetEntityList(ReportFilterTypes.TaxCodes, RFDataViewModelFactory.GetTaxCodeSummaryDataModels);

                    // TAXTYPE wins when both keys are present; EXCLUDETAX is examined only when
                    // TAXTYPE is absent.
                    if (_filterParameters != null && _filterParameters.ContainsKey(ParamKeys.TaxCodeType))
                    {
                        var taxType = TaxCodeType.Unknown;
                        // The cast unboxes the stored value, so it must be a TaxCodeType or its
                        // underlying integer type. The Unknown value on the line above is
                        // overwritten at once.
                        taxType = (TaxCodeType)_filterParameters[ParamKeys.TaxCodeType];
                        taxCodes = taxCodes.Where(t => t.CodeType == taxType);
                    }
                    else if (_filterParameters != null && _filterParameters.ContainsKey(ParamKeys.ExcludeTaxCode))
                    {
                        if (_filterParameters[ParamKeys.ExcludeTaxCode] is TaxCodeType)
                        {
                            var taxType = (TaxCodeType)_filterParameters[ParamKeys.ExcludeTaxCode];
                            taxCodes = taxCodes.Where(t => t.CodeType != taxType);
                        }
                        else if (_filterParameters[ParamKeys.ExcludeTaxCode] is object[])
                        {
                            var taxTypes = (object[])_filterParameters[ParamKeys.ExcludeTaxCode];
                            taxCodes = taxCodes.Where(t => !taxTypes.Contains(t.CodeType));
                        }
                    }

                    // The rows are sorted here, and Sorting below also declares Code ascending for
                    // the grid.
                    _entityList = taxCodes.OrderBy(t => t.Code);
                }
                return _entityList;
            }
        }

        public override IEnumerable<SortDescription> Sorting => new List<SortDescription> { new SortDescription("Code", ListSortDirection.Ascending) };

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (_columns == null)
                {
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo {HeaderText="Code",DataProperty="Code"},
                                    new ColumnInfo {HeaderText="Description",DataProperty="Description"},
                                    new ColumnInfo {HeaderText="Rate",DataProperty="RateSummary", Alignment = HorizontalAlignment.Right}
                    };
                }

                return _columns;
            }
        }

        /// <summary>
        /// The title is looked up through localisation on each access rather than stored.
        /// </summary>
        protected override string EntityName => RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Filter_TaxCodes_Text");

        protected override FormatCondition GetFormatCondition
        {
            get
            {
                // A new condition is built on each read. It tells the grid to set FontWeight to
                // Bold on rows whose CodeType equals TaxCodeType.Group.
                return new FormatCondition()
                {
                    ConditionDataProperty = "CodeType",
                    ConditionValue = TaxCodeType.Group,
                    SetterProperty = Control.FontWeightProperty,
                    SetterValue = FontWeights.Bold
                };
            }
        }

        public enum MappingKeys
        {
			TaxCodes
        }

        [FieldMapper(MappingKeys.TaxCodes)]
        public override IEnumerable<int> SelectedValues {
            get { return base.SelectedValues; }
            set
            {
                base.SelectedValues = value;
            }
        }
        #endregion
    }
}
