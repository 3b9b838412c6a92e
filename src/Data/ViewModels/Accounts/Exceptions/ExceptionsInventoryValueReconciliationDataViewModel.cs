/*
 * Builds the inventory value reconciliation exception report for one as-of date and the selected
 * period-13 option, and keeps the rows it loads. Loading follows the same parameter-fill pattern
 * as the other as-of-date reports. ResetFilters clears the filter properties before running the
 * base reset. OnSorting adjusts any sorting the user applies so that rows stay grouped by
 * AccountHeader. Where Date is a sort key, it also adds the year and period-13 keys ahead of it in
 * the same direction. With no sorting at all, OnSorting falls back to the default six-key order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Accounts.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions
{
    public class ExceptionsInventoryValueReconciliationDataViewModel : ExceptionsInventoryValueReconciliationBaseDataViewModel<RFExceptionsInventoryValueReconciliationDataModel>
    {
        /// <summary>
        /// Holds the most recent result from the factory; each GetDataModels call replaces it
        /// before it is wrapped in the returned collection.
        /// </summary>
        IEnumerable<RFExceptionsInventoryValueReconciliationDataModel> inventoryValueReconciliationCollection;
        private ReportAsOfDateFilter _DateFilter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionsInventoryValueReconciliationDataViewModel"/> class.
        /// </summary>
        /// <param name="context">The RF service context.</param>
        /// <param name="dataParameters">The account params.</param>
        public ExceptionsInventoryValueReconciliationDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {
            bool pisOK = PresumeReportIsSampling;
        }

        #endregion
        #region Overrides of DataViewModel

        /// <summary>
        /// Gets the data models.
        /// </summary>
        /// <param name="dataParameters">The data parameters.</param>
        /// <returns></returns>
        protected override ObservableCollection<RFExceptionsInventoryValueReconciliationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            if (dataParameters == null || !(dataParameters.ContainsKey("ASOFDATE")))
            {
                dataParameters = GetDataParameters();
            }

            var asOf = GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
            // SelectedPeriod13Option is not defined here and is taken as it stands at the moment
            // of the load.
            var selectedPeriod13Option = SelectedPeriod13Option;
            inventoryValueReconciliationCollection = RFDataViewModelFactory.GetExceptionsInventoryValueReconciliationViewModels(asOf, selectedPeriod13Option);
            return new ObservableCollection<RFExceptionsInventoryValueReconciliationDataModel>(inventoryValueReconciliationCollection);
        }

        #endregion

        #region Overrides of ReportDataViewModel<RFExceptionsInventoryValueReconciliationDataModel>

        /// <summary>
        /// The filter properties are cleared first, so the base reset runs with no leftover filter
        /// values.
        /// </summary>
        public override void ResetFilters()
        {
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        /// <summary>
        /// Builds the data parameters.
        /// </summary>
        /// <returns></returns>
        public override RFDataParameterCollection GetDataParameters()
        {
            SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);
            return DataParameters;
        }

        public DateTime? AsOfDate
        {
            get { return DateFilter.AsOfDate; }
        }

        /// <summary>
        /// When overidden defines sorting for the report.
        /// </summary>
        /// <returns></returns>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            // A new collection is built on each call, ordered AccountHeader, DateOccurredInYear,
            // Is13Period, Date, SourceType, IdNumber, all ascending.
            return new SortDescriptionCollection
                {
                    new SortDescription("AccountHeader", ListSortDirection.Ascending),
                    new SortDescription("DateOccurredInYear", ListSortDirection.Ascending),
                    new SortDescription("Is13Period", ListSortDirection.Ascending),
                    new SortDescription("Date", ListSortDirection.Ascending),
                    new SortDescription("SourceType", ListSortDirection.Ascending),
                    new SortDescription("IdNumber", ListSortDirection.Ascending)
                };
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                if (!DataCollectionView.SortDescriptions.Equals(GetDefaultSorting()))
                {
                    // AccountHeader is put first whenever the user's sorting lacks it; for
                    // example, sorting only by SourceType becomes AccountHeader then SourceType.
                    if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "AccountHeader"))
                    {
                        DataCollectionView.SortDescriptions.Insert(0, new SortDescription("AccountHeader", ListSortDirection.Ascending));
                    }

                    // Each Date key gets DateOccurredInYear and Is13Period inserted in front of
                    // it, copying its direction, unless those keys are already present. For
                    // example, AccountHeader plus Date descending becomes AccountHeader,
                    // DateOccurredInYear, Is13Period, Date, with the last three descending. Each
                    // insert shifts Date one place right, so i is advanced to keep pointing at it:
                    // Date at index 1 moves to 2 and then 3, and the loop resumes at 4.
                    for (int i = 0; i < DataCollectionView.SortDescriptions.Count; i++)
                    {
                        if (DataCollectionView.SortDescriptions[i].PropertyName == "Date")
                        {
                            var direction = DataCollectionView.SortDescriptions[i].Direction;

                            if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "DateOccurredInYear"))
                            {
                                DataCollectionView.SortDescriptions.Insert(i, new SortDescription("DateOccurredInYear", direction));
                                i++;
                            }

                            if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "Is13Period"))
                            {
                                DataCollectionView.SortDescriptions.Insert(i, new SortDescription("Is13Period", direction));
                                i++;
                            }


                        }
                    }

                    return;
                }
            }
            else
            {
                //If the DataCollaveView dosen't have predefined sortings than use default sorting
                DefaultSortingWhenNoSorting();
            }
        }


        /// <summary>
        /// These balance values are plain settable properties; the class itself does not compute or
        /// assign them.
        /// </summary>
        public decimal ExpectedAccountBalance { get; set; }
        public decimal ActualAccountBalance { get; set; }

        /// <summary>
        /// Difference Between actual balance adn expected count
        /// </summary>
        public decimal? OutOfBalance { get; set; }
        
        #endregion

        #region Overrides of ReportDataViewModel<RFExceptionsInventoryValueReconciliationDataModel>

        public override IRibbonControl DateRangeFilterView
        {
            get { return DateFilter; }
        }

        /// <summary>
        /// Created once, seeded with the stored ASOFDATE or, when that is absent, the client's
        /// today, plus the sampling flag; AsOfDate and GetDataParameters both read through it.
        /// </summary>
        public ReportAsOfDateFilter DateFilter
        {
            get
            {
                if (_DateFilter == null)
                {
                    _DateFilter = new ReportAsOfDateFilter(this);
                    _DateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
                }
                return _DateFilter;
            }
        }

        #endregion
    }
}
