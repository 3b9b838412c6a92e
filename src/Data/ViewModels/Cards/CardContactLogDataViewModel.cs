/*
 * Supplies the card contact log report: it loads contact log rows for a date range, keeps a fixed
 * three-level account-header sort ahead of any sort the user picks, and exposes the ribbon,
 * date-range and filter objects the report screen binds to. The date range comes from the FROMDATE
 * and TODATE report parameters, with defaults of the first day of the current month and today.
 * GetDataParameters writes the range back into those parameters. Most collaborators (ribbon view,
 * date filter, filter properties, default sorting) are created lazily on first access and then
 * reused.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Utilities.Reflection;
using VALNEVIK.Huxley.Utilities.Reflection.Expressions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Cards;
using VALNEVIK.Huxley.RF.Resources;
using System.Linq.Expressions;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    public class CardContactLogDataViewModel : ReportDataViewModel<RFCardContactLogDataModel>
    {
        /// <summary>
        /// Sort fields that always lead the sort order, keyed by priority; callers read them
        /// ordered by key, so key 0 sorts first.
        /// </summary>
        private readonly Dictionary<int, SortDescription> FixedSortingFields = new Dictionary<int, SortDescription>();

        public CardContactLogDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base( context, dataParameters )
        {
            // firstly defining default sorting
            if ( base.PresumeReportIsSampling )
            {
                // In sampling mode the fixed fields stay empty, so the default sort becomes just
                // the contact date and OnSorting prepends nothing.
                return;
            }

            this.DefineFirstTimeSortExpressions();
        } 

        private void DefineFirstTimeSortExpressions()
        {
            FixedSortingFields.Clear();
            FixedSortingFields.Add( 0, new SortDescription( ObjectDescriber.GetName( ( RFCardContactLogDataModel dm ) => dm.AccountHeaderPrimarySortField ), ListSortDirection.Ascending ) );
            FixedSortingFields.Add( 1, new SortDescription( ObjectDescriber.GetName( ( RFCardContactLogDataModel dm ) => dm.AccountHeaderSecondarySortField ), ListSortDirection.Ascending ) );
            FixedSortingFields.Add( 2, new SortDescription( ObjectDescriber.GetName( ( RFCardContactLogDataModel dm ) => dm.AccountHeaderOtherSortField ), ListSortDirection.Ascending ) );
        }

        /// <summary>
        /// Builds the default sort once and caches it in DefaultSorting; for a normal run the order
        /// is primary, secondary and other account-header fields, then SortField01, all ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            if ( DefaultSorting == null )
            {
                if ( SortField01 == null )
                {
                    // SortField01 falls back to the ContactDate property name when nothing has set
                    // it.
                    SortField01 =  ObjectDescriber.GetName( ( RFCardContactLogDataModel dm ) => dm.ContactDate );
                }

                DefaultSorting = new SortDescriptionCollection { };
                foreach ( KeyValuePair<int, SortDescription> kp in FixedSortingFields.OrderBy( i => i.Key ) )
                {
                    DefaultSorting.Add( kp.Value );
                }

                DefaultSorting.Add( new SortDescription( SortField01, ListSortDirection.Ascending ) );
            }

            return DefaultSorting;
        }

        /// <summary>
        /// Keeps the fixed account-header sort in front of whatever the user chose; with no sort at
        /// all, the base class's default-sort handling takes over.
        /// </summary>
        protected override void OnSorting()
        {
            SortDescriptionCollection scCurrent = this.DataCollectionView.SortDescriptions;
            if (scCurrent.Count > 0)
            {
                if (scCurrent.Equals(this.GetDefaultSorting() ) == false)
                {
                    // For example, a user sort of [ContactDate descending] becomes [primary,
                    // secondary, other, ContactDate descending].
                    SortDescriptionCollection sdOriginalSortDescription = new SortDescriptionCollection();

                    foreach ( var kp in this.FixedSortingFields.OrderBy( i => i.Key ) )
                    {
                        sdOriginalSortDescription.Add( kp.Value );
                    }

                    foreach ( var scD in scCurrent )
                    {
                        // Skips entries already present with the same property and direction, so a
                        // fixed field is not listed twice.
                        if (sdOriginalSortDescription.Contains(scD) == false)
                        {
                            sdOriginalSortDescription.Add(scD);
                        }

                    }

                    // Deferring the refresh lets the clear and re-add happen with a single re-sort
                    // of the view instead of one per change.
                    using ( DataCollectionView.DeferRefresh() )
                    {
                        DataCollectionView.SortDescriptions.Clear();
                        sdOriginalSortDescription.ForEach(i => DataCollectionView.SortDescriptions.Add(i));
                    }
                }
            }
            else
            {
                this.DefaultSortingWhenNoSorting();
            }
        }

        /// <summary>
        /// When a "Cards" parameter is passed, it seeds both the card filter and the ribbon's
        /// preselected cards before the rows are loaded for the date range.
        /// </summary>
        protected override ObservableCollection<RFCardContactLogDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters != null && dataParameters.ContainsKey("Cards"))
            {
                // The cast is valid because the PrimaryFiltersRibbonView getter only ever creates
                // a CardContactLogFilterRibbonView, creating it here if needed.
                this.FilterProperties.CardFilers = dataParameters["Cards"]as IEnumerable<int>;
                ((CardContactLogFilterRibbonView)this.PrimaryFiltersRibbonView).cardsSelControl.PreSelectedIds = FilterProperties.CardFilers;
            }

            if (dataParameters == null || dataParameters.ContainsKey("FROMDATE") == false || dataParameters.ContainsKey("TODATE") == false)
            {
                // If either date key is missing, GetDataParameters writes the date filter's From
                // and To into the report parameters, so the reads below find them.
                dataParameters = this.GetDataParameters();
            }

            var fromDate = this.GetReportParameter("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            var toDate = this.GetReportParameter("TODATE", DateUtility.TodayForClient());

            // Rows are fetched only by date; card and identifier filtering is applied afterwards
            // through FilterProperties.
            return new ObservableCollection<RFCardContactLogDataModel>( RFDataViewModelFactory.GetCardContactLogViewModels( fromDate, toDate ) );
        }

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                if ( _ribbonFilter == null )
                    _ribbonFilter = new CardContactLogFilterRibbonView( this );
                return _ribbonFilter;
            }
        }

        public override IRibbonControl DateRangeFilterView
        {
            get
            {
                return DateRangeFilter;
            }
        }

        private string SortField01;
        private SortDescriptionCollection DefaultSorting;
        private IRibbonControl _ribbonFilter;
        private ReportDateRangeFilter _DateRangeFilter;
        private CardContactLogFilterProperties _filterProps;

        /// <summary>
        /// On first access the date filter is seeded from the report parameters, or the
        /// month-to-date defaults, and told whether the report is sampling.
        /// </summary>
        public ReportDateRangeFilter DateRangeFilter
        {
            get
            {
                if ( _DateRangeFilter == null )
                {
                    var fromDate = this.GetReportParameter( "FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()) );
                    var toDate = this.GetReportParameter( "TODATE", DateUtility.TodayForClient() );

                    _DateRangeFilter = new ReportDateRangeFilter( this );
                    _DateRangeFilter.InitialiseDateRanges( fromDate, toDate, this.PresumeReportIsSampling );
                }
                return _DateRangeFilter;
            }
        }

        /// <summary>
        /// Reading DateRangeFilter here may create it, so the stored dates always come from the
        /// filter's current From and To.
        /// </summary>
        public override RFDataParameterCollection GetDataParameters()
        {
            this.SetReportParameter( "FROMDATE", DateRangeFilter.From );
            this.SetReportParameter( "TODATE", DateRangeFilter.To );
            return base.DataParameters;
        }


        /// <summary>
        /// Reads Value directly, so it throws if the filter's From has no value; EndDate does the
        /// same with To.
        /// </summary>
        public DateTime StartDate
        {
            get { return DateRangeFilter.From.Value; }
        }

        public DateTime EndDate
        {
            get { return DateRangeFilter.To.Value; }
        }

        public override ReportFilterProperties<RFCardContactLogDataModel> BaseFilterProperties
        {
            get { return this.FilterProperties; }
        }

        /// <summary>
        /// Created on first use and shared with BaseFilterProperties and GetDataModels, so a card
        /// selection set there is the one the filter applies.
        /// </summary>
        public CardContactLogFilterProperties FilterProperties
        {
            get
            {
                if ( _filterProps == null )
                {
                    _filterProps = new CardContactLogFilterProperties();
                }

                return _filterProps;
            }
        }
    }
}
