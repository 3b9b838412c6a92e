/*
 * Supplies the rows and view state for the payables ageing detail report. GetDataModels takes an
 * as-of date from the report parameters, falling back to the client's today, and the bill-terms
 * and zero-balance flags from the lazily created filter properties, then asks the data factory for
 * the rows. The as-of date comes from DateFilter, which GetDataParameters writes into the report
 * parameters. Sorting adds CardName in front of any user sort that lacks it. GetPeriodTitle reads
 * ageing column captions from the current row.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases
{
	public class PayablesAgeingDetailDataViewModel : PayablesBaseDataViewModel<RFPayablesAgeingDetailDataModel>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="context">Service context being the parent ViewModel</param>
		/// <param name="dataParameters">DataParameters to be used to produce a data collection</param>
		public PayablesAgeingDetailDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			var filterIfRestoringFromConfiguration = PresumeReportIsSampling;
		}

		#region Fields

		#endregion

		#region Public Properties

		/// <summary>
		/// Created on first read and cached, so every later read returns the same instance and
		/// edits made through the filters view are kept.
		/// </summary>
		public override PayablesBaseDataViewProperties<RFPayablesAgeingDetailDataModel> DataViewProperties
		{
			// This section is to facilitate editing data view properties (through filters view)
			get
			{
				if (_dataViewProperties == null)
				{
					_dataViewProperties = new PayablesAgeingDetailDataViewProperties();
				} 
				return _dataViewProperties;
			}
		}
		PayablesAgeingDetailDataViewProperties _dataViewProperties = null;

		#endregion

		#region Protected Methods

		protected override ObservableCollection<RFPayablesAgeingDetailDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// Because this field is queried too soon (automatic loading) we need to push the parameters if they're empty.
			if ((dataParameters == null) || (!dataParameters.ContainsKey("ASOFDATE")))
			{
				// GetDataParameters stores the date filter's as-of date under ASOFDATE in this
				// view model's own DataParameters and returns that collection, so the report
				// parameter exists before it is read below.
				dataParameters = this.GetDataParameters();
			}

			// The date comes from the stored report parameter, not from the dataParameters
			// argument, and defaults to the client's today when absent.
			DateTime asOfDate = base.GetReportParameter("ASOFDATE", DateUtility.TodayForClient());
			bool useBillTerms = FilterPropertyProvider.UseBillTerms;
			bool includeZeroBalance = FilterPropertyProvider.IncludeZeroBalance;

			return new ObservableCollection<RFPayablesAgeingDetailDataModel>(RFDataViewModelFactory.GetPayablesAgeingDetailDataModels(asOfDate, useBillTerms, includeZeroBalance));
		}

		public override RFDataParameterCollection GetDataParameters()
		{
			// The cast holds because DateRangeFilterView returns DateFilter; reading it also
			// creates the date filter if it does not exist yet.
			this.SetReportParameter("ASOFDATE", ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);
			
			return this.DataParameters;
		}
		#endregion

		#region Sorting

		protected override void OnSorting()
		{
			// Example: a user sort on Date alone becomes CardName ascending, then Date. If
			// CardName is already present in any position, the sort is left unchanged.
			if (DataCollectionView.SortDescriptions.Count > 0)
			{
				if (!DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "CardName"))
				{
					DataCollectionView.SortDescriptions.Insert(0, new SortDescription("CardName", ListSortDirection.Ascending));
				}
			}
			else
			{
				// With no sort descriptions at all, the base class's default handling applies.
				DefaultSortingWhenNoSorting();
			}
		}

		public override SortDescriptionCollection GetDefaultSorting()
		{
			// The default order is card name, then open status, then date ascending, with bills in
			// descending order within equal dates.
			var sortingDescriptions = new SortDescriptionCollection();

			var primarySortDesc = new SortDescription("CardName", ListSortDirection.Ascending);
			var secondarySortDesc = new SortDescription("OpenStatus", ListSortDirection.Ascending);
			var tertiarySortDesc = new SortDescription("Date", ListSortDirection.Ascending);
			var quaternarySortDesc = new SortDescription("Bill", ListSortDirection.Descending);

			sortingDescriptions.Add(primarySortDesc);
			sortingDescriptions.Add(secondarySortDesc);
			sortingDescriptions.Add(tertiarySortDesc);
			sortingDescriptions.Add(quaternarySortDesc);

			return sortingDescriptions;
		}

		#endregion

		#region "Date Range Methods"

		public override IRibbonControl DateRangeFilterView
		{
			get
			{
				return DateFilter;
			}
		}

		/// <summary>
		/// Created on first access, with its date taken from the ASOFDATE parameter or the client's
		/// today, and PresumeReportIsSampling passed in.
		/// </summary>
		public ReportAsOfDateFilter DateFilter
		{
			get
			{
				if(_dateFilter == null)
				{
					_dateFilter = new ReportAsOfDateFilter(this);
					_dateFilter.InitialiseDate(GetReportParameter("ASOFDATE", DateUtility.TodayForClient()), PresumeReportIsSampling);
				}
				return _dateFilter;
			}

		}
		ReportAsOfDateFilter _dateFilter = null;

		public DateTime? AsOf
		{
			get
			{
				// Returns the date filter's current as-of date, which may be null.
				return ((ReportAsOfDateFilter) DateRangeFilterView).AsOfDate;
			}
		}

		#endregion

		#region Ribbon Methods

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				// Created once with this view model as its owner, then reused.
				return _primaryFilterView ?? (_primaryFilterView = new PayablesBaseFilterRibbonView(this));
			}
		}
		PayablesBaseFilterRibbonView _primaryFilterView = null;

		public override void ResetFilters()
		{
			// The provider's own settings are cleared before the base reset runs.
			this.FilterPropertyProvider.ResetFilters();
			base.ResetFilters();
		}

		#endregion

		#region Additional Filters View

		public override IPayablesBaseFilterProperties FilterPropertyProvider
		{
			// Created on first read and kept, so GetDataModels and the filter views share one
			// settings object.
			get { return _payablesFilterProperties ?? (_payablesFilterProperties = new PayablesBaseFilterProperties<RFPayablesAgeingDetailDataModel>()); }
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get { return _additionalFiltersView ?? (_additionalFiltersView = new PayablesBaseAdditionalFilters<RFPayablesAgeingDetailDataModel>(this)); }
		}

		IPayablesBaseFilterProperties _payablesFilterProperties = null;
		PayablesBaseAdditionalFilters<RFPayablesAgeingDetailDataModel> _additionalFiltersView = null;
		#endregion

		#region Periods

		/// <summary>
		/// Return the title for the given period index based on the current item
		/// </summary>
		public string GetPeriodTitle(int periodIndex)
		{
			// Index 0 to 3 map to Period1Title to Period4Title. For example, GetPeriodTitle(2)
			// returns the current row's Period3Title. Any other index, a null view or no current
			// row gives an empty string.
			var periodTitle = string.Empty;
			if (DataCollectionView != null)
			{
				var currentItem = DataCollectionView.CurrentItem as RFPayablesAgeingDetailDataModel;
				if (currentItem == null)
				{
					return string.Empty;
				}
				switch (periodIndex)
				{
					case 0:
						periodTitle = currentItem.Period1Title;
						break;
					case 1:
						periodTitle = currentItem.Period2Title;
						break;
					case 2:
						periodTitle = currentItem.Period3Title;
						break;
					case 3:
						periodTitle = currentItem.Period4Title;
						break;
				}
			}
			return periodTitle;
		}
		#endregion
	}
}
