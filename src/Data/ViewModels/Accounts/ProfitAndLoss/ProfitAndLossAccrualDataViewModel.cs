/*
 * Builds the rows of an accrual-basis profit and loss report and formats their balances for the
 * selected account level. The date range comes from the FROMDATE and TODATE parameters, or from
 * the fiscal date filter, which is built on first use. The period-13 option and level come from
 * the ribbon filter. GetDataModels fetches the composite data, copies the profit totals, appends a
 * profit-distribution group, and adds subtotal rows and group summaries through the base class. It
 * then formats balances and drops the level-1 headers and footers that the summaries mark hidden.
 * FilterReport repeats the formatting, so a level change shows without refetching.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.PresentationDomain.Reporting.Reports.Accounts;
    using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Accounts;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Enum;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Exception;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Data.ViewModels.Reports.Ribbon;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
    using VALNEVIK.Huxley.Utilities;
    using Microsoft.Windows.Controls.Ribbon;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// ProfitAndLossAccrualDataViewModel
    /// </summary>
    public class ProfitAndLossAccrualDataViewModel : ProfitAndLossBaseDataViewModel<RFProfitAndLossAccrualDataModel>
    {
        private ReportFiscalDateRangeFilter _DateFilter;

        private ProfitAndLossFilterProperties _filterProperties;

        #region Global Variables
        /// <summary>
        /// These defaults cover the current month to date. The constructor and GetDataModels
        /// overwrite them with the FROMDATE and TODATE parameters, and DateFilter seeds its initial
        /// ranges from them on first access.
        /// </summary>
        public DateTime fromDate = DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient());
        public DateTime toDate = DateUtility.TodayForClient();
        #endregion

        #region Constructors

        /// <summary>
        /// Standard View Model Constructor
        /// </summary>
        public ProfitAndLossAccrualDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters)
        {
            // A sampled report keeps the month-to-date defaults. Dates are taken only when both
            // FROMDATE and TODATE are present, so one of them alone is ignored.
            if (PresumeReportIsSampling)
                return;
            if (dataParameters != null && dataParameters.ContainsKey("FROMDATE") && dataParameters.ContainsKey("TODATE"))
            {
                fromDate = GetReportParameter<DateTime>("FROMDATE");
                toDate = GetReportParameter<DateTime>("TODATE");
            }
        }
        #endregion
        #region Methods Implement From ReportDataViewModel

        /// <summary>
        /// LoadData
        /// </summary>
        protected override ObservableCollection<RFProfitAndLossAccrualDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If any of the three keys is missing, GetDataParameters writes all four values
            // (dates, period-13 option, level) from the current filters before they are read
            // below.
            if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE") || !dataParameters.ContainsKey("13OPTION"))
            {
                dataParameters = this.GetDataParameters();
            }

            this.fromDate = this.GetReportParameter<DateTime>("FROMDATE");
            this.toDate = this.GetReportParameter<DateTime>("TODATE");
            Period13Options period13Option = this.GetReportParameter<Period13Options>("13OPTION");

            RFProfitAndLossAccrualCompositeDataModel accrualComposite = RFDataViewModelFactory.GetProfitAndLossAccrualViewModels(this.fromDate, this.toDate, period13Option);

            // The composite's rows are copied into a new list because rows are added and removed
            // below.
            List<RFProfitAndLossAccrualDataModel> accruals = new List<RFProfitAndLossAccrualDataModel>(accrualComposite.Accruals);
            // Order matters. The profit-split rows are appended before CalculateGroupTotal so
            // their header also gets its descendants and ChildLevel. LoadGroupSummaryList must run
            // before the removal loop because IsHideHeaderOrFooter reads the summaries it builds.
            this.CalculateProfit(accrualComposite);
            AppendProfitSplit(accrualComposite, accruals);
            this.CalculateGroupTotal<RFProfitAndLossAccrualSubTotalModel>(accruals);
            this.LoadGroupSummaryList(accruals);
            this.PreSetModelBalance(accruals, this.Level);

            // Remove shifts the later rows left, so i is stepped back to examine the row that
            // moved into slot i. Without the step back, that row would be skipped.
            for (int i = 0; i < accruals.Count; i++)
            {
                if (this.IsHideHeaderOrFooter(accruals[i]))
                {
                    accruals.Remove(accruals[i]);
                    i--;
                }
            }

            return new ObservableCollection<RFProfitAndLossAccrualDataModel>(accruals);
        }

        /// <summary>
        /// Filter View Report Data Collection
        /// </summary>
        public override void FilterReport()
        {
            // Base filtering may change which rows DataCollectionView holds, so balances are
            // reformatted against the current Level without a new fetch.
            base.FilterReport();
            this.PreSetModelBalance(this.DataCollectionView, this.Level);
        }

        /// <summary>
        /// CalculateProfit
        /// </summary>
        private void CalculateProfit(RFProfitAndLossAccrualCompositeDataModel accrualComposite)
        {
            this.GrossProfit = accrualComposite.GrossProfit;
            this.OperatingProfit = accrualComposite.OperatingProfit;
            this.NetProfit = accrualComposite.NetProfit;
        }

        /// <summary>
        /// Adds a level-1 header named Profit/(Loss) Distribution, followed by one level-2 equity
        /// row per profit-split account, sorted by Identifier. The header's Id is the first
        /// account's ParentAccountRecordId, or 0 when that is null. Every child gets that same
        /// ParentId, so all split rows sit under this one header. The header's identifier is the
        /// last character of the first sorted identifier, e.g. an identifier ending in 9 gives "9".
        /// An empty identifier makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private static void AppendProfitSplit(RFProfitAndLossAccrualCompositeDataModel accrualComposite, List<RFProfitAndLossAccrualDataModel> models)
        {
            var profitSplitAccounts = accrualComposite.ProfitSplitAccounts.OrderBy(a => a.Identifier).ToList();
            // With no split accounts, no header is added either.
            if (!profitSplitAccounts.Any())
            {
                return;
            }

            var firstChild = profitSplitAccounts.First();
            var parentId = firstChild.ParentAccountRecordId.GetValueOrDefault();
            var identifier = firstChild.Identifier.Substring(firstChild.Identifier.Length - 1);

            // ShowReportSubTotal is false here, so CalculateGroupTotal creates no subtotal row for
            // this header.
            models.Add(new RFProfitAndLossAccrualDataModel(new RptProfitAndLossAccrual
                                                                   {
                                                                       Id = parentId,
                                                                       Identifier = identifier,
                                                                       AccountName = "Profit/(Loss) Distribution",
                                                                       AccountType = VALNEVIK.Huxley.API.Entities.AccountType.Equity,
                                                                       SubType = VALNEVIK.Huxley.API.Entities.SubAccountType.EquityAccount,
                                                                       Level = 1,
                                                                       IsHeader = true,
                                                                       IsVisible = true,
                                                                       ShowReportSubTotal = false
                                                                   }));

            models.AddRange(
                profitSplitAccounts.Select(
                    a =>
                    new RFProfitAndLossAccrualDataModel(
                        new RptProfitAndLossAccrual
                            {
                                Id = a.AccountRecordId,
                                Identifier = a.Identifier,
                                AccountName = a.AccountName,
                                AccountType = VALNEVIK.Huxley.API.Entities.AccountType.Equity,
                                SubType = VALNEVIK.Huxley.API.Entities.SubAccountType.EquityAccount,
                                Level = 2,
                                IsHeader = false,
                                IsVisible = true,
                                ParentId = parentId,
                                ShowReportSubTotal = false,
                                Balance = a.CurrentBalance
                            })));
        }
        #endregion

        #region ObservableCollections

        /// <summary>
        /// Get Report Parameters Values
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            // Writes the current filter state into DataParameters, which GetDataModels then reads
            // back. Reading StartDate and EndDate forces the date filter to be created.
            SetReportParameter("FROMDATE", StartDate);
            SetReportParameter("TODATE", EndDate);
            SetReportParameter("13OPTION", SelectedPeriod13Option);
            SetReportParameter("LEVEL", Level);

            return DataParameters;
        }

        /// <summary>
        /// DateRangeFilterView
        /// </summary>
        public override IRibbonControl DateRangeFilterView
        {
            get { return this.DateFilter; }
        }

        /// <summary>
        /// Created on first use with three date restrictions, and its initial ranges are taken from
        /// fromDate and toDate as they stand at that moment.
        /// </summary>
        public ReportFiscalDateRangeFilter DateFilter
        {
            get
            {
                if (this._DateFilter == null)
                {
                    IList<DateRestrictionType> restrictions = new List<DateRestrictionType>();
                    restrictions.Add(DateRestrictionType.Nothing);
                    restrictions.Add(DateRestrictionType.UpComingExceptionsRange);
                    restrictions.Add(DateRestrictionType.LastYear);

                    this._DateFilter = new ReportFiscalDateRangeFilter(this, true);
                    this._DateFilter.DateRestrictions = restrictions;
                    this._DateFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling, true);
                }
                return this._DateFilter;
            }
        }

        public DateTime StartDate
        {
            get
            {
                // StartDate, EndDate and FiscalYearType all read the live filter selection rather
                // than the fromDate and toDate fields.
                return DateFilter.@From;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return DateFilter.@To;
            }
        }

        public FinancialYearTypes FiscalYearType
        {
            get
            {
                return DateFilter.SelectedFinancialYearType;
            }
        }

        /// <summary>
        /// Created once and kept, so the same filter choices serve every reload. The base Level
        /// property reads LevelFilter from this object.
        /// </summary>
        public override IProfitAndLossReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (this._filterProperties == null)
                {
                    this._filterProperties = new ProfitAndLossFilterProperties();
                }

                return this._filterProperties;
            }
        }

        /// <summary>
        /// PreSetModelBalance
        /// </summary>
        private void PreSetModelBalance(
            System.Collections.IEnumerable models,
            int selectedlevel)
        {
            // Each element is cast to RFProfitAndLossAccrualDataModel, so any other element type
            // throws InvalidCastException. A balance appears only in the column for the row's own
            // Level, and only for detail rows, subtotal rows, or headers at the selected level.
            // For example, with level 2 selected, a level-2 header fills Level2Balance while a
            // level-1 header leaves all four columns empty. Levels outside 1 to 4 leave every
            // column empty.
            foreach (RFProfitAndLossAccrualDataModel itm in models)
            {
                // Preset all balance by empty string
                itm.Level1Balance = itm.Level2Balance = itm.Level3Balance = itm.Level4Balance = string.Empty;

                if (!itm.IsHeader || itm is ISubTotal || itm.Level == selectedlevel)
                {
                    switch (itm.Level)
                    {
                        case 1:
                            itm.Level1Balance = itm.Balance.FormatCurrency(this.DataViewProperties.RoundToWholeDollar);
                            break;
                        case 2:
                            itm.Level2Balance = itm.Balance.FormatCurrency(this.DataViewProperties.RoundToWholeDollar);
                            break;
                        case 3:
                            itm.Level3Balance = itm.Balance.FormatCurrency(this.DataViewProperties.RoundToWholeDollar);
                            break;
                        case 4:
                            itm.Level4Balance = itm.Balance.FormatCurrency(this.DataViewProperties.RoundToWholeDollar);
                            break;
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// ProfitAndLossFilterProperties
    /// </summary>
    [Serializable]
    public class ProfitAndLossFilterProperties : ProfitAndLossFilterProperties<RFProfitAndLossAccrualDataModel>
    {
    }

    /// <summary>
    /// Visibility record for one level-1 header group, built by LoadGroupSummaryList and matched by
    /// Id in IsHideHeaderOrFooter.
    /// </summary>
    public class PnLGroupSummary
    {
        public int Id { get; set; }
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public VALNEVIK.Huxley.API.Entities.AccountType AccountType { get; set; }
        public VALNEVIK.Huxley.API.Entities.SubAccountType SubAccountType { get; set; }
        public bool IsHeader { get; set; }
        public bool IsZeroBalance { get; set; }
        public bool IsVisible { get; set; }
        /// <summary>
        /// Equals whether the group has at least one direct child; a false value hides the group's
        /// subtotal row.
        /// </summary>
        public bool IsFooterVisible { get; set; }
        /// <summary>
        /// Null for ordinary groups; set to true only for the ACCRUALPROFITLOSSACCOUNT and
        /// CURRENTPERIODPROFITLOSSACCRUAL groups.
        /// </summary>
        public bool? IsFooterGroupVisible { get; set; }
        /// <summary>
        /// Counts direct children only, not deeper descendants.
        /// </summary>
        public int ChildCount { get; set; }
    }
}
