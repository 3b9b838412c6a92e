/*
 * Backs a tax-code reconciliation exceptions report over a date range and a period-13 option.
 * GetDataModels loads the rows and keeps them in a field. From those rows, GetOutOfBalance later
 * looks up an account header's out-of-balance amount, and Has13PeriodTransaction records whether
 * any row carries the period-13 flag. Sorting always keeps AccountType, Identifier and Is13Period
 * as the leading keys, so user-chosen sorts apply within those groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;

using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Resources;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Requests;
using VALNEVIK.Huxley.RF.Data.RFEntityModels;
using VALNEVIK.Huxley.RF.Reports;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Transactions.Dialogs.RibbonServices.Views.Root;
using VALNEVIK.Huxley.RF.Transactions.Dialogs.RibbonServices.Views;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using VALNEVIK.Huxley.API.CommonUI.RowDibTemplateView;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.Views;
using VALNEVIK.Huxley.Report.API;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Data.RFEntityModels.FilterProperties.AccountProperties.ExceptionsProp;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions
{
    public class ExceptionsTaxCodeReconciliationDataViewModel : ExceptionsTaxCodeReconciliationBaseDataViewModel<RFExceptionsTaxCodeReconciliationDataModel>
    {

        #region Fields

        /// <summary>
        /// Holds the rows from the last load; it stays null until GetDataModels runs.
        /// GetOutOfBalance searches it.
        /// </summary>
        private IEnumerable<RFExceptionsTaxCodeReconciliationDataModel> taxCodeReconciliationCollection;
        /// <summary>
        /// True when any row of the last load has IsP13FlagOn set.
        /// </summary>
        public bool Has13PeriodTransaction;

        #endregion

        #region Properties

        public decimal ExpectedAccountBalance { get; set; }
        public decimal ActualAccountBalance { get; set; }
        /// <summary>
        /// Holds the amount from the last GetOutOfBalance lookup that found a match; null until
        /// then.
        /// </summary>
        public decimal? OutOfBalance { get; set; }

        #endregion

        #region Constructor

        public ExceptionsTaxCodeReconciliationDataViewModel(IRFServiceContext context, RFDataParameterCollection taxInformationParams) : base(context, taxInformationParams) { }
        #endregion

        #region Report Methods

        protected override ObservableCollection<RFExceptionsTaxCodeReconciliationDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // If any of the three keys is missing, the whole collection is replaced by
            // GetDataParameters before the values are read.
            if (dataParameters == null
               || !dataParameters.ContainsKey("FROMDATE")
               || !dataParameters.ContainsKey("TODATE")
               || !dataParameters.ContainsKey("13OPTION"))
                dataParameters = GetDataParameters();

            // The dates come through GetReportParameter, which defaults to the first day of the
            // current month and today. The period-13 option is cast straight from the collection
            // and has no default.
            var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
            var toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());
            var p13Option = (Period13Options)dataParameters["13OPTION"];

            taxCodeReconciliationCollection = RFDataViewModelFactory.GetExceptionsTaxCodeReconciliationViewModels(fromDate, toDate, p13Option);
            // The loaded sequence is kept in the field, and the flag is computed from it before it
            // is wrapped for the view.
            Has13PeriodTransaction = taxCodeReconciliationCollection.Any(x => x.IsP13FlagOn);
            return new ObservableCollection<RFExceptionsTaxCodeReconciliationDataModel>(taxCodeReconciliationCollection);
        }

        /// <summary>
        /// Returns the out of balance amount for the given account header.
        /// </summary>
        public decimal GetOutOfBalance(string accountHeader)
        {
            if (taxCodeReconciliationCollection == null)
            {
                return decimal.Zero;
            }
            // Only the first row with an exactly equal header is used, and the amount is taken
            // from its parent model.
            var taxCodeReconciliationHeader = taxCodeReconciliationCollection.FirstOrDefault(acct => acct.AccountHeader == accountHeader);
            if (taxCodeReconciliationHeader != null)
            {
                OutOfBalance = taxCodeReconciliationHeader.ExceptionsTaxCodeReconciliationParentDataModel.OutOfBalanceAmount;
            }

            // When no row matches, the value from an earlier successful lookup is returned. Zero
            // is returned only if there was none.
            return OutOfBalance.HasValue ? OutOfBalance.Value : decimal.Zero;
        }
        #endregion

        #region RF UI Methods

        /// <summary>
        /// One shared static instance; GetDefaultSorting returns this same object on every call.
        /// </summary>
        private static readonly SortDescriptionCollection _sortDescCollection = new SortDescriptionCollection(){
                new SortDescription("AccountType", ListSortDirection.Ascending),
                new SortDescription("Identifier", ListSortDirection.Ascending),
                new SortDescription("Is13Period", ListSortDirection.Ascending),
                new SortDescription("Date", ListSortDirection.Ascending),
                new SortDescription("SourceType", ListSortDirection.Ascending),
                new SortDescription("IdNumber", ListSortDirection.Ascending)
            };

        public override void ResetFilters()
        {
            // The filter properties are reset before the base reset runs.
            FilterPropertyProvider.ResetFilters();
            base.ResetFilters();
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            return _sortDescCollection;
        }

        protected override void OnSorting()
        {
            if (DataCollectionView.SortDescriptions.Count > 0)
            {
                // Sorting is adjusted only when the view has sort keys that differ from the shared
                // default collection.
                if (!DataCollectionView.SortDescriptions.Equals(GetDefaultSorting()))
                {
                    // Example: a user sort on Date alone becomes AccountType, Identifier,
                    // Is13Period, Date. A sort that already starts with AccountType is left as it
                    // is.
                    if (DataCollectionView.SortDescriptions[0].PropertyName != "AccountType")
                    {
                        DataCollectionView.SortDescriptions.Insert(0, new SortDescription("AccountType", ListSortDirection.Ascending));
                        DataCollectionView.SortDescriptions.Insert(1, new SortDescription("Identifier", ListSortDirection.Ascending));
                        DataCollectionView.SortDescriptions.Insert(2, new SortDescription("Is13Period", ListSortDirection.Ascending));
                    }
                }
            }
            else
            {
                // With no sort keys at all, the base fallback sorting is applied.
                DefaultSortingWhenNoSorting();
            }
        }

        #endregion
    }

}
