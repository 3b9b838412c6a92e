/*
 * Loads activity sales rows for one date range and gives the ribbon its date, primary-filter and
 * filter-property objects. GetDataModels reads FROMDATE and TODATE through GetReportParameter,
 * which falls back to defaults when a value is absent. The filter view and the filter properties
 * are created on first access and kept for the life of the view model.
 */
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;
using Microsoft.Windows.Controls.Ribbon;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    public class ActivityAnalyseSalesDataViewModel : ActivityAnalyseSalesBaseDataViewModel<RFActivityAnalyseSalesDataModel>
    {
        private ActivityAnalyseSalesBaseFilterRibbonView _primaryFilterView;
        private IActivityAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;

        public ActivityAnalyseSalesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {

        }

        protected override ObservableCollection<RFActivityAnalyseSalesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
                dataParameters = GetDataParameters();

            // With no stored dates, the range runs from the first day of the current month to
            // today, both in client time; for example, on the 17th it covers the 1st to the 17th.
            DateTime fromDate = this.GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            DateTime toDate = this.GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            return new ObservableCollection<RFActivityAnalyseSalesDataModel>(RFDataViewModelFactory.GetActivityAnalyseSalesViewModels(fromDate, toDate));
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                // Returns the DateFilter the base class provides; this type defines no date filter
                // of its own.
                return this.DateFilter;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created once and reused, so every caller works with the same ribbon view, which
                // is bound to this view model.
                if (this._primaryFilterView == null)
                {
                    this._primaryFilterView = new ActivityAnalyseSalesBaseFilterRibbonView(this);
                }
                return _primaryFilterView;
            }
        }

        public override IActivityAnalyseSalesBaseFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._analyseSaleFilterProperties == null)
                {
                    // The concrete properties type decides the zero-balance test: here a row
                    // counts as zero only when TotalSales plus UnitsBillded is zero.
                    this._analyseSaleFilterProperties = new ActivityAnalyseSalesFilterProperties();
                }
                return _analyseSaleFilterProperties;
            }
        }
    }
}
