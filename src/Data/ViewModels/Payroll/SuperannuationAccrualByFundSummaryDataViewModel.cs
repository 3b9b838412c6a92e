/*
 * Supplies the rows for a superannuation accrual summary report per fund. GetDataModels loads
 * summary rows from RFDataViewModelFactory for the inherited FromDate and ToDate. The collection
 * view sorts them with fund name and then employee name leading, and
 * SuperannuationAccrualByFundSummaryFilterProperties limits them to the selected funds. The ribbon
 * filter view and the filter properties are each created on first access and reused afterwards.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reporting.Reports;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using System;
using System.Collections.Generic;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    using VALNEVIK.Huxley.UI.API.Enums;

    public class SuperannuationAccrualByFundSummaryDataViewModel : PayrollReportDataViewModelBase<RFSuperannuationAccrualByFundSummaryDataModel>
    {
        private IRibbonControl _primaryFilterView;
        private SuperannuationAccrualByFundSummaryFilterProperties _filterProperties;

        public SuperannuationAccrualByFundSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection codeParams) : base(context, codeParams) {}

        /// <summary>
        /// Gives an empty collection without querying when the parameters or either date are
        /// absent. Otherwise it wraps the factory's summary rows for that range.
        /// </summary>
        protected override ObservableCollection<RFSuperannuationAccrualByFundSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || FromDate == null || ToDate == null)
            {
                return new ObservableCollection<RFSuperannuationAccrualByFundSummaryDataModel>();
            }

            return new ObservableCollection<RFSuperannuationAccrualByFundSummaryDataModel>(
                RFDataViewModelFactory.GetSuperannuationAccrualByFundSummaryViewModels(FromDate.Value, ToDate.Value));
        }


        /// <summary>
        /// With no user sort, the defaults from GetDefaultSorting are applied and the method
        /// returns. Otherwise fund name goes to position 0 and employee name to position 1. For
        /// example, a user sort on PayrollCategoryDescription becomes fund, employee, category, so
        /// the user's column only orders rows inside each employee's group within a fund.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count == 0)
            {
                DefaultSortingWhenNoSorting();

                return;
            }

            var fundSort = new SortDescription("SuperannuationFundDetails.SuperannuationFundName", ListSortDirection.Ascending);
            var employeeSort = new SortDescription("EmployeeName", ListSortDirection.Ascending);
            DataCollectionView.SortDescriptions.Insert(0, fundSort);
            DataCollectionView.SortDescriptions.Insert(1, employeeSort);

        }

        /// <summary>
        /// Default order is fund name, employee name, then category, all ascending, which is the
        /// same leading pair OnSorting forces.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {            
            return new SortDescriptionCollection
                {
                    new SortDescription("SuperannuationFundDetails.SuperannuationFundName", ListSortDirection.Ascending),
                    new SortDescription("EmployeeName", ListSortDirection.Ascending),
                    new SortDescription("PayrollCategoryDescription", ListSortDirection.Ascending)
                };
        }

        #region Data filter properties
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created once on first access, with this view model passed in, and cached in the
                // field.
                return _primaryFilterView ??
                       (_primaryFilterView = new SuperannuationAccrualByFundSummaryFilterRibbonView(this));
            }
        }

        /// <summary>
        /// Returns the PERIOD report parameter as a PayrollReportPeriod value, with
        /// PayrollReportPeriod.Thismonth when none is stored.
        /// </summary>
        public PayrollReportPeriod PeriodString  
        {
            get
            {
                return GetReportParameter("PERIOD", PayrollReportPeriod.Thismonth);
            }
        }

        /// <summary>
        /// Hands out the same FilterProperties instance under the general ReportFilterProperties
        /// type, so code that knows only that type works on the same settings.
        /// </summary>
        public override ReportFilterProperties<RFSuperannuationAccrualByFundSummaryDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public SuperannuationAccrualByFundSummaryFilterProperties FilterProperties
        {
            get
            {
                return _filterProperties ?? (_filterProperties = new SuperannuationAccrualByFundSummaryFilterProperties());
            }
        }

        #endregion
    }

    /// <summary>
    /// Serializable fund filter for the summary. A null SuperannuationFunds means all funds, and
    /// ResetFilters restores that state.
    /// </summary>
    [Serializable]
    public class SuperannuationAccrualByFundSummaryFilterProperties : ReportFilterProperties<RFSuperannuationAccrualByFundSummaryDataModel>
    {
        [ReportFilterProperty(ReportFilterType.MultipleSelect, "Report_SuperannuationFundList_Text")]
        public IEnumerable<int> SuperannuationFunds { get; set; }

        public override void ResetFilters()
        {
            SuperannuationFunds = null;
        }

        protected override Expression<Func<RFSuperannuationAccrualByFundSummaryDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate, so with no selection every row passes.
            Expression<Func<RFSuperannuationAccrualByFundSummaryDataModel, bool>> filters = PredicateBuilder.True<RFSuperannuationAccrualByFundSummaryDataModel>();
            if (SuperannuationFunds != null)
            {
                // A selection is ANDed on. For example, funds 2 and 9 keep only rows whose
                // SuperannuationFundDetails.Id is 2 or 9, and an empty but non-null selection
                // keeps none.
                filters = filters.And(t => SuperannuationFunds.Contains(t.SuperannuationFundDetails.Id));
            }
            return filters;
        }
    }
}
