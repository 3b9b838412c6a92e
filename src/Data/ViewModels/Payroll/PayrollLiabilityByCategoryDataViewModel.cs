/*
 * Backs the payroll liability by category report. A payroll period range filter is built lazily
 * from the PERIOD, FROMDATE and TODATE report parameters and holds the user's date choice.
 * GetDataParameters copies the filter's values back into those parameters, and GetDataModels reads
 * them through FromDate and ToDate to fetch the rows. Filtering by category type, category ids and
 * paid state lives in the lazily created filter properties, and sorting leads with the category
 * description. The static lists supply label and key pairs for the category type and paid-state
 * choices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Payroll;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using Microsoft.Windows.Controls.Ribbon;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll
{
    public class PayrollLiabilityByCategoryDataViewModel : ReportDataViewModel<RFPayrollLiabilityByCategoryDataModel>
    {
        /// <summary>
        /// Only these four category types have labels. LiablityType looks up the current filter
        /// type here with First, which throws InvalidOperationException for any other type.
        /// </summary>
        public static readonly List<CategoryTypeItem> TypeDescriptionDictionary = new List<CategoryTypeItem>
        {
            new CategoryTypeItem {Key = PayrollCategoryType.Deductions, Value = "Deductions"},
            new CategoryTypeItem {Key = PayrollCategoryType.Expenses, Value = "Expenses"},
            new CategoryTypeItem {Key = PayrollCategoryType.Superannuation, Value = "Superannuation"},
            new CategoryTypeItem {Key = PayrollCategoryType.Taxes, Value = "Taxes"}
        };

        /// <summary>
        /// The null Key labelled All fits a bool? filter such as IsPaidEntry, which BuildFilters
        /// skips when it has no value.
        /// </summary>
        public static readonly List<IsPaidStatusItem> IsPaidDictionary = new List<IsPaidStatusItem>
        {
            new IsPaidStatusItem{Key = null, Value = "All"},
            new IsPaidStatusItem{Key = true, Value = "Paid"},
            new IsPaidStatusItem{Key = false, Value = "Not Paid" } 
        };

        private ReportPayrollPeriodRangeFilter _dateRangeFilter;
        private PayrolLiabilitiesCategoryFilterRibbonView _primaryFilterView;
        private PayrollLiabilityByCategoryFilterProperties _filterProperties;
        private PayrollLiabilityByCategoryDataViewProperties _viewProperties;
        public const string CATEGORY_TYPE = "CategoryType";

        public PayrollLiabilityByCategoryDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters) : base(context, reportParameters)
        {
            
        }

        protected override ObservableCollection<RFPayrollLiabilityByCategoryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // Returns null, not an empty collection, when the parameters are null, when either
            // date has no value, or when the factory returns no sequence.
            if (dataParameters != null)
            {
                if (FromDate.HasValue)
                {
                    if (ToDate.HasValue)
                    {
                        var categories = RFDataViewModelFactory.GetPayrollLiablityByCategoryDataModels(FromDate.Value, ToDate.Value);
                        if (categories != null)
                        {
                            return new ObservableCollection<RFPayrollLiabilityByCategoryDataModel>(categories);
                        }
                    }
                }
            }
            return null;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Writes the filter's current period and dates into the parameters that Period,
            // FromDate and ToDate read, so the next data load uses the range shown in the filter.
            SetReportParameter("PERIOD", DateRangeFilter.Period);
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            return DataParameters;
        }

        protected override void OnSorting()
        {
          
            // A user sort keeps its order, but the category description is inserted in front
            // unless the sort already uses it somewhere. For example, a sort on EmpName becomes
            // category description ascending, then EmpName.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "PayrollCategoryDescription"))
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("PayrollCategoryDescription", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
           
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection()
            {
                new SortDescription("PayrollCategoryDescription", ListSortDirection.Ascending),
                new SortDescription("EmpName", ListSortDirection.Ascending),
                new SortDescription("PayPeriodStart", ListSortDirection.Ascending) 
            };
        }

        public PayrollReportPeriod Period
        {
            // Falls back to PayrollReportPeriod.None when no PERIOD parameter is set.
            get { return GetReportParameter("PERIOD", PayrollReportPeriod.None); }
        }

        public DateTime? FromDate
        {
            get
            {
                // Without a FROMDATE parameter, the range starts on the first day of the client's
                // current month.
                return GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            }
        }

        public DateTime? ToDate
        {
            get
            {
                // Without a TODATE parameter, the range ends on the client's today, passed through
                // SetTimeForDateToFilter.
                return GetReportParameter("TODATE", DateUtility.SetTimeForDateToFilter(DateUtility.TodayForClient()));
            }
        }


        public override IRibbonControl DateRangeFilterView => DateRangeFilter;

        public ReportPayrollPeriodRangeFilter DateRangeFilter
        {
            get
            {
                // Built on first access from the parameter values at that moment. Because the
                // filter is cached, later parameter changes do not rebuild it.
                if (_dateRangeFilter == null)
                {
                    _dateRangeFilter = new ReportPayrollPeriodRangeFilter(this, Period, FromDate, ToDate, false, true);
                    _dateRangeFilter.InitialiseDateRanges(FromDate, ToDate, false);
                }

                return _dateRangeFilter;
            }
        }

        public DateTime StartDate
        {
            // A filter with no From date yields DateTime.MinValue here, and EndDate does the same
            // for To.
            get { return DateRangeFilter.From.GetValueOrDefault(); }
        }

        public DateTime EndDate
        {
            get { return DateRangeFilter.To.GetValueOrDefault(); }
        }

        public string LiablityType
        {
            get
            {
                return TypeDescriptionDictionary.First(x => x.Key == FilterProperties.PayrollCategoryType).Value;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created once and cached; the same pattern backs FilterProperties and
                // DataViewProperties below.
                return _primaryFilterView ?? (_primaryFilterView = new PayrolLiabilitiesCategoryFilterRibbonView(this));
            }
        }

        /// <summary>
        /// The base class reaches the typed filter properties through this override.
        /// </summary>
        public override ReportFilterProperties<RFPayrollLiabilityByCategoryDataModel> BaseFilterProperties => FilterProperties;

        public PayrollLiabilityByCategoryFilterProperties FilterProperties
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new PayrollLiabilityByCategoryFilterProperties();
                }
                return _filterProperties;
            }
        }

        public override ReportDataViewProperties<RFPayrollLiabilityByCategoryDataModel> BaseDataViewProperties => DataViewProperties;

        public PayrollLiabilityByCategoryDataViewProperties DataViewProperties
        {
            get
            {
                if (_viewProperties == null)
                {
                    _viewProperties = new PayrollLiabilityByCategoryDataViewProperties();
                }
                return _viewProperties;
            }
        }

    }
}
