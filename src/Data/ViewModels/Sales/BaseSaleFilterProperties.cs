using System;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.Report.API.FilterProperties;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Common base of the sale filter properties: the sale filter group every sale report edits
    /// through the additional filters window, and the choice between local and original currency.
    /// </summary>
    [Serializable]
    public abstract class BaseSaleFilterProperties<DM> : ReportFilterProperties<DM>
        where DM : class, IRFSalesBaseDataModel
    {
        /// <summary>
        /// Gets the sale filter group; each report supplies its own group type.
        /// </summary>
        public abstract BaseSaleFilterGroup<DM> SaleFilterGroup { get; }

        /// <summary>
        /// When true, amounts are shown in each sale's own currency instead of the local one.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.Common)]
        public bool IsUsingOriginalCurrency { get; set; }

        public override void ResetFilters()
        {
            IsUsingOriginalCurrency = false;
            SaleFilterGroup.Reset();
        }

        /// <summary>
        /// Starts the predicate that derived classes And their own conditions onto; the sale data
        /// model interface offers nothing to test here, so every row passes.
        /// </summary>
        protected override Expression<Func<DM, bool>> BuildFilters()
        {
            return VALNEVIK.Huxley.Utilities.Linq.PredicateBuilder.True<DM>();
        }

        public override bool HasFilters
        {
            get { return SaleFilterGroup.HasFilters; }
        }
    }

    [Serializable]
    public abstract class BaseSaleFilterProperties<DM, TFilterProperties> : BaseSaleFilterProperties<DM>
        where DM : class, IRFSalesBaseDataModel
        where TFilterProperties : class, IRfFilterProperties, new()
    {
        private TFilterProperties _filterProperties;
        public TFilterProperties FilterProperties
        {
            // Created on first read, so this never returns null; TFilterProperties needs a
            // parameterless constructor for this.
            get { return _filterProperties ?? (_filterProperties = new TFilterProperties()); }
        }
    }
}
