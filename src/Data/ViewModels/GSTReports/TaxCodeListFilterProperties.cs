/*
 * Holds the tax code list report's filter choices, a set of tax code ids and an optional tax type,
 * and turns them into one predicate over tax code rows. A filter that is null is left out, so with
 * neither set the predicate is the starting true and every row passes. Each property is marked as
 * a selection-window filter with a resource key for its label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Utilities.ReportFilters;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    [Serializable]
    public class TaxCodeListFilterProperties : ReportFilterProperties<RFTaxCodeDataModel>
    {
        public override bool HasFilters
        {
            get
            {
                // Null, not emptiness, means unset: an empty TaxCodes list still counts as an
                // active filter here.
                return base.HasFilters || TaxCodes != null || TaxType != null;
            }
        }

        public override void ResetFilters()
        {
            TaxCodes = null;
            TaxType = null;
        }

        protected override Expression<Func<RFTaxCodeDataModel, bool>> BuildFilters()
        {
            //Do filtering
            Expression<Func<RFTaxCodeDataModel, bool>> transactionTaxCodesFilter = PredicateBuilder.True<RFTaxCodeDataModel>();

            if (TaxType != null)
            {
                transactionTaxCodesFilter = PredicateBuilder.And(transactionTaxCodesFilter, t => t.CodeType == TaxType.Value);
            }

            //TaxCode
            if (TaxCodes != null)
            {
                // The cast makes the lambda an expression tree for And. An empty TaxCodes set
                // matches no rows at all, because Contains is false for every id.
                transactionTaxCodesFilter = PredicateBuilder.And(transactionTaxCodesFilter,
                    (Expression<Func<RFTaxCodeDataModel, bool>>)(t => TaxCodes.Contains((int)t.Id)));
            }
            return transactionTaxCodesFilter;
        }

        [ReportFilterProperty(ReportFilterType.SelectionWindow, "Report_TaxCodeList_Filter_TaxCodes_Text")]
        public IEnumerable<int> TaxCodes
        {
            get;
            set;
        }

        [ReportFilterProperty(ReportFilterType.SelectionWindow, "Report_TaxCodeList_Filter_TaxType_Text")]
        public TaxCodeType? TaxType
        {
            get;
            set;
        }

    }
}
