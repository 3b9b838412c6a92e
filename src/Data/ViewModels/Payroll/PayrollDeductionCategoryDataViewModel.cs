/*
 * Lists every payroll deduction category, sorted by description and then calculation basis, with
 * an optional filter on calculation basis. GetDataModels loads the full set without reading its
 * parameters. The nested filter properties class builds the predicate that the base class applies
 * to that set. The ribbon view and filter properties are each created once on first access and
 * reused.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    /// <summary>
    /// Payroll Deduction Category List Data View Model.
    /// </summary>
    public class PayrollDeductionCategoryDataViewModel : ReportDataViewModel<RFDeductionCategoryDataModel>
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public PayrollDeductionCategoryDataViewModel(IRFServiceContext context, RFDataParameterCollection codeParams)
            : base(context, codeParams)
        {
        }

        #endregion

        #region Base Overrides

        /// <summary>
        /// Gets the data item models.
        /// </summary>
        protected override ObservableCollection<RFDeductionCategoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The parameter collection is not read; every call reloads the complete list from the
            // factory.
            return new ObservableCollection<RFDeductionCategoryDataModel>(DataModelsService.RFDataViewModelFactory.GetPayrollDeductionCategoryViewModels());
        }

        /// <summary>
        /// Returns a collection of SortDescriptions used as defaults for the view model.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Create the sorting collection
            SortDescriptionCollection sortDescriptions = new SortDescriptionCollection();

            // Add sortings
            SortDescription descriptionSort = new SortDescription("Description", ListSortDirection.Ascending);
            // Added after the description sort, so calculation basis only orders categories that
            // share a description.
            SortDescription calcBasisSort = new SortDescription("CalculationBasis", ListSortDirection.Ascending);

            sortDescriptions.Add(descriptionSort);
            sortDescriptions.Add(calcBasisSort);

            return sortDescriptions;
        }

        #endregion

        #region Primary Filters

        private Microsoft.Windows.Controls.Ribbon.IRibbonControl _primaryFilterView = null;

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    // Created on first read and kept for the life of this view model.
                    _primaryFilterView = new DeductionCategoryFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base.ReportFilterProperties<RFDeductionCategoryDataModel> BaseFilterProperties
        {
            // Exposes the typed filter object to the base class, which builds its predicate from
            // it.
            get { return FilterProperties; }
        }

        DeductionCategoryListFilterProperties _filterProperties;

        public DeductionCategoryListFilterProperties FilterProperties
        {
            get
            {
                if (_filterProperties == null)
                    _filterProperties = new DeductionCategoryListFilterProperties();
                return _filterProperties;
            }
        }

        public override void ResetFilters()
        {
            // Resets the calculation basis filter first, then lets the base reset its own state.
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }

        #endregion
    }

    [Serializable]
    public class DeductionCategoryListFilterProperties : ReportFilterProperties<RFDeductionCategoryDataModel>
    {
        #region Properties

        /// <summary>
        /// Holds a single value rather than a list; rows match only when their basis equals it
        /// exactly.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.IdList, "CalculationBasis")]
        public string CalculationBasis { get; set; }

        #endregion

        #region Methods

        public override void ResetFilters()
        {
            // Null turns the calculation basis filter off.
            CalculationBasis = null;
        }

        protected override System.Linq.Expressions.Expression<Func<RFDeductionCategoryDataModel, bool>> BuildFilters()
        {
            // An always-true seed, so with no basis set every category passes.
            System.Linq.Expressions.Expression<Func<RFDeductionCategoryDataModel, bool>> filter = PredicateBuilder.True<RFDeductionCategoryDataModel>();

            // Only null skips the filter. An empty string still filters, keeping only rows whose
            // basis is also empty.
            if (this.CalculationBasis != null)
            {
                // String equality here is ordinal and case-sensitive. The property is read through
                // this when the predicate runs, not when it is built.
                filter = filter.And(t => t.CalculationBasis == this.CalculationBasis);
            }

            return filter;
        }

        #endregion
    }
}
