/*
 * Loads prepaid transaction exception rows for a date range and a transaction type. When FROMDATE
 * or TODATE is missing, GetDataModels first gets both dates from the date range filter, and
 * TXNTYPE from the filter properties, into the report parameters. It then reads the dates back,
 * defaulting to the first of this month and to today. It passes the selected transaction type, or
 * 0 when none is selected, to the data factory. PrepaidTransactionsFilterProperties holds that
 * selection, and its predicate accepts every row, so the type acts only through the factory call.
 * The filter views and the filter properties are built on first access and then reused.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Data;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.Exceptions;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.Data.Models.Utilities;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.Exceptions
{
	public class ExceptionsPrepaidTransactionsDataViewModel : ReportDataViewModel<RFExceptionsPrepaidTransactionsDataModel>
	{
		/// <summary>
		/// Set on each GetDataModels call from the filter properties' selection, so it reflects the
		/// most recent load.
		/// </summary>
		public int? txnType;

		public ExceptionsPrepaidTransactionsDataViewModel
						(IRFServiceContext context, RFDataParameterCollection dataParameters)
						: base(context, dataParameters)
		{
			bool test = this.PresumeReportIsSampling;
		}

		protected override ObservableCollection<RFExceptionsPrepaidTransactionsDataModel> GetDataModels
						(RFDataParameterCollection dataParameters)
		{
			if (dataParameters == null || (!(dataParameters.ContainsKey("FROMDATE"))
					|| (!dataParameters.ContainsKey("TODATE"))))
			{
				dataParameters = this.GetDataParameters();
			}
			var fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
			var toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            // A null selection becomes 0. For example, if nothing is chosen the factory gets 0; if
            // type 2 is chosen it gets 2.
            if (FilterPropertyProvider.SelectedTxnType.HasValue)
            {
                txnType = FilterPropertyProvider.SelectedTxnType.Value;

            }
            else
            {
                txnType = 0;
            }
			return
			new ObservableCollection<RFExceptionsPrepaidTransactionsDataModel>(RFDataViewModelFactory.GetPrepaidTransactionsViewModels(fromDate, toDate, txnType.Value));
		}

		public override RFDataParameterCollection GetDataParameters()
		{
			SetReportParameter("FROMDATE", DateRangeFilter.From);
			SetReportParameter("TODATE", DateRangeFilter.To);
			SetReportParameter("TXNTYPE", FilterPropertyProvider.SelectedTxnType);

			return DataParameters;
		}

		/// <summary>
		/// Default order is occurrence date, then invoice/PO number, then card name, all ascending.
		/// The names are matched to data model properties exactly as spelled here.
		/// </summary>
		public override SortDescriptionCollection GetDefaultSorting()
		{
			SortDescriptionCollection result = new SortDescriptionCollection();
			SortDescription SortDateOccurred = new SortDescription("DateOccured", ListSortDirection.Ascending);
			SortDescription SortInvoiceNo = new SortDescription("InvPONo", ListSortDirection.Ascending);
			SortDescription SortCardName = new SortDescription("CardName", ListSortDirection.Ascending);

			result.Add(SortDateOccurred);
			result.Add(SortInvoiceNo);
			result.Add(SortCardName);

			return result;
		}

		#region View Properties

		public override IRibbonControl DateRangeFilterView
		{
			get
			{
				return DateRangeFilter;
			}
		}

		ReportDateRangeFilter _DateRangeFilter;

		public ReportDateRangeFilter DateRangeFilter
		{
			get
			{
				if (_DateRangeFilter == null)
				{
					DateTime startDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
					DateTime endDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

					// The list is empty, so the date range filter is given no restrictions.
					IList<DateRestrictionType> dateRestrictions = new List<DateRestrictionType>();

					_DateRangeFilter = new ReportDateRangeFilter(this);
					_DateRangeFilter.DateRestrictions = dateRestrictions;
					// The initial range is any existing FROMDATE/TODATE parameters, otherwise the
					// first of this month through today.
					_DateRangeFilter.InitialiseDateRanges(startDate, endDate, this.PresumeReportIsSampling);
				}
				return _DateRangeFilter;
			}
		}

		public DateTime? StartDate
		{
			get
			{
				return this.DateRangeFilter.From;
			}
		}

		public DateTime? EndDate
		{
			get
			{
				return this.DateRangeFilter.To;
			}
		}

		private IRibbonControl _primaryFilterView;

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new ExceptionsPrepaidTransactionsFilterRibbonView(this);
				}

				return _primaryFilterView;
			}
		}

		/// <summary>
		/// Clears the transaction type selection before the base reset runs.
		/// </summary>
		public override void ResetFilters()
		{
			FilterPropertyProvider.ResetFilters();
			base.ResetFilters();
		}

		private PrepaidTransactionsFilterProperties _prepaidTransactionsFilterProperties;

		public override ReportFilterProperties<RFExceptionsPrepaidTransactionsDataModel> BaseFilterProperties
		{
			get { return FilterPropertyProvider; }
		}

		public PrepaidTransactionsFilterProperties FilterPropertyProvider
		{
			get
			{
				if (_prepaidTransactionsFilterProperties == null)
				{
					_prepaidTransactionsFilterProperties = new PrepaidTransactionsFilterProperties();
				}

				return _prepaidTransactionsFilterProperties;
			}
		}

		#endregion Filter Properties
	}

	[Serializable]
	public class PrepaidTransactionsFilterProperties : ReportFilterProperties<RFExceptionsPrepaidTransactionsDataModel>
	{
		public PrepaidTransactionsFilterProperties()
		{
			// On a new instance SelectedTxnType is null, so this call leaves it null.
			ResetFilters();
		}

		/// <summary>
		/// Only a selection that already has a value is set to 0; a null selection stays null.
		/// </summary>
		public override void ResetFilters()
		{
			if (this.SelectedTxnType.HasValue)
			{
				this.SelectedTxnType = 0;
			}
		}

		protected override Expression<Func<RFExceptionsPrepaidTransactionsDataModel, bool>> BuildFilters()
		{
			// The predicate accepts every row; the transaction type filters only through the
			// factory call.
			return PredicateBuilder.True<RFExceptionsPrepaidTransactionsDataModel>();
		}

		public override bool HasFilters
		{
			get
			{
				// Only types 1 and 2 count as an active filter; 0 or null do not.
				if (this.SelectedTxnType == 1 || this.SelectedTxnType == 2)
					return true;

				return false;
			}
		}

		[ReportFilterProperty(ReportFilterType.Id)]
		public int? SelectedTxnType { get; set; }
	}
}
