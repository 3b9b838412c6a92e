/*
 * Supplies the rows of the tax amount variance report and the ribbon filters that drive them.
 * GetDataModels reads a date range and a period-13 option from the report parameters and asks
 * RFDataViewModelFactory for the rows. When the range is absent, it first copies the values in
 * from the ribbon date filter and primary filter view. The date filter, primary filter view and
 * filter properties are each created on first read and then kept.
 * TaxAmountVarianceReportFilterProperties turns the chosen tax codes and view type into one
 * predicate that decides which event types stay visible.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.GST;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.Utilities.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports
{
    public class TaxAmountVarianceDataViewModel : ReportDataViewModel<RFTaxAmountVarianceDataModel>
    {
        public TaxAmountVarianceDataViewModel(
            IRFServiceContext context,
            RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            if (PresumeReportIsSampling)
            {
                return;
            }
        }

        protected override ObservableCollection<RFTaxAmountVarianceDataModel>
            GetDataModels(RFDataParameterCollection dataParameters)
        {
            // With no parameters, or without both date keys, GetDataParameters writes the current
            // ribbon values into the shared report parameters, so the GetReportParameter reads
            // below find them. Those reads do not take the argument, which after this point is
            // used only for the VIEWTYPE check.
            if (dataParameters == null
                || !dataParameters.ContainsKey(RFDataParameterCollection.TableKeyName.FROMDATE)
                || !dataParameters.ContainsKey(RFDataParameterCollection.TableKeyName.TODATE))
            {
                dataParameters = GetDataParameters();
            }

            // A VIEWTYPE of 1 selects the summary view, and any other value, such as 0 or 2,
            // selects the classic detail view, so only these two of the four view types can be
            // chosen this way. Without the key, the view type already on the filter properties is
            // kept.
            if (dataParameters.ContainsKey(RFDataParameterCollection.TableKeyName.VIEWTYPE))
            {
                FilterPropertyProvider.ViewType =
                    GetReportParameter<int>(RFDataParameterCollection.TableKeyName.VIEWTYPE) == 1
                        ? TaxAmountVarianceViewType.GSTSummary
                        : TaxAmountVarianceViewType.ClassicGSTDetail;
            }

            // A missing key defaults the range to the first day of the client's current month
            // through the client's today; a client date of the 17th gives the 1st to the 17th.
            var startDate = GetReportParameter(
                RFDataParameterCollection.TableKeyName.FROMDATE,
                Huxley.Utilities.DateUtility
                    .GetFirstDayOfThisMonth(Huxley.Utilities.DateUtility.TodayForClient()));
            var endDate = GetReportParameter(RFDataParameterCollection.TableKeyName.TODATE, Huxley.Utilities.DateUtility.TodayForClient());
            // The period-13 option defaults to Option1, and each call wraps the factory's rows in
            // a new collection.
            var period13Option = GetReportParameter("13OPTION", Period13Options.Option1);
            return new ObservableCollection<RFTaxAmountVarianceDataModel>(
                RFDataViewModelFactory.GetTaxAmountVarianceViewModels(startDate, endDate, period13Option));
        }

        /// <summary>
        /// This writes into the view model's own DataParameters and returns that same instance, so
        /// callers share it, unlike the reconciliation reports, which build a new collection.
        /// Reading the properties creates the date filter and primary filter view if they were
        /// never read.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter(RFDataParameterCollection.TableKeyName.FROMDATE, StartDate);
            SetReportParameter(RFDataParameterCollection.TableKeyName.TODATE, EndDate);
            SetReportParameter("13OPTION", SelectedPeriod13Option);

            return DataParameters;
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateFilter;
            }
        }

        private ReportDateRangeFilter _DateFilter;

        public ReportDateRangeFilter DateFilter
        {
            get
            {
                // The filter is seeded from FROMDATE/TODATE, or from the same month-to-today
                // defaults as GetDataModels, only on this first read. Later parameter changes do
                // not reseed it.
                if (_DateFilter == null)
                {
                    var startDate = GetReportParameter(RFDataParameterCollection.TableKeyName.FROMDATE,
                                                       Huxley.Utilities.DateUtility
                                                              .GetFirstDayOfThisMonth(
                                                           Huxley.Utilities.DateUtility
                                                                 .TodayForClient()));
                    var endDate = GetReportParameter(RFDataParameterCollection.TableKeyName.TODATE, Huxley.Utilities.DateUtility.TodayForClient());
                    _DateFilter = new ReportDateRangeFilter(this);
                    _DateFilter.InitialiseDateRanges(startDate, endDate, this.PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        /// <summary>
        /// Reads From.Value, so the filter's start date must be set or the read throws; EndDate has
        /// the same rule for To.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return this.DateFilter.From.Value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return this.DateFilter.To.Value;
            }
        }

        /// <summary>
        /// Reading this creates the primary filter view if it does not exist yet.
        /// </summary>
        public Period13Options SelectedPeriod13Option
        {
            get
            {
                return this.PrimaryFilterView.SelectedPeriod13Option;
            }
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription("Code", ListSortDirection.Ascending),
                new SortDescription("DateOccurred", ListSortDirection.Ascending),
                new SortDescription("EventType", ListSortDirection.Ascending)
            };
        }

        protected override void OnSorting()
        {
            // Once the user picks a sort whose first key is not Code, Code ascending is put in
            // front so rows stay grouped by tax code; sorting by DateOccurred descending becomes
            // Code ascending, then DateOccurred descending. With no sort at all, the base class's
            // default-sorting hook runs.
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Equals(GetDefaultSorting()) && DataCollectionView.SortDescriptions[0].PropertyName != "Code")
                {
                    DataCollectionView.SortDescriptions.Insert(0, new SortDescription("Code", ListSortDirection.Ascending));
                }
            }
            else
            {
                DefaultSortingWhenNoSorting();
            }
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                return PrimaryFilterView;
            }
        }

        /// <summary>
        /// Created on the first read of PrimaryFilterView with this view model as owner, then
        /// reused; PrimaryFiltersRibbonView and SelectedPeriod13Option both go through it.
        /// </summary>
        private TaxAmountVarianceFilterRibbonView _primaryFilterView;

        public TaxAmountVarianceFilterRibbonView PrimaryFilterView
        {
            get
            {
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new TaxAmountVarianceFilterRibbonView(this);
                }

                return _primaryFilterView;
            }
        }

        public override ReportFilterProperties<RFTaxAmountVarianceDataModel> BaseFilterProperties
        {
            get
            {
                return this.FilterPropertyProvider;
            }
        }


        /// <summary>
        /// One instance is shared by BaseFilterProperties and the VIEWTYPE handling in
        /// GetDataModels, so both see the same view type and tax codes.
        /// </summary>
        private TaxAmountVarianceReportFilterProperties _filterProperties;

        public TaxAmountVarianceReportFilterProperties FilterPropertyProvider
        {
            get
            {
                if (_filterProperties == null)
                {
                    _filterProperties = new TaxAmountVarianceReportFilterProperties();
                }

                return _filterProperties;
            }
        }

    }
    /// <summary>
    /// Marked Serializable, so its fields take part in standard .NET serialization.
    /// </summary>
    [Serializable]
    public class TaxAmountVarianceReportFilterProperties : ReportFilterProperties<RFTaxAmountVarianceDataModel>
    {
        public TaxAmountVarianceReportFilterProperties()
        {
            ResetFilters();
        }

        /// <summary>
        /// The reset state is no tax-code restriction and the summary view, and HasFilters reports
        /// any departure from it.
        /// </summary>
        public override void ResetFilters()
        {
            TaxCodesFilters = null;
            ViewType = TaxAmountVarianceViewType.GSTSummary;
        }

        public override bool HasFilters
        {
            get
            {
                return TaxCodesFilters != null || ViewType != TaxAmountVarianceViewType.GSTSummary;
            }
        }

        protected override System.Linq.Expressions.Expression<Func<RFTaxAmountVarianceDataModel, bool>> BuildFilters()
        {
            // Starts from an always-true predicate and ANDs in one clause per active filter, so a
            // view type outside the four handled below adds no event-type restriction.
            System.Linq.Expressions.Expression<Func<RFTaxAmountVarianceDataModel, bool>> f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.True<RFTaxAmountVarianceDataModel>();

            if (TaxCodesFilters != null)
            {

                // A null list means all codes, while an empty non-null list matches no row. The
                // lambda reads the TaxCodesFilters property when it runs, not when it is built.
                f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.And(f, a => TaxCodesFilters.Contains(a.TaxCodeId));
            }

            // The summary view keeps invoices, bills and collected banking tax. The classic detail
            // view keeps the Sales and Purchases events and banking tax that was not collected.
            // The two views never share a banking row. The sales/receipts view keeps the sales
            // events and collected banking tax, the purchases/disbursements view the purchase
            // events and banking tax that was not collected.
            if (ViewType == TaxAmountVarianceViewType.GSTSummary)
            {
                f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.And(f, a => a.EventType == TaxAmountVarianceType.SalesInvoice ||
                                                                                 a.EventType == TaxAmountVarianceType.PurchaseBill ||
                                                                                 (a.EventType == TaxAmountVarianceType.BankingTransaction && a.IsCollected));
            }
            else if (ViewType == TaxAmountVarianceViewType.ClassicGSTDetail)
            {
                f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.And(f, a => a.EventType == TaxAmountVarianceType.Sales ||
                                                                                 a.EventType == TaxAmountVarianceType.Purchases ||
                                                                                 (a.EventType == TaxAmountVarianceType.BankingTransaction && !a.IsCollected));
            }
            else if (ViewType == TaxAmountVarianceViewType.SalesReceiptsVariance)
            {
                f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.And(f, a => a.EventType == TaxAmountVarianceType.SalesInvoice ||
                                                                                 a.EventType == TaxAmountVarianceType.Sales ||
                                                                                 (a.EventType == TaxAmountVarianceType.BankingTransaction && a.IsCollected));
            }
            else if (ViewType == TaxAmountVarianceViewType.PurchasesDisbursementsVariance)
            {
                f = Huxley.RF.Data.Models.Utilities.PredicateBuilder.And(f, a => a.EventType == TaxAmountVarianceType.PurchaseBill ||
                                                                                 a.EventType == TaxAmountVarianceType.Purchases ||
                                                                                 (a.EventType == TaxAmountVarianceType.BankingTransaction && !a.IsCollected));
            }

            return f;
        }

        [ReportFilterProperty(ReportFilterType.User)]
        public System.Collections.Generic.IEnumerable<int> TaxCodesFilters { get; set; }

        [ReportFilterProperty(ReportFilterType.User)]
        public TaxAmountVarianceViewType ViewType { get; set; }
    }

}
