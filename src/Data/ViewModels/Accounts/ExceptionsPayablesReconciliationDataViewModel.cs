/*
 * Drives the payables reconciliation exceptions report for a single as-of date. GetDataParameters
 * copies the as-of date from the date filter and the period-13 choice from the primary ribbon into
 * the report parameters. GetDataModels reads those parameters back, filling them from the controls
 * first if the date is absent, then fetches rows from the factory. It also records whether any row
 * carries the period-13 flag and whether totals should be shown. The filter, ribbon and
 * view-property objects are created on first access and reused, and sorting falls back to the
 * default five-key order whenever every sort description is removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    public class ExceptionsPayablesReconciliationDataViewModel : ReportDataViewModel<RFExceptionsPayablesReconciliationDataModel>
    {
        public ExceptionsPayablesReconciliationDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var isUnitTest = PresumeReportIsSampling;
        }

        protected override ObservableCollection<RFExceptionsPayablesReconciliationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // With no ASOFDATE passed in, GetDataParameters writes the current filter values into
            // the report parameters, building the date filter and ribbon on first use, so the two
            // reads below pick up what the controls show.
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE"))
            {
                GetDataParameters();
            }
            var asOfDate = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
            var p13Option = GetReportParameter("13OPTION", Period13Options.Include);

            var payables =
                 new ObservableCollection<RFExceptionsPayablesReconciliationDataModel>(
                     new List<RFExceptionsPayablesReconciliationDataModel>(
                         RFDataViewModelFactory.GetExceptionsPayablesReconciliationViewModels(asOfDate, p13Option)));

            // True if at least one row has IsP13FlagOn; an empty result gives false.
            Has13PeriodTransaction = payables.Any(a => a.IsP13FlagOn);
            // Totals are hidden as soon as any row has Id 0. For example, rows with Ids 5, 0 and 9
            // give false, and an empty result gives true because Any finds nothing.
            DataViewProperties.ShowTotals = !payables.Any(a => a.Id == 0);

            return payables;
        }
      
        private ExceptionsPayablesReconciliationFilterProperties _payablesFilterProperties;
        public override ReportFilterProperties<RFExceptionsPayablesReconciliationDataModel> BaseFilterProperties
        {
            get { return this.FilterPropertyProvider; }
        }
        public ExceptionsPayablesReconciliationFilterProperties FilterPropertyProvider
        {
            get
            {
                // Created on the first read and then reused, so BaseFilterProperties and
                // FilterPropertyProvider return the same object.
                return _payablesFilterProperties ?? (_payablesFilterProperties = new ExceptionsPayablesReconciliationFilterProperties());
            }
        }

        #region ReportViewModel

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // Rows are ordered by year, then the period-13 flag, then date, source type and id
            // number, all ascending; each inline note names what that level separates.
            return new SortDescriptionCollection
           {
               new SortDescription("DateOccurredInYear", ListSortDirection.Ascending), // Opening Year Balance
               new SortDescription("Is13Period", ListSortDirection.Ascending), // Opening Balance
               new SortDescription("DateOccurred", ListSortDirection.Ascending), // 12 Period, 1 Period .... 12 Period
               new SortDescription("SourceType", ListSortDirection.Ascending), //different transactions
               new SortDescription("IdNumber", ListSortDirection.Ascending), //each transaction
           };
        }

        protected override void OnSorting()
        {
            // The default order is reapplied only when the user has removed every sort
            // description; any sort the user chose is left in place.
            if (DataCollectionView.SortDescriptions.Count == 0) DefaultSortingWhenNoSorting();
        }

        #endregion

        #region Global Filter

        private ExceptionsPayablesReconciliationFilterRibbonView _exceptionsPayablesReconciliationFilterRibbonView = null;

        private ExceptionsPayablesReconciliationFilterRibbonView ExceptionsPayablesReconciliationFilterRibbonView
        {
            get
            {
                if (_exceptionsPayablesReconciliationFilterRibbonView == null) _exceptionsPayablesReconciliationFilterRibbonView = new ExceptionsPayablesReconciliationFilterRibbonView(this);
                return _exceptionsPayablesReconciliationFilterRibbonView;
            }
        }
        public override RFDataParameterCollection GetDataParameters()
        {
            // On the first call this builds DateFilter, seeded from the stored ASOFDATE or today's
            // client date, so the value written back is that seed unless the picker has since
            // changed.
            SetReportParameter("ASOFDATE", DateFilter.AsOfDate);
            // The cast expects PrimaryFiltersRibbonView to return the
            // ExceptionsPayablesReconciliationFilterRibbonView it creates below.
            SetReportParameter("13OPTION", (PrimaryFiltersRibbonView as ExceptionsPayablesReconciliationFilterRibbonView).SelectedPeriod13Option);
            return DataParameters;
        }

        private Microsoft.Windows.Controls.Ribbon.IRibbonControl _ribbonFilter;
        /// <summary>
        /// Set only in GetDataModels, so it describes the most recent load and stays false until
        /// the first load.
        /// </summary>
        public bool Has13PeriodTransaction { get; private set; }
        /// <summary>
        /// Read from the ribbon instance behind PrimaryFiltersRibbonView, so it matches the
        /// user's selection.
        /// </summary>
        public Period13Options P13Option
        {
            get { return (PrimaryFiltersRibbonView as ExceptionsPayablesReconciliationFilterRibbonView).SelectedPeriod13Option; }
        }

        public DateTime? AsOfDate
        {
            get { return DateFilter.AsOfDate; }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            // Created on the first read and bound to this view model; P13Option and
            // GetDataParameters cast this same instance.
            get { return _ribbonFilter ?? (_ribbonFilter = new ExceptionsPayablesReconciliationFilterRibbonView(this)); }
        }


        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        private ReportAsOfDateFilter _dateFilter;
        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                if (_dateFilter == null)
                {
                    _dateFilter = new ReportAsOfDateFilter(this);
                    // Seeds the picker from ASOFDATE if present, otherwise from today's client
                    // date, and passes PresumeReportIsSampling along with it.
                    _dateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                    _dateFilter.SetDatePickerLabel("Payables as of: ");
                }
                return _dateFilter;
            }
        }

        #endregion


        private ExceptionsPayablesReconciliationDataViewProperties _reportDataViewProperties;
        public override ReportDataViewProperties<RFExceptionsPayablesReconciliationDataModel> BaseDataViewProperties
        {
            // Returns the same instance whose ShowTotals GetDataModels updates, so base-class
            // consumers see that flag.
            get { return this.DataViewProperties; }
        }
        public ExceptionsPayablesReconciliationDataViewProperties DataViewProperties
        {
            get
            {
                return _reportDataViewProperties ?? (_reportDataViewProperties = new ExceptionsPayablesReconciliationDataViewProperties());
            }
        }

        public const string INCLUDE_TOTALS = "IncludeTotals";
    }
}
