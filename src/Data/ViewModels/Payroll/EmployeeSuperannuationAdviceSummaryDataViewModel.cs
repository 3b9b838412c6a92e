/*
 * Loads superannuation advice summary rows for the report's date range and exposes them with a
 * default sort and an employee filter. GetDataModels fetches rows from the factory only when both
 * FromDate and ToDate are set; otherwise it returns an empty collection. The nested filter
 * properties then narrow the rows to the selected employee ids through a composed predicate.
 * FilterProperties and the primary ribbon view are created on first access and cached, and
 * BaseFilterProperties hands the same filter instance to the base class. When the user sorts,
 * employee name is inserted as the leading sort key.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class EmployeeSuperannuationAdviceSummaryDataViewModel : PayrollReportDataViewModelBase<RFEmployeeSuperannuationAdviceSummaryDataModel>
    {
        /// <summary>
        /// Holds the search criteria for the report
        /// </summary>
        public EmployeesSuperannuationAdviceSummaryFilterProperties FilterProperties
        {
            get
            {
                // Created on first read and then cached, so BaseFilterProperties and any other
                // caller share one instance and its employee selection.
                return _filterProperties ?? (_filterProperties = new EmployeesSuperannuationAdviceSummaryFilterProperties());
            }
        }

        #region Data support

        /// <summary>
        /// Returns employees superannuation data models.
        /// </summary>
        protected override System.Collections.ObjectModel.ObservableCollection<RFEmployeeSuperannuationAdviceSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A null parameter collection yields an empty list rather than null.
            if (dataParameters == null)
                return new ObservableCollection<RFEmployeeSuperannuationAdviceSummaryDataModel>();

            // Both ends of the range are needed. If either is missing, nothing is fetched and an
            // empty list is returned.
            if (FromDate.HasValue && ToDate.HasValue) 
            {
                return new ObservableCollection<RFEmployeeSuperannuationAdviceSummaryDataModel>(
                    RFDataViewModelFactory.GetEmployeesSuperannuationAdviceSummaryViewModels((System.DateTime)FromDate, (System.DateTime)ToDate));
            }

            return new ObservableCollection<RFEmployeeSuperannuationAdviceSummaryDataModel>();
        }

        #endregion


        /// <summary>
        /// Sorts by employee name and then, among rows with the same name, by contribution type.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                       {
                            new SortDescription("EmployeeSuperDetails.EmployeeName", ListSortDirection.Ascending),
                            new SortDescription("ContributionType", ListSortDirection.Ascending)
                       };
        }

        protected override void OnSorting()
        {
            // With no user sort, this falls back to the base default instead of inserting a lone
            // name key.
            if (DataCollectionView.SortDescriptions.Count == 0)
            {
                this.DefaultSortingWhenNoSorting();
                return;
            }

            var sortDescriptionForEmployeeName = new SortDescription("EmployeeSuperDetails.EmployeeName", ListSortDirection.Ascending);

            // Inserting at index 0 makes employee name the primary key and turns the user's chosen
            // sort into a secondary one. For example, a user sort on ContributionType becomes
            // EmployeeName ascending, then ContributionType.
            DataCollectionView.SortDescriptions.Insert(0, sortDescriptionForEmployeeName);
        }
                     
        #region Helpers

        public string PeriodString
        {
            get
            {
                // Used as a display label. It is empty when either end of the range is missing.
                if (FromDate != null && ToDate != null)
                {
                    return Formatter.Instance.ShortDate(FromDate.Value) + " To " + Formatter.Instance.ShortDate(ToDate.Value);
                }

                return string.Empty;
            }
        }

        #endregion

        public EmployeeSuperannuationAdviceSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
        }

        /// <summary>
        /// Gets the primary filter ribbon view.
        /// </summary>
        /// <value>The primary filter view.</value>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first access and reused afterwards.
                return _primaryFilterView ?? (_primaryFilterView = new EmployeeSuperannuationAdviceSummaryAdditionalFilterView(this));
            }
        }

        public override ReportFilterProperties<RFEmployeeSuperannuationAdviceSummaryDataModel> BaseFilterProperties
        {
            get
            {
                // Returns the cached instance, so filters set through either property apply to the
                // same object.
                return FilterProperties;
            }
        }
        
        private EmployeesSuperannuationAdviceSummaryFilterProperties _filterProperties;
        
        private IRibbonControl _primaryFilterView;

        #region Filters, Filter Views, FilterProperties, Filter Mapping, ResultCommittingList

        /// <summary>
        /// Filter properties to hold the search criteria for the report
        /// </summary>
        [System.Serializable]
        public class EmployeesSuperannuationAdviceSummaryFilterProperties : ReportFilterProperties<RFEmployeeSuperannuationAdviceSummaryDataModel>
        {
            [API.Reports.ViewModels.ReportFilterPropertyAttribute(API.Reports.ViewModels.ReportFilterType.Employee, "Employees")]
            public IEnumerable<int> Employees
            {
                get;
                set;
            }

            /// <summary>
            /// Null means no employee restriction, which matches the null check in BuildFilters.
            /// </summary>
            public override void ResetFilters()
            {
                this.Employees = null;
            }

            protected override System.Linq.Expressions.Expression<System.Func<RFEmployeeSuperannuationAdviceSummaryDataModel, bool>> BuildFilters()
            {
                // Starts from an always-true predicate so that each condition can be ANDed on.
                // With no employees selected, every row passes.
                System.Linq.Expressions.Expression<System.Func<RFEmployeeSuperannuationAdviceSummaryDataModel, bool>> predicate = PredicateBuilder.True<RFEmployeeSuperannuationAdviceSummaryDataModel>();

                if (this.Employees != null)
                {
                    // Keeps rows whose EmployeeSuperDetails.Id is in the selection. The lambda
                    // captures this, so it uses whatever Employees holds when the predicate runs.
                    // An empty but non-null selection matches no rows.
                    predicate = predicate.And(t => this.Employees.Contains(t.EmployeeSuperDetails.Id));
                }

                return predicate;
            }
        }

        #endregion
    }
}
