/*
 * Holds the filter and data view models behind the analyse sales reports. A filter group holds
 * selected currency IDs. An additional-filters window view model maps the currency selection and
 * three card custom-list descriptions to the window's result keys. An abstract activity-based data
 * view model builds a fiscal date-range filter once, on first use, from the FROMDATE and TODATE
 * report parameters. When data parameters are requested, it writes that filter's range back to the
 * same parameters. Its reset, sorting and filter-property members defer to a subclass-supplied
 * filter provider.
 */
using VALNEVIK.Huxley.RF.API.Core.Events.CoreEvents;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
    /// <summary>
    /// Represents the properties required for filtering analyse sales reports.
    /// </summary>
    [Serializable]
    public class AnalyseSalesBaseFilterGroup : ReportEnityFilterGroup<RFAnalyseSalesBaseDataModel>
    {
        #region CurrencyFilters

        /// <summary>
        /// Selected currency IDs; the additional-filters window writes them through the
        /// SaleFilterGroup mapping, and Reset sets them back to null.
        /// </summary>
        [ReportFilterProperty(ReportFilterType.EntityIDs)]
        public IEnumerable<int> CurrencyFilters { get; set; }

        #endregion CurrencyFilters

        #region Construcotrs & Destructors
        public AnalyseSalesBaseFilterGroup()
            : base()
        {
        }
        #endregion Construcotrs & Destructors

        #region Filter Base
        public override IEnumerable<RFAnalyseSalesBaseDataModel> SearchEntities()
        {
            return null;
        }

        public override IEnumerable<int> SearchEntityIds()
        {
            return null;
        }

        /// <summary>
        /// Clears only CurrencyFilters; the group holds no other state of its own.
        /// </summary>
        public override void Reset()
        {
            CurrencyFilters = null;
        }
        #endregion Filter Base
    }

    /// <summary>
    /// Represents base additional filter for the analyse sales base report.
    /// </summary>
    /// <typeparam name="DM">Represents the report data row type.</typeparam>
    public class AnalyseSalesBaseAdditionalFilters<DM> : AdditionalFiltersWindowViewModelBase<AnalyseSalesBaseDataViewModel<DM>, AnalyseSalesBaseAdditionalFilterView>
        where DM : RFAnalyseSalesBaseDataModel
    {
        #region Construcotrs & Destructors
        public AnalyseSalesBaseAdditionalFilters(AnalyseSalesBaseDataViewModel<DM> dvm)
            : base(dvm)
        {
        }
        #endregion Construcotrs & Destructors

        #region Callbacks

        /// <summary>
        /// Maps the filter properties to the keys of the additional filter window results.
        /// </summary>
        /// <returns>Filter and Change collection filter mapping.</returns>
        protected override ResultCommittingList DefineResultCommittingList()
        {
            // Each Set pairs a filter-group object and a property selector with a result key of
            // the additional filter window.
            var list = new ResultCommittingList();

            // The currency selection goes to the sale filter group, keyed by the currency
            // selection window's own mapping key rather than this view's keys.
            var currencyFilter = this.DataViewModel.FilterPropertyProvider.SaleFilterGroup;
            list.Set(
                currencyFilter, obj => obj.CurrencyFilters,
                CurrencySelectionWindow.MappingKeys.CurrencyIDs);

            // The three custom-list descriptions all go to the card filter group, each under its
            // own key of the additional filter view.
            var cardFilter = this.DataViewModel.FilterPropertyProvider.CardFilterGroup;
            list.Set(
                cardFilter, obj => obj.CustomListDesc1,
                AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList1);

            list.Set(
                cardFilter, obj => obj.CustomListDesc2,
                AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList2);

            list.Set(
                cardFilter, obj => obj.CustomListDesc3,
                AnalyseSalesBaseAdditionalFilterView.MappingKeys.CustomList3);

            return list;
        }
        #endregion Callbacks
    }

    /// <summary>
    /// Represents the base data view model of the activity based analyse sales reports.
    /// </summary>
    /// <typeparam name="DM">Specifies the concret type of the activity based analyse sales report.</typeparam>
    public abstract class ActivityAnalyseSalesBaseDataViewModel<DM> : ReportDataViewModel<DM>, IActivityAnalyseSalesDataViewModel
        where DM : RFActivityAnalyseSalesBaseDataModel
    {
        #region DateFilter

        /// <summary>
        /// Stays null until DateFilter is first read, then keeps the same instance for the life of
        /// the view model.
        /// </summary>
        private ReportFiscalDateRangeFilter _DateFilter;

        /// <summary>
        /// Supplied by each concrete report; ResetFilters and BaseFilterProperties both go through
        /// it.
        /// </summary>
        public abstract IActivityAnalyseSalesBaseFilterProperties FilterPropertyProvider { get; }

        #endregion DateFilter

        #region Constructors

        public ActivityAnalyseSalesBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool iirandompresumed = this.PresumeReportIsSampling;
        }
        #endregion Constructors

        #region Data Definitions
        /// <summary>
        /// Reading StartDate and EndDate builds DateFilter if needed, so FROMDATE and TODATE are
        /// read first and then overwritten with the filter's current range.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);

            return DataParameters;
        }
        #endregion Data Definitions

        #region Sorting

        /// <summary>
        /// Rows sort by the activity summary's Identifier, ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection {
                new SortDescription("ActivitySummary.Identifier", ListSortDirection.Ascending)
            };
        }
        #endregion Sorting

        #region DateFiter

        public override IRibbonControl DateRangeFilterView { get => this.DateFilter; }

        public ReportFiscalDateRangeFilter DateFilter
        {
            get
            {
                // Built once; later changes to FROMDATE or TODATE don't rebuild it, and
                // GetDataParameters copies the filter's range back instead.
                if (_DateFilter == null)
                {
                    // With no stored parameters, the range runs from the first day of the current
                    // client month to today, e.g. the 1st through the 15th when today is the 15th.
                    var from = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var to = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

                    // The restriction picker offers three choices: this, last and the last three
                    // financial years.
                    var availableDateRestrictions = new List<DateRestrictionType>();
                    availableDateRestrictions.Add(DateRestrictionType.ThisFinancialYear);
                    availableDateRestrictions.Add(DateRestrictionType.LastFinancialYear);
                    availableDateRestrictions.Add(DateRestrictionType.LastThreeFinancialYears);

                    this._DateFilter = new ReportFiscalDateRangeFilter(this, true);
                    this._DateFilter.DateRestrictions = availableDateRestrictions;
                    this._DateFilter.IsSevenFinacialYearEnabled = true;
                    // Sampling is passed in from PresumeReportIsSampling, so the initial range
                    // reflects whether the report is treated as sampling.
                    this._DateFilter.InitialiseDateRanges(from, to, this.PresumeReportIsSampling, false);
                    this._DateFilter.OverridedFinacialYearText = "Analyse Sales for:";
                }

                return _DateFilter;
            }
        }
        #endregion DateFiter

        /// <summary>
        /// The subclass provider's filters are reset before the base class resets its own.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #region IActivityAnalyseSalesCommonParameters
        /// <summary>
        /// StartDate, EndDate and FiscalYearType all forward to DateFilter, so the first read of
        /// any of them builds the filter.
        /// </summary>
        public DateTime StartDate
        {
            get { return DateFilter.From; }
        }

        public DateTime EndDate
        {
            get { return DateFilter.To; }
        }
        public FinancialYearTypes FiscalYearType
        {
            get { return this.DateFilter.SelectedFinancialYearType; }
        }
        #endregion IActivityAnalyseSalesCommonParameters

        /// <summary>
        /// The as-cast yields null when the provider does not derive from ReportFilterProperties of
        /// DM.
        /// </summary>
        public override ReportFilterProperties<DM> BaseFilterProperties => FilterPropertyProvider as ReportFilterProperties<DM>;
    }
}
