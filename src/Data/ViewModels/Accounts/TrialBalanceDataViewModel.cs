/*
 * Drives the trial balance report. An as-of fiscal period and a period-13 option are chosen in two
 * ribbon filter views, and their values are written into the report parameters. The chosen period
 * and option then select the factory data on the next load. Every load appends an empty row. Each
 * time the report is filtered, the four money columns are rewritten as display strings, honouring
 * the round-to-whole-dollar view setting. The filter views and the property providers are created
 * lazily on first access and reused afterwards.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Windows.Controls.Ribbon;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.Utilities;

    public class TrialBalanceDataViewModel : ReportDataViewModel<RFTrialBalanceDataModel>
    {
        /// <summary>
        /// The constructor, GetDataModels and GetDataParameters all read or write the selected
        /// period under this one key.
        /// </summary>
        public const string ParamKey_AsOfPeriod = "AsOfPeriod";
        
        /// <summary>
        /// the ribbon view used to select the period 13 option.
        /// </summary>
        private TrialBalanceFilterRibbonView _TrialBalanceFilterRibbonView;


        /// <summary>
        /// the supplier used to get the period selection UI.
        /// </summary>
        private ReportFiscalPeriodFilter _FilterFiscalPeriod;

        /// <summary>
        /// Specific filters for the TBReport.
        /// </summary>
        private TrialBalanceFilterProperties _trialBalanceFilterProperties;

        /// <summary>
        /// Specific View Properties for Trial Balance.
        /// </summary>
        private TrialBalanceDataViewProperties _dataViewProperties;

        /// <summary>
        /// This key is used to serialize the rounding flag in TrialBalanceDataViewProperties.
        /// </summary>
        public const string ROUND_WHOLEDOLLAR = @"RoundToWholeDollar";

        /// <summary>
        /// The date starts as the client's today. The constructor may replace it, and it is read
        /// only once, when FilterFiscalPeriod is first created.
        /// </summary>
        private DateTime asOfDate = DateUtility.TodayForClient();

        public TrialBalanceDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            // While sampling, the parameters are skipped and the as-of date stays at today.
            if (this.PresumeReportIsSampling)
            {
                // No parameter is useful for sampling
                return;
            }

            if (dataParameters != null && dataParameters.ContainsKey(ParamKey_AsOfPeriod))
            {
                asOfDate = GetReportParameter<DateTime>(ParamKey_AsOfPeriod);
            }
        }

        public override void FilterReport()
        {
            base.FilterReport();
            // The items in DataCollectionView are reformatted after the base filtering, so
            // toggling rounding takes effect without reloading.
            FormatCurrency(DataCollectionView, this.DataViewProperties.RoundToWholeDollar);
        }

        private void FormatCurrency(IEnumerable models, bool isRoundToWholeDollar)
        {
            // The foreach casts each item to RFTrialBalanceDataModel, so the view must hold only
            // such models. The empty row qualifies because it is stored in the same typed
            // collection.
            foreach (RFTrialBalanceDataModel model in models)
            {
                // A null amount becomes an empty string instead of a formatted zero.
                model.DisplayCredit = model.Credit.HasValue ? model.Credit.Value.FormatCurrency(isRoundToWholeDollar) : String.Empty;
                model.DisplayDebit = model.Debit.HasValue ? model.Debit.Value.FormatCurrency(isRoundToWholeDollar) : String.Empty;
                model.DisplayYTDCredit = model.YTDCredit.HasValue ? model.YTDCredit.Value.FormatCurrency(isRoundToWholeDollar) : String.Empty;
                model.DisplayYTDDebit = model.YTDDebit.HasValue ? model.YTDDebit.Value.FormatCurrency(isRoundToWholeDollar) : String.Empty;
            }
        }

        protected override ObservableCollection<RFTrialBalanceDataModel> GetDataModels(RFDataParameterCollection parameters)
        {
            var models = new ObservableCollection<RFTrialBalanceDataModel>();

            object objPeriod;
            // If no period has been stored, no data is fetched, and the result holds only the
            // empty row.
            if (parameters != null
                && parameters.TryGetValue(ParamKey_AsOfPeriod, out objPeriod))
            {
                // The period-13 option comes from GetReportParameter, not from the parameters
                // argument.
                var period13Option = this.GetReportParameter<Period13Options>("13OPTION");
                // The explicit cast throws if the value stored under the period key is not a
                // DateTime.
                var data = RFDataViewModelFactory.GetTrialBalanceViewModels((DateTime)objPeriod, period13Option);
                // The rows are formatted before they are wrapped, so the display strings are
                // filled even before the first FilterReport call.
                FormatCurrency(data, this.DataViewProperties.RoundToWholeDollar);
                models = new ObservableCollection<RFTrialBalanceDataModel>(data);
            }

            // add an empty row at the end
            models.Add(new RFTrialBalanceEmptyDataModel());

            // The collection is never null, and at minimum it contains the empty row.
            return models;
        }

        /// <summary>
        /// One ribbon instance backs PrimaryFiltersRibbonView, P13Option and GetDataParameters, so
        /// all three see the same selection.
        /// </summary>
        private TrialBalanceFilterRibbonView TrialBalanceFilterRibbonView
        {
            get
            {
                if (_TrialBalanceFilterRibbonView == null)
                {
                    _TrialBalanceFilterRibbonView = new TrialBalanceFilterRibbonView(this, true);
                }

                return _TrialBalanceFilterRibbonView;
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return this.TrialBalanceFilterRibbonView;
            }
        }

        public Period13Options P13Option
        {
            // This returns the current ribbon choice, which may differ from the "13OPTION" value
            // used for the last load until GetDataParameters runs again.
            get { return this.TrialBalanceFilterRibbonView.SelectedPeriod13Option; }
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            SortDescriptionCollection sdc = new SortDescriptionCollection();
            SortDescription at = new SortDescription("DisplayAccountNumber", ListSortDirection.Ascending);
            sdc.Add(at);

            return sdc;
        }

        #region implementing the supplier vien

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return this.FilterFiscalPeriod;
            }
        }

        public ReportFiscalPeriodFilter FilterFiscalPeriod
        {
            get
            {
                if (_FilterFiscalPeriod == null)
                {
                    // The as-of date is applied here once, when the filter is first created. The
                    // sampling flag is passed along with it.
                    _FilterFiscalPeriod = new ReportFiscalPeriodFilter(this, true);
                    _FilterFiscalPeriod.InitializeFiscalPeriod(this.asOfDate, this.PresumeReportIsSampling);
                }
                return this._FilterFiscalPeriod;
            }
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Accessing these properties creates the filter views if they do not exist yet. The
            // stored values feed GetDataModels on the next load.
            this.SetReportParameter(ParamKey_AsOfPeriod, this.FilterFiscalPeriod.SelectedDate);
            this.SetReportParameter("13OPTION", this.TrialBalanceFilterRibbonView.SelectedPeriod13Option);

            return this.DataParameters;
        }

        #endregion

        #region Filter & View Property Providers

        /// <summary>
        /// Contains get only report specific filter information
        /// </summary>
        public override ReportFilterProperties<RFTrialBalanceDataModel> BaseFilterProperties
        {
            get
            {
                // This returns the same lazily created instance as FilterPropertyProvider.
                return FilterPropertyProvider;
            }
        }


        /// <summary>
        /// Contains get only report specific filter information 
        /// </summary>
        public TrialBalanceFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_trialBalanceFilterProperties == null)
                {
                    _trialBalanceFilterProperties = new TrialBalanceFilterProperties();
                }

                return _trialBalanceFilterProperties;
            }
        }

        /// <summary>
        /// Contains report specific view state info
        /// </summary>
        public override ReportDataViewProperties<RFTrialBalanceDataModel> BaseDataViewProperties
        {
            get
            {
                // This returns the same instance as DataViewProperties, whose RoundToWholeDollar
                // flag is used by both FormatCurrency calls.
                return DataViewProperties;
            }
        }

        /// <summary>
        /// Contains report specific view state info
        /// </summary>
        public TrialBalanceDataViewProperties DataViewProperties
        {
            get
            {
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new TrialBalanceDataViewProperties();
                }

                return _dataViewProperties;
            }
        }
        #endregion

    }
}
