/*
 * Builds the rows of a pay-run activity report by totalling employee payment template lines per
 * payroll category. GetDataModels keeps the first parameter collection it receives and sets the
 * report period from the pay run. ConstructDataModelList then turns each template line into a
 * SummaryDetails entry and groups those entries by category id. Categories whose summed amount and
 * hours are both zero are dropped, and each remaining group becomes one RFPayrunActivityDataModel.
 * The view properties and filter properties are created lazily on first access and then shared by
 * the report.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.DTO;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.API.Projections;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Payroll;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll.ARLive;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll.ARLive
{
    /// <summary>
    /// Report data view model whose rows are per-category totals for a single pay run, not
    /// per-employee rows.
    /// </summary>
    public class PayrunActivityDataViewModel : PayrollReportDataViewModelBase<RFPayrunActivityDataModel>
    {
        #region Fields

        /// <summary>
        /// Parameter collection captured on the first GetDataModels call; every helper below reads
        /// the PayrollCategories, EmployeePaymentTemplates, PayRun and IsStpPhase2 entries from it.
        /// </summary>
        private RFDataParameterCollection _dataParameters;
        /// <summary>
        /// Created on first read of DataViewProperties; stays null until then.
        /// </summary>
        private PayrunActivityViewModelProperties _dataViewProperties;
        private PayrunActivityFilterProperties _filterproperties;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// No setup of its own; _dataParameters stays null until the first load, so
        /// GetDataParameters falls back to the base collection.
        /// </summary>
        public PayrunActivityDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
            : base(context, dataParams)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the data parameters; before the first load (the report opened empty) the report's
        /// own, so Refresh loads with them.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            return _dataParameters ?? DataParameters;
        }

        /// <summary>
        /// Gets the date range filter view.
        /// </summary>
        /// <value>The date range filter view.</value>
        public override IRibbonControl DateRangeFilterView
        {
            // Null means the report shows no date range control; its period comes from the pay run
            // in GetDataModels instead.
            get { return null; }
        }

        /// <summary>
        /// Gets the base data view properties.
        /// </summary>
        /// <value>The base data properties.</value>
        public override ReportDataViewProperties<RFPayrunActivityDataModel> BaseDataViewProperties
        {
            get { return DataViewProperties; }
        }

        /// <summary>
        /// Lazily built view options, also exposed to the base class through
        /// BaseDataViewProperties.
        /// </summary>
        public PayrunActivityViewModelProperties DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new PayrunActivityViewModelProperties();
                    // Seeded from the base class's Period, FromDate and ToDate; GetDataModels
                    // later replaces PayrollPeriod with the pay run's own dates.
                    _dataViewProperties.SetDefaultValue(new PayrollPeriodRange(Period, FromDate, ToDate));
                }

                return _dataViewProperties;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Loads the report rows, or returns null when any of the three required keys is missing.
        /// </summary>
        protected override ObservableCollection<RFPayrunActivityDataModel> GetDataModels(
            RFDataParameterCollection dataParameters)
        {
            // Only the first non-null collection is kept, so later calls with a different
            // collection still read the cached one.
            if (_dataParameters == null)
            {
                _dataParameters = dataParameters;
            }

            // Check to see if the passed in parameters are valid.
            if (_dataParameters == null
                || !_dataParameters.ContainsKey("PayrollCategories")
                || !_dataParameters.ContainsKey("EmployeePaymentTemplates")
                || !_dataParameters.ContainsKey("PayRun"))
                return null;

            // The pay run's start and end dates define the period the report shows.
            var payRun = (IPayRun)_dataParameters.GetValue("PayRun", () => (object)null, false);
            // PayrollPeriod's setter raises PropertyChanged only when the new range differs from
            // the current one.
            DataViewProperties.PayrollPeriod = new PayrollPeriodRange(PayrollReportPeriod.SpecificDateRange, payRun.PayPeriodStart, payRun.PayPeriodEnd);

            return new ObservableCollection<RFPayrunActivityDataModel>(ConstructDataModelList());
        }

        /// <summary>
        /// Chains the pipeline: template lines, then SummaryDetails, then per-category register
        /// details, then report rows.
        /// </summary>
        private List<RFPayrunActivityDataModel> ConstructDataModelList()
        {
            // Keyed by payroll category id; every id that a template line resolves to must be
            // present, or the dictionary indexer throws.
            var payrollcategories = (IDictionary<int, IPayrollCategoryProjection>)_dataParameters.GetValue("PayrollCategories", () => (object)null, false);
            var employeePaymentTemplates = (IList<IEmployeePaymentTemplate>)_dataParameters.GetValue("EmployeePaymentTemplates", () => (object)null, false);
            // Ids used to flag categories that feed the tax calculation; taken from the first
            // tax-type category found.
            var associatedTaxCategoryIds = GetAssociatedTaxPayrollCategoryIds(payrollcategories.Values);
            var summaryDetailsList = ConstructSummaryDetailsList(payrollcategories, employeePaymentTemplates);
            // Chooses between the STP and STP phase 2 category on each row; false is supplied as
            // the fallback when the key is absent.
            var isStpPhase2 = (bool)_dataParameters.GetValue("IsStpPhase2", () => (object)false, false);
            var aggregateRegisterDetailList = CreateAggregateRegisterDetailList(summaryDetailsList, associatedTaxCategoryIds, isStpPhase2);

            var payrunActivityResultsList = new List<RFPayrunActivityDataModel>();
            // Exactly one data model per aggregated category.
            payrunActivityResultsList.AddRange(aggregateRegisterDetailList.Select(registerDetail => new RFPayrunActivityDataModel(registerDetail)));
            return payrunActivityResultsList;
        }

        /// <summary>
        /// Groups summaries by PayrollCategoryId alone, so lines from different employees for the
        /// same category are merged into one register detail.
        /// </summary>
        private IEnumerable<IRptPayrunRegisterDetail> CreateAggregateRegisterDetailList(
            IEnumerable<SummaryDetails> summaryDetailsList,
            IEnumerable<int> associatedTaxCategoryIds,
            bool isStpPhase2 = false)
        {
            var aggregateRegisterDetailList = new List<IRptPayrunRegisterDetail>();
            // Each group's first entry supplies the category data and Id, while Amount and Hours
            // are summed across the group; the nullable Sum skips null values. For example, lines
            // for category 5 with amounts 100 and 50 and hours 8 and null give PeriodAmount 150
            // and PeriodHours 8.
            var registerDetails = from gr in
                                       (from r in summaryDetailsList
                                        group r by new { r.PayrollCategoryId } into gr
                                        select new { gr, registerDetail = gr.First() })
                                         .Select(
                                              a => new
                                              {
                                                  a,
                                                  amount = a.gr.Sum(g => g.Amount)
                                              }).Select(a => new
                                              {
                                                  a,
                                                  hours = a.a.gr.Sum(h => h.Hours)
                                              })
                                  select new RptPayrunRegisterDetail
                                  {
                                      // No single employee applies to a total across employees; Id
                                      // is just the employee id of the group's first line.
                                      Employee = null,
                                      Id = gr.a.a.registerDetail.EmployeeId,
                                      PayrollCategory = new RptPayrunPayrollCategory(gr.a.a
                                              .registerDetail.PayrollCategory.Id,
                                          (int)gr.a.a.registerDetail.PayrollCategory.Type,
                                          gr.a.a.registerDetail.PayrollCategory.Description,
                                          isStpPhase2
                                            ? gr.a.a.registerDetail.PayrollCategory.Stp2Category
                                            : gr.a.a.registerDetail.PayrollCategory.StpCategory,
                                          associatedTaxCategoryIds.Contains(gr.a.a
                                              .registerDetail.PayrollCategoryId),
                                          gr.a.a.registerDetail.PayrollCategory.WageType.HasValue
                                                  ? (int?)gr.a.a.registerDetail.PayrollCategory
                                                      .WageType.Value
                                                  : (int?)null),
                                      PeriodAmount = gr.a.amount ?? 0,
                                      PeriodHours = gr.hours ?? 0
                                  };

            // Drops categories whose totals are both zero, for example a group made only of
            // entitlement lines, whose amount is 0 and hours null; a category is kept if either
            // total is non-zero.
            aggregateRegisterDetailList.AddRange(registerDetails.Where(gr => gr.PeriodHours != null && gr.PeriodAmount != null &&
                (gr.PeriodAmount.Value != 0 || gr.PeriodHours.Value != 0)).ToList());
            return aggregateRegisterDetailList;
        }

        /// <summary>
        /// Flattens every template's Lines into one SummaryDetails per line, keeping the owning
        /// template's EmployeeId.
        /// </summary>
        protected IEnumerable<SummaryDetails> ConstructSummaryDetailsList(IDictionary<int, IPayrollCategoryProjection> payrollcategories, IEnumerable<IEmployeePaymentTemplate> employeePaymentTemplates)
        {
           // Each line's category id is resolved once and then used both for the id field and for
           // the dictionary lookup; ToList runs the whole query right away.
           return employeePaymentTemplates.SelectMany(employeePaymentTemplate => employeePaymentTemplate.Lines, (employeePaymentTemplate, templateLine) => new { employeePaymentTemplate, templateLine }).Select(a => new { a, payrollCategoryId = GetPayrollCategoryId(a.templateLine) }).Select(a => new SummaryDetails
                                                                                                                                                                                                                                          {
                                                                                                                                                                                                                                              EmployeeId = a.a.employeePaymentTemplate.EmployeeId,
                                                                                                                                                                                                                                              PayrollCategoryId = a.payrollCategoryId,
                                                                                                                                                                                                                                              PayrollCategory = payrollcategories[a.payrollCategoryId],
                                                                                                                                                                                                                                              Amount = GetAmount(a.a.templateLine),
                                                                                                                                                                                                                                              Hours = GetHours(a.a.templateLine)
                                                                                                                                                                                                                                          }).ToList();
        }

        /// <summary>
        /// Returns the AssociatedCalculationPayrollCategoryIds of the first category with Type Tax;
        /// any later tax categories are ignored.
        /// </summary>
        public IList<int> GetAssociatedTaxPayrollCategoryIds(IEnumerable<IPayrollCategoryProjection> payrollcategories)
        {
            foreach (var payrollCategory in payrollcategories)
            {
                if (payrollCategory.Type == PayrollCategoryType.Tax)
                {
                    return payrollCategory.AssociatedCalculationPayrollCategoryIds;
                }
            }

            // With no tax category, no row gets flagged as tax-associated.
            return new List<int>();
        }

        /// <summary>
        /// Only the two hourly line kinds carry hours; hourly wages is tested before the plain
        /// hourly line.
        /// </summary>
        private decimal? GetHours(IEmployeePaymentTemplateLineBase templateLine)
        {
            if (templateLine is IEmployeePaymentTemplateHourlyWagesLine)
            {
                return (templateLine as IEmployeePaymentTemplateHourlyWagesLine).Hours;
            }

            if (templateLine is IEmployeePaymentTemplateHourlyLine)
            {
                return (templateLine as IEmployeePaymentTemplateHourlyLine).Hours;
            }

            // Null hours count as nothing in the group sum.
            return null;
        }

        /// <summary>
        /// Tests each line interface in turn and returns the first match's Amount, so a line
        /// implementing several of them takes the earliest one listed.
        /// </summary>
        private decimal? GetAmount(IEmployeePaymentTemplateLineBase templateLine)
        {
            if (templateLine is IEmployeePaymentTemplateLine)
            {
                return (templateLine as IEmployeePaymentTemplateLine).Amount.Value;
            }

            if (templateLine is IEmployeePaymentTemplateDeductionLine)
            {
                return (templateLine as IEmployeePaymentTemplateDeductionLine).Amount.Value;
            }

            if (templateLine is IEmployeePaymentTemplateHourlyWagesLine)
            {
                return (templateLine as IEmployeePaymentTemplateHourlyWagesLine).Amount.Value;
            }

            if (templateLine is IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine)
            {
                return (templateLine as IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine).Amount.Value;
            }

            if (templateLine is IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine)
            {
                return (templateLine as IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine).Amount.Value;
            }

            if (templateLine is IEmployeePaymentTemplateSuperannuationExpenseLine)
            {
                return (templateLine as IEmployeePaymentTemplateSuperannuationExpenseLine).Amount.Value;
            }

            if (templateLine is IEmployeePaymentTemplateTaxLine)
            {
                return (templateLine as IEmployeePaymentTemplateTaxLine).Amount.Value;
            }

            if (templateLine is IEmployeePaymentTemplateExpenseLine)
            {
                return (templateLine as IEmployeePaymentTemplateExpenseLine).Amount.Value;
            }

            // Entitlement lines and any unrecognised line kind contribute 0 to the category
            // amount.
            return 0m;
        }

        /// <summary>
        /// Each line kind stores its category under a differently named property; the checks follow
        /// the same order as GetAmount, with entitlement lines added at the end.
        /// </summary>
        private int GetPayrollCategoryId(IEmployeePaymentTemplateLineBase templateLine)
        {
            if (templateLine is IEmployeePaymentTemplateLine)
            {
                return (templateLine as IEmployeePaymentTemplateLine).PayrollCategoryId;
            }

            if (templateLine is IEmployeePaymentTemplateDeductionLine)
            {
                return (templateLine as IEmployeePaymentTemplateDeductionLine).DeductionPayrollCategoryId;
            }

            if (templateLine is IEmployeePaymentTemplateHourlyWagesLine)
            {
                return (templateLine as IEmployeePaymentTemplateHourlyWagesLine).HourlyWagesPayrollCategoryId;
            }

            if (templateLine is IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine)
            {
                return (templateLine as IEmployeePaymentTemplateSuperannuationDeductionAfterTaxLine).SuperannuationDeductionAfterTaxPayrollCategoryId;
            }

            if (templateLine is IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine)
            {
                return (templateLine as IEmployeePaymentTemplateSuperannuationDeductionBeforeTaxLine).SuperannuationDeductionBeforeTaxPayrollCategoryId;
            }

            if (templateLine is IEmployeePaymentTemplateSuperannuationExpenseLine)
            {
                return (templateLine as IEmployeePaymentTemplateSuperannuationExpenseLine).SuperannuationExpensePayrollCategoryId;
            }

            if (templateLine is IEmployeePaymentTemplateTaxLine)
            {
                return (templateLine as IEmployeePaymentTemplateTaxLine).TaxPayrollCategoryId;
            }

            if (templateLine is IEmployeePaymentTemplateExpenseLine)
            {
                return (templateLine as IEmployeePaymentTemplateExpenseLine).ExpensePayrollCategoryId;
            }

            if (templateLine is IEmployeePaymentTemplateEntitlementLine)
            {
                return (templateLine as IEmployeePaymentTemplateEntitlementLine).EntitlementPayrollCategoryId;
            }

            // An unrecognised line maps to category id 0, which then has to exist in the
            // categories dictionary.
            return 0;
        }

        public override VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base.ReportFilterProperties<RFPayrunActivityDataModel>
            BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        /// <summary>
        /// Lazily created report-specific filter options, also returned through
        /// BaseFilterProperties.
        /// </summary>
        public PayrunActivityFilterProperties FilterProperties
        {
            get
            {
                return _filterproperties ?? (_filterproperties = new PayrunActivityFilterProperties());
            }
        }

        #endregion Methods

        #region protected methods

        #region Sorting

        /// <summary>
        /// Inserting at indexes 0 to 3 puts these keys ahead of any sort descriptions already
        /// present, which move behind them. Rows are ordered by category group display index, then
        /// larger amounts first, then larger hours, then category description.
        /// </summary>
        protected override void OnSorting()
        {
            DataCollectionView.SortDescriptions.Insert(0,
                new SortDescription("CategoryGroupSummary.DisplayIndex", ListSortDirection.Ascending));
            DataCollectionView.SortDescriptions.Insert(1,
                new SortDescription("PeriodAmount", ListSortDirection.Descending));
            DataCollectionView.SortDescriptions.Insert(2,
                new SortDescription("PeriodHours", ListSortDirection.Descending));
            DataCollectionView.SortDescriptions.Insert(3,
                new SortDescription("PayrollCategory.CategoryDescription", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Clears this report's own filter options first, then lets the base class reset its
        /// filters.
        /// </summary>
        public override void ResetFilters()
        {
            FilterProperties.ResetFilters();
            base.ResetFilters();
        }

        #endregion Sorting

        #endregion protected methods

        #region Local class

        /// <summary>
        /// One template line's contribution: the owning employee, its category and the line's
        /// amount and hours, either of which may be null.
        /// </summary>
        protected class SummaryDetails
        {
            internal int EmployeeId { get; set; }
            internal IPayrollCategoryProjection PayrollCategory { get; set; }
            internal int PayrollCategoryId { get; set; }
            internal decimal? Amount { get; set; }
            internal decimal? Hours { get; set; }
        }

        #endregion Local class
    }
}
