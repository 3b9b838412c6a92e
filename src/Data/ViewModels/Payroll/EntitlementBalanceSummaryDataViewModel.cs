/*
 * Loads entitlement balance summary rows for a date range and fills each row's
 * EmployeeOrEntitlement label. On load the label is set as for the Employee display mode, which
 * gives the entitlement category name. After every regeneration of the collection view, the label
 * is set again from DataViewProperties.DisplayBy and the view is refreshed. Loading returns null
 * unless the parameters are non-null and contain both FROMDATE and TODATE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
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

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
	public class EntitlementBalanceSummaryDataViewModel : EntitlementBalanceDataViewModelBase
    {
		public EntitlementBalanceSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParams) : base(context, reportParams)
		{
		}

		public string EmployeeOrEntitlement { get; set; }

		protected override ObservableCollection<RFEntitlementBalanceDataModelBase> GetDataModels(RFDataParameterCollection dataParameters)
		{
			if (dataParameters == null || !(dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))) return null;
			DateTime from = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
			DateTime to = GetReportParameter("TODATE", DateUtility.TodayForClient());
			// Labels are filled before the collection is built, so every row has a value before
			// the first regeneration.
			var models = RFDataViewModelFactory.GetEntitlementBalanceDataModels(from, to);
		    PreSetModel(models, EntitlementBalanceDataViewDisplayBy.Employee);
            return new ObservableCollection<RFEntitlementBalanceDataModelBase>(models);
		}

	    public override SortDescriptionCollection GetDefaultSorting()
	    {
	        return new SortDescriptionCollection
	        {
	            new SortDescription("Employee.CardName", ListSortDirection.Ascending),
	            new SortDescription("Entitlement.CategoryName", ListSortDirection.Ascending),
                new SortDescription("PaidDate", ListSortDirection.Ascending),
	            new SortDescription("IdNumber", ListSortDirection.Descending),
	        };
	    }

        protected override void OnDataCollectionRegenerated()
        {
            base.OnDataCollectionRegenerated();
            var displayby = DataViewProperties.DisplayBy;
            // Relabels the rows already in the view using the current display mode, then Refresh
            // re-evaluates the view so it reflects the new labels.
            PreSetModel(DataCollectionView, displayby);
            DataCollectionView.Refresh();
        }

	    /// <summary>
	    /// Each item is cast to RFEntitlementBalanceDataModel, so every row passed in must be of
	    /// that derived type or the loop throws InvalidCastException.
	    /// </summary>
	    private static void PreSetModel(IEnumerable models, EntitlementBalanceDataViewDisplayBy groupBy)
	    {
	        foreach (RFEntitlementBalanceDataModel item in models)
	        {
	            // With Employee the label is the entitlement's category name; any other mode uses
	            // the employee's card name.
	            if (groupBy == EntitlementBalanceDataViewDisplayBy.Employee)
	                item.EmployeeOrEntitlement = item.Entitlement.CategoryName;
	            else
	                item.EmployeeOrEntitlement = item.Employee.CardName;
            }
        }
    }
}
