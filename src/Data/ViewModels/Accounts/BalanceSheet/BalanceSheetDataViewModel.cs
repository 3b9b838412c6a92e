/*
 * Builds the single-date balance sheet report from rows for an as-of date and a period-13 option.
 * A serializable properties class holds the round-to-whole-dollar option, which is used when
 * balances are turned into text. GetDataModels fills in default report parameters from the filter
 * views when they are missing, then fetches rows from the factory. It removes historical balancing
 * rows, computes NetAssets and group totals, and formats the per-level balance strings last. The
 * date filter and filter properties are created on first access and then reused.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    /// <summary>
    /// Serialization goes through ISerializable, and the only value this class writes and reads is
    /// RoundToWholeDollar.
    /// </summary>
    [Serializable]
    public class BalanceSheetReportDataViewProperties<DM> : ReportDataViewProperties<DM>, IBalanceSheetDataViewProperties, ISerializable
        where DM : RFBalanceSheetBaseDataModel
    {
        private bool _roundToWholeDollar;

        public BalanceSheetReportDataViewProperties()
        {
        }

        // Constructor for serialization
        public BalanceSheetReportDataViewProperties(SerializationInfo oInfo, StreamingContext oContext)
        {
            // The key must match the one written in GetObjectData; if a stream lacks it, GetValue
            // throws SerializationException.
            this.RoundToWholeDollar = (bool)oInfo.GetValue("RoundToWholeDollar", typeof(bool));
        }

        // Serialization method
        void ISerializable.GetObjectData(SerializationInfo oInfo, StreamingContext context)
        {
            oInfo.AddValue("RoundToWholeDollar", this.RoundToWholeDollar);
        }

        public override void ResetFilters()
        {
            RoundToWholeDollar = false;
        }

        public override bool HasFilters
        {
            // True only while rounding is on, so ResetFilters always makes this false.
            get { return RoundToWholeDollar; }
        }

        public bool RoundToWholeDollar
        {
            get { return _roundToWholeDollar; }
            // The equality check only skips a redundant assignment; no change notification is
            // raised here.
            set { if (_roundToWholeDollar != value) { _roundToWholeDollar = value; } }
        }
    }

    public class BalanceSheetDataViewModel : BalanceSheetBaseDataViewModel<RFBalanceSheetDataModel>
    {
        ReportFiscalDateFilter _DateFilter;
        BalanceSheetFilterProperties _filterProperties;

        int SelectedLevel
        {
            get
            {
                // Read from the LEVEL report parameter, defaulting to 4 when it is absent;
                // PresetModelBalances uses it to decide which header rows show a balance.
                return this.GetReportParameter<int>("LEVEL", 4);
            }
        }

        public BalanceSheetDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
        }

        private void PresetModelBalances(IEnumerable balSheetList, int selectedLevel)
        {
            // Each row has all four level strings cleared, then the string for its own Level is
            // filled only if it is a non-header, a subtotal, or a header at the selected level.
            // For example, with selected level 2, a level-3 header keeps all four strings empty,
            // while a level-2 header gets Level2Balance. Rows with a Level outside 1 to 4 stay
            // blank. The foreach cast throws InvalidCastException if the list holds any other item
            // type.
            foreach (RFBalanceSheetDataModel model in balSheetList)
            {
                string emptyBalance;
                model.Level4Balance = model.Level3Balance = model.Level2Balance = model.Level1Balance = emptyBalance = string.Empty;

                if (!model.IsHeader || model is ISubTotal || model.Level == selectedLevel)
                {
                    switch (model.Level)
                    {
                        case 1:
                            model.Level1Balance = model.Balance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                            break;

                        case 2:
                            model.Level2Balance = model.Balance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                            break;

                        case 3:
                            model.Level3Balance = model.Balance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                            break;

                        case 4:
                            model.Level4Balance = model.Balance.FormatCurrency(DataViewProperties.RoundToWholeDollar);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default Report DataSource
        /// </summary>
        /// <returns></returns>
        protected override ObservableCollection<RFBalanceSheetDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            var dataModels = new ObservableCollection<RFBalanceSheetDataModel>();

            //no filters selected use defaults
            if (dataParameters == null || !dataParameters.ContainsKey("ASOFDATE") || !dataParameters.ContainsKey("13OPTION"))
            {
                // Runs when either key is missing, writing the filter views' current values into
                // the report parameters. The reads below go through GetReportParameter, not
                // through the local variable.
                dataParameters = GetDataParameters();
            }

            DateTime date = GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient());
            Period13Options option = GetReportParameter<Period13Options>("13OPTION");

            // Formatting runs last, so it works on the list left after historical balancing
            // removal, net assets and group totals.
            var returnValue = RFDataViewModelFactory.GetBalanceSheetViewModels(date, option).ToList();
            RemoveHistoricalBalancing(returnValue);
            CalculateNetAssets(returnValue);
            CalculateGroupTotal<RFBalanceSheetSubTotalModel>(returnValue);

            PresetModelBalances(returnValue, this.SelectedLevel);
            return new ObservableCollection<RFBalanceSheetDataModel>(returnValue);
        }

        /// <summary>
        /// To calculate NetAssets by deducting Liability from Asset
        /// </summary>
        /// <param name="models"></param>
        private void CalculateNetAssets(IEnumerable<RFBalanceSheetDataModel> models)
        {
            // Sums Balance over non-header Asset rows and non-header Liability rows; other account
            // types are ignored. For example, assets of 500 and 300 with a liability of 200 give
            // NetAssets 600.
            decimal ass = 0;
            decimal lia = 0;

            foreach (RFBalanceSheetDataModel model in models)
            {
                if (!model.IsHeader)
                {
                    switch (model.AccountType)
                    {
                        case Huxley.API.Entities.AccountType.Asset:
                            ass = ass + model.Balance;
                            break;

                        case Huxley.API.Entities.AccountType.Liability:
                            lia = lia + model.Balance;
                            break;
                    }
                }
            }
            NetAssets = ass - lia;
        }

        public override RFDataParameterCollection GetDataParameters()
        {
            // Both casts throw InvalidCastException if the filter views are of other types; LEVEL
            // is taken from the base Level property.
            this.SetReportParameter("ASOFDATE", ((ReportFiscalDateFilter)this.DateRangeFilterView).AsOfDate);
            this.SetReportParameter("13OPTION", ((BalanceSheetFilterRibbonView)this.PrimaryFiltersRibbonView).SelectedPeriod13Option);
            this.SetReportParameter("LEVEL", Level);

            return DataParameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateFilter; }
        }

        public ReportFiscalDateFilter DateFilter
        {
            get
            {
                // Built once, starting from ASOFDATE or today, with the PriorToCurrentDate and
                // AfterLastPeriodEndDate restrictions. A later change to ASOFDATE does not rebuild
                // it.
                if (_DateFilter == null)
                {
                    IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();
                    dateRestrictions.Add(DateRestrictionType.PriorToCurrentDate);
                    dateRestrictions.Add(DateRestrictionType.AfterLastPeriodEndDate);

                    _DateFilter = new ReportFiscalDateFilter(this,
                                                             this.GetReportParameter<DateTime>("ASOFDATE", DateUtility.TodayForClient()),
                                                             PresumeReportIsSampling,
                                                             true);

                    _DateFilter.DateRestrictions = dateRestrictions;
                }
                return _DateFilter;
            }
        }

        public DateTime AsOf
        {
            get
            {
                // The fallback argument is evaluated before the call, so reading AsOf creates the
                // date filter if it does not exist yet.
                return GetReportParameter<DateTime>("ASOFDATE", DateFilter.AsOfDate);
            }
        }

        public override IBalanceSheetReportFilterProperties FilterPropertyProvider
        {
            get
            {
                // Created on first access, and the same instance is returned afterwards.
                if(_filterProperties == null)
                {
                    _filterProperties = new BalanceSheetFilterProperties();
                }
                return _filterProperties;
            }
        }
    }

    /// <summary>
    /// Serializable closing of the generic filter properties over RFBalanceSheetDataModel.
    /// </summary>
    [Serializable]
    public class BalanceSheetFilterProperties : BalanceSheetFilterProperties<RFBalanceSheetDataModel>
    {
    }
}
