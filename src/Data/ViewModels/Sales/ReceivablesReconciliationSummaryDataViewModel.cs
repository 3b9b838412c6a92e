/*
 * View model for the receivables reconciliation summary report, keyed on a single as-of date
 * rather than a date range. Its filter pieces are created lazily on first access: the as-of date
 * filter, ribbon filter view, pre-filter view, filter properties, data view properties and
 * additional filters. GetDataModels makes sure an ASOFDATE parameter exists, reads the as-of date
 * plus the invoice-terms and zero-balance flags from the filter provider, and asks the factory for
 * the summary rows. In multi-currency mode a filter-change handler hides the footer total when
 * original currency is in use. GetPeriodTitle reads the period headings from the current row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Printing;
using System.Windows;
using System.Windows.Forms;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.RF.API.Core.Localization;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Ribbon;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation.ReportDesign.Ribbon;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.RF.Resources.Localization;
using VALNEVIK.Huxley.Report.API;
using VALNEVIK.Huxley.Report.API.SharedEnums;
using VALNEVIK.Huxley.Utilities;
using ICollectionView = System.ComponentModel.ICollectionView;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class ReceivablesReconciliationSummaryDataViewModel : ReceivablesReconciliationBaseDataViewModel<RFReceivablesReconciliationSummaryDataModel>
	{
		#region Private Fields

		/// <summary>
		/// Created on first read of DateFilter, which also serves as DateRangeFilterView.
		/// </summary>
		private ReportAsOfDateFilter _DateFilter;

		protected ReceivablesReconciliationBaseFilterRibbonView _primaryFilterView;
		/// <summary>
		/// Defaults to the as-of-date pre-filter with customer selection, and can be replaced
		/// through SetReportPreFiltersView.
		/// </summary>
		private IReportPreFiltersView _preFiltersBase;

		protected IReceivablesReconciliationBaseFilterProperties _receivablesFilterProperties;
		private ReceivablesReconciliationSummaryDataViewProperties _dataViewProperties;

		protected ReceivablesReconciliationBaseAdditionalFilters<RFReceivablesReconciliationSummaryDataModel> _AdditionalFiltersView;

		#endregion

		#region Constructors

		/// <summary>
		/// This constructor does not subscribe to DataFiltersChanged, so the footer-total handling
		/// applies only to instances built with a context.
		/// </summary>
		public ReceivablesReconciliationSummaryDataViewModel()
			: base()
		{
		}

		public ReceivablesReconciliationSummaryDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			DataFiltersChanged += OnDataFiltersChanged;
			bool check = PresumeReportIsSampling;//очень странно! ссылка на внутренюю переменную класса восстанавливает корректную работу последующих вызовов! без нее filterview в части by cards не содержит Карточек
		}
		#endregion

		private void OnDataFiltersChanged(object sender, EventArgs e)
		{
			// The cast throws if the provider does not implement IReceivablesBaseFilterProperties.
			if (RFDataViewModelFactory.UseMultiCurrency)
				DataViewProperties.HideFooterTotal = ((IReceivablesBaseFilterProperties)FilterPropertyProvider).IsUsingOriginalCurrency;
		}

		#region Protected Methods

		protected override ObservableCollection<RFReceivablesReconciliationSummaryDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// When ASOFDATE is missing, GetDataParameters writes it from the date filter; the date
			// is then read back through GetReportParameter rather than from the passed collection.
			if (dataParameters == null || !dataParameters.ContainsKey(RFReportSettingKeys.ASOFDATE))
				dataParameters = GetDataParameters();

			// Falls back to today in client time if no as-of date is stored.
			var asOfDate = GetReportParameter<DateTime>(RFReportSettingKeys.ASOFDATE, DateUtility.TodayForClient());
			var useInvoiceTerms = FilterPropertyProvider.UseInvoiceTerms;
			var includeZeroBalance = FilterPropertyProvider.IncludeZeroBalance;

			return new ObservableCollection<RFReceivablesReconciliationSummaryDataModel>(RFDataViewModelFactory.GetReceivablesReconciliationSummaryDataModels(asOfDate, useInvoiceTerms, includeZeroBalance));
		}

		#endregion

		#region Overrides

		public override RFDataParameterCollection GetDataParameters()
		{
			// The cast relies on DateRangeFilterView returning the ReportAsOfDateFilter built by
			// DateFilter, as defined in this class.
			SetReportParameter(RFReportSettingKeys.ASOFDATE, ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);

			return DataParameters;
		}

		public override System.ComponentModel.SortDescriptionCollection GetDefaultSorting()
		{
			var sorting = new System.ComponentModel.SortDescriptionCollection();

			// Default sort is card name ascending, using the model's property-name constant.
			var cardNameSorting = new SortDescription(RFReceivablesReconciliationSummaryDataModel.Properties.CARD_NAME, ListSortDirection.Ascending);
			sorting.Add(cardNameSorting);

			return sorting;
		}

		#endregion

		#region Public Properties

		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
		{
			get
			{
				return DateFilter;
			}
		}


		public ReportAsOfDateFilter DateFilter
		{
			get
			{
				// Built once, seeded from the stored ASOFDATE or today, together with the sampling
				// flag.
				if (_DateFilter == null)
				{
					_DateFilter = new ReportAsOfDateFilter(this);
					_DateFilter.InitialiseDate(GetReportParameter<DateTime>(RFReportSettingKeys.ASOFDATE, DateUtility.TodayForClient()), PresumeReportIsSampling);
				}
				return _DateFilter;
			}
		}

		public DateTime? AsOf
		{
			get
			{
				// AsOfDate is nullable, so AsOf can be null.
				return ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate;
			}
		}

		#endregion

		#region implementing IReportDataCriteriaView

		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				// The ribbon filter view is created on first access and reused afterwards.
				if (_primaryFilterView is null)
					_primaryFilterView = new ReceivablesReconciliationBaseFilterRibbonView(this);
				return _primaryFilterView;
			}
		}



		public override IReportPreFiltersView ReportPreFiltersView
		{
			// Setting null through SetReportPreFiltersView makes the next read recreate the
			// default pre-filter.
			get { return _preFiltersBase ?? (_preFiltersBase = new AsOfSDateWithCustomerSelectionPreFilter(this)); }

		}

		public void SetReportPreFiltersView(IReportPreFiltersView prefFilterView)
		{
			_preFiltersBase = prefFilterView;
		}

		public override void ResetFilters()
		{
			// Provider filters are cleared before the base class resets its own filters.
			FilterPropertyProvider.ResetFilters();
			base.ResetFilters();
		}

		#endregion
		#region implementing IRFReportDataFilterCriteriaView
		public override IReceivablesReconciliationBaseFilterProperties FilterPropertyProvider
		{
			get
			{
				// Built once from SELECTEDCARDS and SELECTEDCURRENCIES; either list is null when
				// its parameter is absent.
				if (_receivablesFilterProperties == null)
					_receivablesFilterProperties = new ReceivablesReconciliationBaseFilterProperties<RFReceivablesReconciliationSummaryDataModel>
					{
						CardFilters = GetReportParameter<IEnumerable<int>>(RFReportSettingKeys.SELECTEDCARDS, null),
						CurrencyFilters = GetReportParameter<IEnumerable<int>>(RFReportSettingKeys.SELECTEDCURRENCIES, null)
					};
				return _receivablesFilterProperties;
			}
		}

		#endregion
		#region implementing IRFDataViewModel
		public override ReceivablesReconciliationBaseDataViewProperties<RFReceivablesReconciliationSummaryDataModel> DataViewProperties
		{
			get
			{
				// Created once and shared, so HideFooterTotal set by the filter-change handler
				// persists on this instance.
				if (_dataViewProperties == null)
					_dataViewProperties = new ReceivablesReconciliationSummaryDataViewProperties();
				return _dataViewProperties;
			}
		}
		#endregion

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			// Created on first access and reused afterwards.
			get { return _AdditionalFiltersView ?? (_AdditionalFiltersView = new ReceivablesReconciliationBaseAdditionalFilters<RFReceivablesReconciliationSummaryDataModel>(this)); }

		}

		public string GetPeriodTitle(int periodIndex)
		{
			var periodTitle = string.Empty;
			// Returns empty when there is no collection view, no current item, or the current item
			// is not a summary model; indexes 0 to 3 map to Period1Title through Period4Title, and
			// any other index gives an empty string.
			if (DataCollectionView != null)
			{
				var model = DataCollectionView.CurrentItem as RFReceivablesReconciliationSummaryDataModel;
				if (model == null)
					return string.Empty;
				switch (periodIndex)
				{
					case 0:
						periodTitle = model.Period1Title;
						break;
					case 1:
						periodTitle = model.Period2Title;
						break;
					case 2:
						periodTitle = model.Period3Title;
						break;
					case 3:
						periodTitle = model.Period4Title;
						break;
				}
			}
			return periodTitle;
		}
	}

	[Serializable()]
	public class ReceivablesReconciliationSummaryDataViewProperties : ReceivablesReconciliationBaseDataViewProperties<RFReceivablesReconciliationSummaryDataModel>
	{
		public ReceivablesReconciliationSummaryDataViewProperties()
			: base()
		{
		}


	}


}
