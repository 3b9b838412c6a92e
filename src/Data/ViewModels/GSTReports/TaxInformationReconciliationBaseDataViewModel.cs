/*
 * Provides the shared base for the summary and detail tax information reconciliation reports: the
 * fiscal-period date filter, the period-13 option from the primary ribbon view, and the account
 * and zero-balance row filters. Dates passed to the constructor only seed the date filter, which
 * is created on first read; after that, StartDate and EndDate come from the filter.
 * GetDataParameters packs the current dates and period-13 option into a new collection, which
 * subclasses fall back to when their parameters are incomplete.
 * TaxInformationReconciliationFilterProperties builds the row predicate from the account list and
 * the zero-balance switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.UI.API;
using VALNEVIK.Huxley.UI.Model;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public abstract class TaxInformationReconciliationBaseDataViewModel<DM> : ReportDataViewModel<DM>,
                                                                              ITaxInformationReconciliationDataViewModel
        where DM : RFTaxInformationReconciliationSummaryDataModel
    {
        #region Fields and events

        /// <summary>
        /// Both default to the client's today and are replaced by the FROMDATE/TODATE parameters
        /// only when both keys are present and the report is not sampling. They are read once, when
        /// DateFilter is first created.
        /// </summary>
        private DateTime fromDate = Huxley.Utilities.DateUtility.TodayForClient();
        private DateTime toDate = Huxley.Utilities.DateUtility.TodayForClient();
        #endregion

        public TaxInformationReconciliationBaseDataViewModel(
            IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // In sampling mode the passed dates are ignored, and the filter starts with today at
            // both ends.
            if (PresumeReportIsSampling)
            {
                return;
            }

            if (dataParameters != null && dataParameters.ContainsKey(RFDataParameterCollection.TableKeyName.FROMDATE)
                && dataParameters.ContainsKey(RFDataParameterCollection.TableKeyName.TODATE))
            {
                fromDate = GetReportParameter<DateTime>(RFDataParameterCollection.TableKeyName.FROMDATE);
                toDate = GetReportParameter<DateTime>(RFDataParameterCollection.TableKeyName.TODATE);
            }
        }

        /// <summary>
        /// Builds a new collection on every call and leaves the view model's own parameters
        /// untouched. Reading the properties creates the date filter and primary filter view if
        /// they do not exist.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            var parameters = new RFDataParameterCollection();
            parameters.Add(RFDataParameterCollection.TableKeyName.FROMDATE, StartDate);
            parameters.Add(RFDataParameterCollection.TableKeyName.TODATE, EndDate);
            parameters.Add("13OPTION", SelectedPeriod13Option);
            return parameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }

        #region Update Filter Panel

        private ReportFiscalPeriodRangeFilter _DateFilter;
        public ReportFiscalPeriodRangeFilter DateFilter
        {
            get
            {
                // Created once and then reused, so fromDate and toDate matter only up to this
                // first read.
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportFiscalPeriodRangeFilter(this, false, fromDate, toDate, PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        #endregion Update Filter Panel

        public DateTime StartDate
        {
            get
            {
                return this.DateFilter.From;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return this.DateFilter.To;
            }
        }

        /// <summary>
        /// The cast holds because PrimaryFiltersRibbonView in this class always creates a
        /// TaxInformationReconciliationFilterRibbonView. An override that returned another control
        /// type would make this read throw.
        /// </summary>
        public Period13Options SelectedPeriod13Option
        {
            get
            {
                return ((TaxInformationReconciliationFilterRibbonView)this.PrimaryFiltersRibbonView).
                       SelectedPeriod13Option;
            }
        }

        public FinancialYearTypes FinancialYearType
        {
            get { return DateFilter.SelectedFinancialYearType; }
        }

        #region Primary Filters

        private Microsoft.Windows.Controls.Ribbon.IRibbonControl _primaryFilterView;

        public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new TaxInformationReconciliationFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        #endregion Primary Filters

    
        private TaxInformationReconciliationFilterProperties<DM> _filterProperties;

        /// <summary>
        /// Exposed through the interface, while BaseFilterProperties casts the same instance back
        /// to the concrete generic type; once this getter has created the field, that as-cast
        /// cannot give null.
        /// </summary>
        public ITaxInformationReconciliationReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new TaxInformationReconciliationFilterProperties<DM>();
                }

                return _filterProperties;
            }
        }

        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            get
            {
                return this.FilterPropertyProvider as TaxInformationReconciliationFilterProperties<DM>;
            }
        }
    }

    [Serializable]
    public class TaxInformationReconciliationFilterProperties<DM> : ReportFilterProperties<DM>,
                                                                    ITaxInformationReconciliationReportFilterProperties
        where DM : RFTaxInformationReconciliationSummaryDataModel
    {
        public TaxInformationReconciliationFilterProperties()
        {
            ResetFilters();
        }

        /// <summary>
        /// The reset state covers every account and shows only rows with a non-zero tax total.
        /// </summary>
        public override void ResetFilters()
        {
            AccountFilters = null;
            IncludeZeroBalance = false;
        }

        public override bool HasFilters
        {
            get
            {
                return this.AccountFilters != null || this.IncludeZeroBalance;
            }
        }

        protected override System.Linq.Expressions.Expression<Func<DM, bool>> BuildFilters()
        {
            System.Linq.Expressions.Expression<Func<DM, bool>> f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.True<DM>();

            // Unless zero balances are requested, rows whose TaxCollected plus TaxPaid is zero are
            // hidden. For example, 25.00 collected and -25.00 paid give 0 and the row is dropped,
            // while 25.00 and 0 keep it.
            if (IncludeZeroBalance == false)
            {
                f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.And(f, a => ((a.TaxCollected + a.TaxPaid) != 0.00M));
            }

            if (AccountFilters != null)
            {
                // Reads AccountRecordID.Value, so while an account list is set every row needs an
                // account record id. A null list means all accounts, and an empty one matches no
                // row.
                f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.And(f, a => AccountFilters.Contains(a.AccountRecordID.Value));
            }

            return f;
        }

        [ReportFilterProperty(ReportFilterType.User)]
        public System.Collections.Generic.IEnumerable<int> AccountFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.User)]
        public bool IncludeZeroBalance { get; set; }
    }
}
