/*
 * Loads payroll summary rows for a date range and filters them by payroll category.
 * GetDataParameters copies the two date pickers of the date ribbon view into FROMDATE and TODATE.
 * GetDataModels parses those parameters, stores the dates and fetches rows from
 * RFDataViewModelFactory, padding an empty result with one blank row.
 * PayrollSummaryFilterProperties keeps the chosen category ids and turns them into the predicate
 * applied to the rows.
 */
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class PayrollSummaryDataViewModel : ReportDataViewModel<RFPayrollSummaryDataModel>
    {
        private IRibbonControl _dateRangeFilterView;
        private IRibbonControl _primaryFilterView;
        private PayrollSummaryFilterProperties _filterProperties;

        /// <summary>
        /// Hold default(DateTime) until GetDataModels parses the parameters; the date ribbon view
        /// takes whatever values are held when it is first created.
        /// </summary>
        private DateTime FromDate { get; set; }
        private DateTime ToDate { get; set; }
        #region Constructor

        public PayrollSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            :base (context, reportParameters) {}

        #endregion

        #region Private Methods
        protected override ObservableCollection<RFPayrollSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters != null)
            {
                if (dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
                {                    
                    // Each value is turned to text and parsed with the current culture, so a
                    // stored date round-trips through its string form; text that does not parse
                    // throws FormatException.
                    FromDate = DateTime.Parse(dataParameters["FROMDATE"].ToString());
                    ToDate = DateTime.Parse(dataParameters["TODATE"].ToString());
                    var result = RFDataViewModelFactory.GetPayrollSummaryViewModels(FromDate, ToDate);
                    // A null result becomes an empty list, and an empty one becomes a single
                    // default model, so zero rows from the factory give a collection of count 1.
                    if (result == null) result = new List<RFPayrollSummaryDataModel>();
                    if (result.Count() == 0) result = result.DefaultIfEmpty(new RFPayrollSummaryDataModel());
                    
                    return new ObservableCollection<RFPayrollSummaryDataModel>(result);
                }
            }

            return null;
        }

        #endregion

        #region Public Properties

        #region IReportDataViewModel Members

        /// <summary>
        /// Created once with the dates held at that moment and reused afterwards.
        /// </summary>
        public override IRibbonControl DateRangeFilterView => _dateRangeFilterView ?? (_dateRangeFilterView = new PayrollSummaryFilterRibbonView(this, null, FromDate, ToDate));

        /// <summary>
        /// The dates chosen on the date ribbon are written into the parameters before they are
        /// returned, so the next load uses them.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            // The cast relies on DateRangeFilterView above creating a
            // PayrollSummaryFilterRibbonView; reading it builds the view if it does not yet exist.
            var dateRangeFilter = (PayrollSummaryFilterRibbonView)DateRangeFilterView;
            SetReportParameter("FROMDATE", dateRangeFilter.dtpFromDate.SelectedDate);
            SetReportParameter("TODATE", dateRangeFilter.dtpToDate.SelectedDate);

            return DataParameters;
        }

        public override IRibbonControl PrimaryFiltersRibbonView => _primaryFilterView ?? (_primaryFilterView = new FilterViews.Payroll.PayrollCategoryListFilterView(this));

        public override ReportFilterProperties<RFPayrollSummaryDataModel> BaseFilterProperties => FilterProperties;

        public PayrollSummaryFilterProperties FilterProperties => _filterProperties ?? (_filterProperties = new PayrollSummaryFilterProperties());

        public override void ResetFilters()
        {
            // Category ids are cleared before the base reset runs.
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }

        #endregion
        #endregion
    }

    [Serializable]
    public class PayrollSummaryFilterProperties : ReportFilterProperties<RFPayrollSummaryDataModel>
    {
        #region Public Properties

        [ReportFilterProperty(ReportFilterType.IdList, "CategoryList")]
        public IEnumerable<int> PayrollCategories { get; set; }

        #endregion
        #region Public Methods
        public override void ResetFilters()
        {
            // Null means BuildFilters adds no category condition.
            PayrollCategories = null;
        }

        #endregion

        #region Protected Methods


        protected override Expression<Func<RFPayrollSummaryDataModel, bool>> BuildFilters()
        {
            Expression<Func<RFPayrollSummaryDataModel, bool>> whereClause = PredicateBuilder.True<RFPayrollSummaryDataModel>();

            if(PayrollCategories != null)
            {
                // The row's category type id must be in the list, so an empty list removes every
                // row; the lambda captures this instance, so the list is read when the predicate
                // is evaluated.
                whereClause = whereClause.And(t => PayrollCategories.Contains(t.CategoryTypeDetails.CategoryTypeId));
            }

            return whereClause;
        }

        #endregion
    }
}
