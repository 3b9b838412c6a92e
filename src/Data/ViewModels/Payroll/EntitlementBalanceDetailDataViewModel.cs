/*
 * Loads the entitlement balance detail rows for a date range and sorts them by employee, category,
 * paid date, id number and display index. Before loading, it copies an optional employee id list
 * from the "Cards" parameter into the filter properties. If the passed parameters lack either
 * date, it rebuilds them from the date-range filter. ResetFilters clears this report's filter
 * properties before the base reset runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.UI.Model.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using System.ComponentModel;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	public class EntitlementBalanceDetailDataViewModel : EntitlementBalanceDataViewModelBase
    {
        public EntitlementBalanceDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParams) : base(context, reportParams)
        {
        }

	    public override SortDescriptionCollection GetDefaultSorting()
	    {
	        return new SortDescriptionCollection
	        {
	            new SortDescription("Employee.Name", ListSortDirection.Ascending),
	            new SortDescription("Entitlement.CategoryName", ListSortDirection.Ascending),
                new SortDescription("PaidDate", ListSortDirection.Ascending),
	            new SortDescription("IdNumber", ListSortDirection.Ascending),
                new SortDescription("DisplayIndex", ListSortDirection.Ascending),
	        };
	    }

        public override void ResetFilters()
        {
            // This report's own filter properties are cleared first, then the base class does its
            // reset.
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }

	    protected override ObservableCollection<RFEntitlementBalanceDataModelBase> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters.ContainsKey("Cards"))
            {
                // The as cast leaves EmployeeIds null if the value is not an int sequence, and a
                // null list adds no employee clause to the filter.
                FilterProperties.EmployeeIds = dataParameters["Cards"] as IEnumerable<int>;
            }
            // If either date key is missing, the whole parameter set is replaced by
            // GetDataParameters, which writes both dates from the date-range filter.
            if (!(dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE")))
            {
                dataParameters = GetDataParameters();
            }
            if (dataParameters != null && (dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE")))
            {
                DateTime from = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                // The TODATE fallback here is today without SetTimeForDateToFilter, unlike the
                // ToDate property of the base class.
                DateTime to = GetReportParameter("TODATE", DateUtility.TodayForClient());

                return new ObservableCollection<RFEntitlementBalanceDataModelBase>(RFDataViewModelFactory.GetEntitlementBalanceDetailDataModels(from, to));
            }
            // Reached only when no parameter set containing both dates is available.
            return null;
        }
    }
}
