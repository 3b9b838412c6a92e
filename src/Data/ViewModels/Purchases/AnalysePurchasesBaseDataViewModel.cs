/*
 * Gives purchase-analysis report view models a shared date range and filter handling over a data
 * model type DM. A fiscal date range filter is built once, on first access, from the stored
 * FROMDATE and TODATE report parameters. StartDate, EndDate and FiscalYearType all read through
 * that filter. GetDataParameters writes the filter's current range back into the same two
 * parameters before returning the collection, so a range chosen in the filter reaches the data
 * request. Filter handling is handed to the FilterPropertyProvider that the subclass supplies,
 * which also serves as the base filter properties.
 */
using System;
using System.Collections.Generic;

using VALNEVIK.Huxley.Data.Framework;
using VALNEVIK.Huxley.Data.Framework.Interface;
using VALNEVIK.Huxley.RF.API;
using VALNEVIK.Huxley.RF.API.Common;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Dispose;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Report.Interfaces;
using VALNEVIK.Huxley.UI.Data.ViewModels;
using VALNEVIK.Huxley.Utilities;

using UILib = VALNEVIK.Huxley.UI.Presentation.Library;
using System.ComponentModel;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService.Enum;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilterWindow;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
    public abstract class AnalysePurchasesBaseDataViewModel<DM> : ReportDataViewModel<DM>, IAnalysePurchasesDataViewModel where DM : RFAnalysePurchasesBaseDataModel
    {
        #region Members
        /// <summary>
        /// Stays null until DateFilter first reads it, then the same instance is returned on every
        /// later read; nothing in this class sets it back to null.
        /// </summary>
        private ReportFiscalDateRangeFilter _DateFilter;
        #endregion

        #region Abstract members
        /// <summary>
        /// Filter provider
        /// </summary>
        public abstract IAnalysePurchasesBaseFilterProperties FilterPropertyProvider { get; }
        #endregion

        #region Constructors
        public AnalysePurchasesBaseDataViewModel(API.Core.Models.IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var checkForSampling = this.PresumeReportIsSampling;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Reading StartDate and EndDate creates DateFilter if needed, so both parameters are
        /// written even if the filter was never opened. The keys match the ones DateFilter reads
        /// its initial values from.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);

            return DataParameters;
        }

        public override System.ComponentModel.SortDescriptionCollection GetDefaultSorting()
        {
            // Rows are ordered ascending by the "Card.CardName" property path unless a caller
            // supplies another sort.
            return new System.ComponentModel.SortDescriptionCollection()
            {
                new System.ComponentModel.SortDescription("Card.CardName",System.ComponentModel.ListSortDirection.Ascending)
            };
        }

        public virtual ReportFiscalDateRangeFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    // With no stored parameters the range runs from the first day of the current
                    // month to today, both taken in client time; for example, on the 17th it
                    // covers the 1st through the 17th.
                    var fromDateSetting = GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var toDateSetting = GetReportParameter("TODATE", DateUtility.TodayForClient());

                    // Only the previous financial year, the current financial year and a custom
                    // range are offered as choices.
                    IList<DateRestrictionType> _dateRestrictions = new List<DateRestrictionType>();
                    _dateRestrictions.Add(DateRestrictionType.PreviousFinancialYear);
                    _dateRestrictions.Add(DateRestrictionType.CurrentFinancialYear);
                    _dateRestrictions.Add(DateRestrictionType.Custom);

                    _DateFilter = new ReportFiscalDateRangeFilter(this, true);
                    _DateFilter.DateRestrictions = _dateRestrictions;
                    _DateFilter.IsSevenFinacialYearEnabled = true;
                    // The restrictions and the seven-year flag are set before InitialiseDateRanges
                    // is called; the report's sampling flag is passed in as well.
                    _DateFilter.InitialiseDateRanges(fromDateSetting, toDateSetting, PresumeReportIsSampling, false);
                    _DateFilter.OverridedFinacialYearText = "Analyse Purchases for:";
                }
                return _DateFilter;
            }
        }

        public override void ResetFilters()
        {
            // The subclass provider's filters are cleared first, then the base class reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        #endregion

        #region Interface members

        public DateTime StartDate
        {
            // Every read goes through DateFilter, so the first one builds and initialises the
            // filter.
            get { return DateFilter.From; }
        }
        public DateTime EndDate
        {
            get { return DateFilter.To; }
        }

        public FinancialYearTypes FiscalYearType
        {
            get { return DateFilter.SelectedFinancialYearType; }
        }

        #endregion

        #region Override members from BaseFilterProperties

        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            // The "as" cast gives null instead of throwing when the provider is not a
            // ReportFilterProperties<DM>.
            get { return FilterPropertyProvider as ReportFilterProperties<DM>; }
        }

        #endregion
    }
}
