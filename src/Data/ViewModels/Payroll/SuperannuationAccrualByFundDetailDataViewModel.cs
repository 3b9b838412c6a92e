/*
 * Supplies the rows and settings for a detailed superannuation accrual report grouped by fund.
 * GetDataModels asks RFDataViewModelFactory for detail rows between the inherited FromDate and
 * ToDate. The collection view then sorts them with fund name always leading, and
 * SuperannuationAccrualByFundDetailFilterProperties narrows them to the chosen funds.
 * GetDataParameters copies the period filter's period and dates into the report parameters. The
 * ribbon view and the filter properties are each created on first access and reused afterwards.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;

    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Data;
    using VALNEVIK.Huxley.RF.API.Reporting.Reports;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Data.Models.Utilities;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
    using Microsoft.Windows.Controls.Ribbon;

    /// <summary>
    /// Both the ribbon filter view and the filter properties are built lazily and kept in fields,
    /// so every call to their getters returns the same instance.
    /// </summary>
    public class SuperannuationAccrualByFundDetailDataViewModel : PayrollReportDataViewModelBase<RFSuperannuationAccrualByFundDetailDataModel>
    {
        private SuperannuationAccrualByFundDetailFilterRibbonView _primaryFilterView;
        private SuperannuationAccrualByFundDetailFilterProperties _filterProperties;

        public SuperannuationAccrualByFundDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection codeParams) : base(context, codeParams) {}
        /// <summary>
        /// Two dates formatted by Formatter.Instance.ShortDate and joined by " To ". It is empty
        /// unless both FromDate and ToDate have values.
        /// </summary>
        public string PeriodString 
        {
            get
            {                
                return (FromDate.HasValue && ToDate.HasValue)
                    ? $"{Formatter.Instance.ShortDate(FromDate.Value)} To {Formatter.Instance.ShortDate(ToDate.Value)}"
                    : string.Empty;
            }
        }

        /// <summary>
        /// Stores the period filter's current period, start and end under PERIOD, FROMDATE and
        /// TODATE before returning the shared DataParameters collection.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("PERIOD", PeriodFilter.Period);
            SetReportParameter("FROMDATE", PeriodFilter.From);
            SetReportParameter("TODATE", PeriodFilter.To);

            return DataParameters;
        }

        /// <summary>
        /// When the user has chosen no sort, DefaultSortingWhenNoSorting applies the defaults and
        /// the method stops. Otherwise the fund name sort is inserted ahead of the user's choices,
        /// so rows stay grouped by fund. For example, a user sort on EmployeeName becomes fund
        /// name, then EmployeeName, and only orders rows within each fund.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count == 0)
            {
                DefaultSortingWhenNoSorting();

                return;
            }

            var fundSort = new SortDescription("SuperannuationFundDetails.SuperannuationFundName", ListSortDirection.Ascending);
            DataCollectionView.SortDescriptions.Insert(0, fundSort);

        }

        /// <summary>
        /// Default order is fund name, employee name, pay period start, the guarantee flag and then
        /// category, all ascending. The first key matches the one OnSorting forces in front of user
        /// sorts.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                {
                    new SortDescription("SuperannuationFundDetails.SuperannuationFundName", ListSortDirection.Ascending),
                    new SortDescription("EmployeeName", ListSortDirection.Ascending),
                    new SortDescription("PayPeriodStart", ListSortDirection.Ascending),
                    new SortDescription("IsSuperannuationGuarantee", ListSortDirection.Ascending),
                    new SortDescription("PayrollCategoryDescription", ListSortDirection.Ascending)
                };
        }

        /// <summary>
        /// If there are no parameters or either date is missing, it returns an empty collection
        /// without calling the factory. Otherwise it wraps the factory's rows for the date range in
        /// a new observable collection.
        /// </summary>
        protected override ObservableCollection<RFSuperannuationAccrualByFundDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || FromDate == null || ToDate == null)
            {
                return new ObservableCollection<RFSuperannuationAccrualByFundDetailDataModel>();
            }

            return new ObservableCollection<RFSuperannuationAccrualByFundDetailDataModel>(RFDataViewModelFactory.GetSuperannuationAccrualByFundDetailViewModels(FromDate.Value, ToDate.Value));
        }

        #region Data filter properties
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return _primaryFilterView ??
                       (_primaryFilterView = new SuperannuationAccrualByFundDetailFilterRibbonView(this));
            }
        }

        public override ReportFilterProperties<RFSuperannuationAccrualByFundDetailDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public SuperannuationAccrualByFundDetailFilterProperties FilterProperties
        {
            get
            {
                return _filterProperties ?? (_filterProperties = new SuperannuationAccrualByFundDetailFilterProperties());
            }
        }

        #endregion
    }

    /// <summary>
    /// Serializable fund filter for the detail report. A null SuperannuationFunds means no fund
    /// restriction, which is the state ResetFilters restores.
    /// </summary>
    [Serializable]
    public class SuperannuationAccrualByFundDetailFilterProperties : ReportFilterProperties<RFSuperannuationAccrualByFundDetailDataModel>
    {
        [ReportFilterProperty(ReportFilterType.MultipleSelect, "Report_SuperannuationFundList_Text")]
        public IEnumerable<int> SuperannuationFunds { get; set; }

        public override void ResetFilters()
        {
            SuperannuationFunds = null;
        }

        protected override Expression<Func<RFSuperannuationAccrualByFundDetailDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate, so every row passes when no funds are
            // selected.
            Expression<Func<RFSuperannuationAccrualByFundDetailDataModel, bool>> filters = PredicateBuilder.True<RFSuperannuationAccrualByFundDetailDataModel>();
            if (SuperannuationFunds != null)
            {
                // Keeps only rows whose fund Id is in the selection. For example, a selection of 3
                // and 5 keeps rows of funds 3 and 5 and drops the rest, and a non-null empty
                // selection matches no row.
                filters = filters.And(t => SuperannuationFunds.Contains(t.SuperannuationFundDetails.Id));
            }
            return filters;
        }
    }
}
