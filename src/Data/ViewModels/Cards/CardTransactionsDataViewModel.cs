/*
 * Supplies the card transactions report: it turns report parameters and filter controls into a
 * date range and a source journal, fetches matching transaction rows through
 * RFDataViewModelFactory, and keeps rows grouped by card whenever they are sorted.
 * GetDataParameters writes the lazily built date range into DataParameters, and GetDataModels
 * reads the dates back, defaulting to the first of the current month through today. Filter values
 * passed in as parameters are copied onto FilterProperties.CardFilterGroup before the fetch.
 * Filter views and filter properties are each created on first access and reused afterwards, so
 * every caller sees the same instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.ReportFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Resources.StringResources;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using interfaces = VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    public class CardTransactionsDataViewModel : ReportDataViewModel<RFCardTransactionsDataModel>
    {
        public CardTransactionsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            var presumeReportIsSampling = PresumeReportIsSampling;
        }

        public bool Has13PeriodTransaction;

        public decimal TotalDebit { get; private set; }
        public decimal TotalCredit { get; private set; }
        public int InitialSource { get; private set; }

        private ReportDateRangeFilter _dateRangeFilter;
        private ReportDateRangeWithCardCombo _preFilters;
        private IRibbonControl _ribbonFilter;
        private CardTransactionsAdditionalFiltersViewModel _additionalFilters;
        private CardTransactionsFilterProperties _filterProps;

        /// <summary>
        /// Writes the current From and To of DateRangeFilter under FROMDATE and TODATE, then
        /// returns the DataParameters collection.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("FROMDATE", DateRangeFilter.From);
            SetReportParameter("TODATE", DateRangeFilter.To);
            return DataParameters;
        }

        protected override ObservableCollection<RFCardTransactionsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // A null set, or one lacking either date key, is replaced by the parameters built from
            // the date range filter, so both date keys exist before they are read below.
            if ((dataParameters == null) || !dataParameters.ContainsKey("FROMDATE")
                || !dataParameters.ContainsKey("TODATE"))
            {
                dataParameters = GetDataParameters();
                DataParameters.Merge(dataParameters);
            }

            // With no FROMDATE or TODATE stored, a request made on the 17th of a month covers the
            // 1st through the 17th of that month.
            DateTime fromDate = GetReportParameter("FROMDATE",
                                                   DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            DateTime toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());

            // The ribbon's journal selection is used unless a SOURCEJOURNAL parameter overrides
            // it; the cast relies on PrimaryFiltersRibbonView having created a
            // CardTransactionsFilterRibbonView.
            int? cardJournalType = ((CardTransactionsFilterRibbonView)PrimaryFiltersRibbonView).SelectedSourceJournal;

            if (dataParameters.ContainsKey("SOURCEJOURNAL"))
            {
                // The value is parsed through its text, so a boxed 5 or the string "5" both give
                // 5, while non-integer text throws FormatException.
                cardJournalType = int.Parse(dataParameters["SOURCEJOURNAL"].ToString());
            }

            if (dataParameters.ContainsKey("IdFromFilter"))
            {
                // The as-cast turns a non-string value into null, which clears the lower ID bound;
                // the IdToFilter branch below uses a direct cast instead, which throws on a
                // non-string value.
                FilterProperties.CardFilterGroup.IDFromFilter = dataParameters["IdFromFilter"] as string;
            }

            if (dataParameters.ContainsKey("IdToFilter"))
            {
                FilterProperties.CardFilterGroup.IDToFilter = (string)dataParameters["IdToFilter"];
            }

            if (dataParameters.ContainsKey("AmountFromFilter"))
            {
                // The nullable cast accepts a boxed decimal or null and throws on any other boxed
                // type.
                FilterProperties.CardFilterGroup.AmountFromFilter = (decimal?)dataParameters["AmountFromFilter"];
            }

            if (dataParameters.ContainsKey("AmountToFilter"))
            {
                FilterProperties.CardFilterGroup.AmountToFilter = (decimal?)dataParameters["AmountToFilter"];
            }

            if (dataParameters.ContainsKey("MemoPayee"))
            {
                FilterProperties.CardFilterGroup.Memo_PayeeFilter = (string)dataParameters["MemoPayee"];
            }

            if (dataParameters.ContainsKey("CardID"))
            {
                // A value that is not an IEnumerable<int> becomes null, which BuildFilters treats
                // as no card restriction.
                FilterProperties.SelectedCards = dataParameters["CardID"] as IEnumerable<int>;
            }
            // Only the dates and the journal type reach the fetch; the card, amount, ID and memo
            // values set above stay on FilterProperties.
            IEnumerable<RFCardTransactionsDataModel> rfCardTransactionsDataModel = RFDataViewModelFactory.GetCardTransactionsViewModels(fromDate, toDate, cardJournalType);
            // Set to true when at least one fetched row is flagged as period 13; an empty result
            // sets it to false.
            bHas13Period = rfCardTransactionsDataModel.Any(a => a.Is13Period == true);
            return new ObservableCollection<RFCardTransactionsDataModel>(rfCardTransactionsDataModel);
        }

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateRangeFilter; }
        }

        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                // Built once from the stored dates or the month-to-date defaults, with an empty
                // restriction list; later calls return the same filter.
                if (_dateRangeFilter == null)
                {
                    var fromDate = GetReportParameter("FROMDATE",
                       DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
                    var toDate = GetReportParameter("TODATE", DateUtility.TodayForClient());
                    IList<DateRestrictionType> restricted = new List<DateRestrictionType>();
                    _dateRangeFilter = new ReportDateRangeFilter(this) { DateRestrictions = restricted };
                    _dateRangeFilter.InitialiseDateRanges(fromDate, toDate, PresumeReportIsSampling);
                }
                return _dateRangeFilter;
            }
        }

        public override interfaces.IReportPreFiltersView ReportPreFiltersView
        {
            get
            {
                return _preFilters ?? (_preFilters = new ReportDateRangeWithAllCardsCombo(this));
            }
        }

        public DateTime? StartDate { get { return DateRangeFilter.From; } }

        public DateTime? EndDate { get { return DateRangeFilter.To; } }

        public bool bHas13Period { set; get; }

        /// <summary>
        /// Example: a user sort on AmountValue becomes card name ascending followed by AmountValue,
        /// so rows of one card stay together under their group header.
        /// </summary>
        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                //Required is data sorting by using Card Name for Group Header
                if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CardTransactionsHeaderGroup.CardName"))
                {
                    DataCollectionView.SortDescriptions.Insert(0,
                        new System.ComponentModel.SortDescription("CardTransactionsHeaderGroup.CardName",
                                                                  ListSortDirection.Ascending));
                }
            }
            else
            {
                // With no sort descriptions at all, the base default sorting is applied instead.
                DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// Rows are ordered by card name, then Is13Period, date, journal type, event, business
        /// event and line number; Is13Period is added second even though it is declared last, and
        /// ascending puts false before true, so ordinary rows precede period 13 rows within each
        /// card.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            SortDescriptionCollection sortCollection = new SortDescriptionCollection();

            var cardNameSort = new SortDescription("CardTransactionsHeaderGroup.CardName",
                                                   ListSortDirection.Ascending);

            var cardTransactionSortByDate = new SortDescription("DateOccurred", ListSortDirection.Ascending);
            var cardTransactionSortByJnlType = new SortDescription("JournalType", ListSortDirection.Ascending);
            var cardTransactionSortByEventId = new SortDescription("EventId", ListSortDirection.Ascending);
            var cardTransactionSortBySequenceId = new SortDescription("BusEventId", ListSortDirection.Ascending);
            var cardTransactionSortByLineNumber = new SortDescription("LineNumber", ListSortDirection.Ascending);
            var cardTransactionSortByIs13Period = new SortDescription("Is13Period", ListSortDirection.Ascending);
        
            sortCollection.Add(cardNameSort);
            sortCollection.Add(cardTransactionSortByIs13Period);
            sortCollection.Add(cardTransactionSortByDate);
            sortCollection.Add(cardTransactionSortByJnlType);
            sortCollection.Add(cardTransactionSortByEventId);
            sortCollection.Add(cardTransactionSortBySequenceId);
            sortCollection.Add(cardTransactionSortByLineNumber);

            return sortCollection;
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created once; GetDataModels casts this value to CardTransactionsFilterRibbonView
                // to read the selected journal.
                return _ribbonFilter ?? (_ribbonFilter = new CardTransactionsFilterRibbonView(this));
            }
        }

        public override IReportAdditionalFiltersView AdditionalFiltersView
        {
            get { return _additionalFilters ?? (_additionalFilters = new CardTransactionsAdditionalFiltersViewModel(this)); }
        }

        /// <summary>
        /// Returns the same lazily created instance as FilterProperties, so base code and this
        /// class share one filter state.
        /// </summary>
        public override ReportFilterProperties<RFCardTransactionsDataModel> BaseFilterProperties
        {
            get { return FilterProperties; }
        }

        public CardTransactionsFilterProperties FilterProperties
        {
            get
            {
                // SELECTEDCARDS defaults to null, meaning no card clause in the predicate until
                // cards are chosen.
                return _filterProps ??
                       (_filterProps =
                        new CardTransactionsFilterProperties(this)
                        {
                            SelectedCards = GetReportParameter("SELECTEDCARDS", (IEnumerable<int>)null)

                        });
            }

            
        }
    }


}
