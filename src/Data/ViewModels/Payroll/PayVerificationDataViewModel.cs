/*
 * Loads pay verification rows for one pay run and filters them by employee. GetDataModels takes
 * the pay run id, period start and end and pay frequency from the first non-null parameter set it
 * receives and keeps that set. GetDataParameters then hands that set back for reloads. Employees
 * exposes the ids of the loaded rows. The nested filter class turns a chosen id list into a
 * predicate that the base class applies, and the ribbon view and filter properties are created on
 * first access and kept.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using CollectionExtensions = VALNEVIK.Huxley.Utilities.CollectionExtensions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    /// <summary>
    /// Pay Verification Data View Model
    /// </summary>
    public class PayVerificationDataViewModel : ReportDataViewModel<RFPayVerificationDataModel>
    {
        #region Member Variables

        /// <summary>
        /// Set by the first GetDataModels call that passes a non-null collection and never replaced
        /// afterwards, so later parameter sets are ignored for loading.
        /// </summary>
        private RFDataParameterCollection _dataParameters;

        /// <summary>
        /// Cached employee ids.
        /// </summary>
        private IEnumerable<int> _employees;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public PayVerificationDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
        }

        #endregion

        #region Base Overrides

        /// <summary>
        /// Gets the data models.
        /// </summary>
        protected override ObservableCollection<RFPayVerificationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (_dataParameters == null)
            {
                _dataParameters = dataParameters;
            }

            // Without a pay run id there is nothing to query, so null is returned rather than an
            // empty collection.
            if ((_dataParameters == null || !_dataParameters.ContainsKey("PAYRUNID")))
            {
                return null;
            }

            // Missing keys fall back to 0, DateTime.MinValue and null. The casts unbox the stored
            // objects, so each value present must be exactly an int, DateTime or string.
            return new ObservableCollection<RFPayVerificationDataModel>(
                DataModelsService.RFDataViewModelFactory.GetPayRunVerificationViewModels(
                    (int)CollectionExtensions.GetValue<string, object>(_dataParameters, "PAYRUNID", () => 0, false),
                    (DateTime)CollectionExtensions.GetValue<string, object>(_dataParameters, "PERIODSTART", () => new DateTime(), false),
                    (DateTime)CollectionExtensions.GetValue<string, object>(_dataParameters, "PERIODEND", () => new DateTime(), false),
                    (string)CollectionExtensions.GetValue<string, object>(_dataParameters, "PAYFREQUENCY", () => null, false)));
        }

        /// <summary>
        /// Returns the data parameters used to retrieve the collection of data models; before the
        /// first load (the report opened empty) the report's own, so Refresh loads with them.
        /// </summary>
        /// <returns>The data parameters.</returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            return _dataParameters ?? DataParameters;
        }

        #endregion

        #region Members

        /// <summary>
        /// Gets the employee ids for all of the pay information in this range.
        /// </summary>
        public IEnumerable<int> Employees
        {
            get
            {
                // Built once from whatever the collection view holds at first read and then kept,
                // since nothing in this class clears it. Ids are taken one per row, so an employee
                // with several rows appears several times. The result is null while
                // DataCollectionView is null.
                if ((_employees == null) && (DataCollectionView != null))
                {
                    _employees = DataCollectionView.SourceCollection.OfType<RFPayVerificationDataModel>().Select(e => e.EmployeeDetails.Id).ToArray();
                }
                return _employees;
            }
        }

        /// <summary>
        /// Returns a collection of SortDescriptions used as defaults for the view model.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Rows are ordered by employee, then by DisplayIndex within an employee, then by
            // category description to break ties.
            return new SortDescriptionCollection
                   {
                       new SortDescription("EmpId", ListSortDirection.Ascending),
                       new SortDescription("DisplayIndex", ListSortDirection.Ascending),
                       new SortDescription("PayrollCategoryDescription", ListSortDirection.Ascending)
                   };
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
                    // Created on first read and reused, so the ribbon always binds to this same
                    // instance.
                    _primaryFilterView = new PayVerificationFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base.ReportFilterProperties<VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.RFPayVerificationDataModel> BaseFilterProperties
        {
            // Hands the base class the typed filter object, so the filters it builds are the ones
            // applied.
            get { return FilterProperties; }
        }

        PayVerificationFilterProperties _filterProperties;

        public PayVerificationFilterProperties FilterProperties
        {
            get
            {
                if (_filterProperties == null)
                    _filterProperties = new PayVerificationFilterProperties();
                return _filterProperties;
            }
        }

        public override void ResetFilters()
        {
            // Clears this report's employee list before the base resets its own state.
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }

        #endregion
    }

    /// <summary>
    /// Serializable filter state for this report; Employees set to null means no employee filter.
    /// </summary>
    [Serializable]
    public class PayVerificationFilterProperties : ReportFilterProperties<RFPayVerificationDataModel>
    {

        #region Properties

        [ReportFilterProperty(ReportFilterType.IdList, "Employees")]
        public IEnumerable<int> Employees { get; set; }

        #endregion

        #region Methods

        public override void ResetFilters()
        {
            Employees = null;
        }

        protected override System.Linq.Expressions.Expression<Func<RFPayVerificationDataModel, bool>> BuildFilters()
        {
            // Starting from an always-true predicate lets each optional condition be and-ed on;
            // with no conditions every row passes.
            System.Linq.Expressions.Expression<Func<RFPayVerificationDataModel, bool>> filter = PredicateBuilder.True<RFPayVerificationDataModel>();

            if (this.Employees != null)
            {
                // The expression captures this, so Employees is read when the predicate runs. An
                // empty list, unlike null, matches no row.
                filter = filter.And(t => this.Employees.Contains(t.EmployeeDetails.Id));
            }

            return filter;
        }

        #endregion


    }
}
