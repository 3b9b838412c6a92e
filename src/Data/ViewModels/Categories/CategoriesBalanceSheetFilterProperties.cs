/*
 * Holds the user's filter choices for the categories balance sheet: which categories to include,
 * the 13th-period option, and whether to consolidate. All three are marked UI-only, and the
 * predicate from BuildFilters accepts every row, so none of them narrows loaded rows in memory.
 * CategoriesBalanceSheetDataViewModel.GetDataParameters passes them on as report parameters
 * instead. The constructor and ResetFilters set the values to year to date, no category list, and
 * not consolidated.
 */
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Categories;
using VALNEVIK.Huxley.RF.Localisation.Resources.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Categories;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Categories
{
    [Serializable]
    public class CategoriesBalanceSheetFilterProperties : ReportFilterProperties<RFCategoriesBalanceSheetDataModel>
    {
        #region Filter Properties

        /// <summary>
        /// Null means no category list was chosen; HasFilters treats any non-null value, even an
        /// empty list, as an active filter.
        /// </summary>
        private IEnumerable<int> _CategoriesFilters;
        [ReportFilterProperty(ReportFilterType.UIOnly)]
        public IEnumerable<int> CategoriesFilters
        {
            get { return this._CategoriesFilters; }
            set
            {
                this._CategoriesFilters = value;
            }
        }

        private Period13Options _DisplayTransaction;
        [ReportFilterProperty(ReportFilterType.UIOnly)]
        public Period13Options DisplayTransaction
        {
            get { return this._DisplayTransaction; }
            set
            {
                this._DisplayTransaction = value;
            }
        }

        private bool _IsConsolidated;
        [ReportFilterProperty(ReportFilterType.UIOnly)]
        public bool IsConsolidated
        {
            get { return this._IsConsolidated; }
            set
            {
                this._IsConsolidated = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Starts from the reset values so that a new instance matches a cleared filter.
        /// </summary>
        public CategoriesBalanceSheetFilterProperties()
        {
            this.ResetFilters();
        }
        #endregion

        #region Implemented Abstracts

        public override void ResetFilters()
        {
            this.DisplayTransaction = Period13Options.YTD;
            this.CategoriesFilters = null;
            this.IsConsolidated = false;
        }


        /// <summary>
        /// PredicateBuilder.True yields a predicate that is true for every row, so nothing is
        /// filtered here.
        /// </summary>
        protected override Expression<Func<RFCategoriesBalanceSheetDataModel, bool>> BuildFilters()
        {
            return PredicateBuilder.True<RFCategoriesBalanceSheetDataModel>();
        }
        #endregion

        /// <summary>
        /// True when the base reports filters, a category list is set, or consolidation is on. The
        /// 13th-period option is not checked, so changing it alone leaves this false.
        /// </summary>
        public override bool HasFilters
        {
            get
            {
                return base.HasFilters ||
                        CategoriesFilters != null ||
                        IsConsolidated;
            }
        }
    }
}
