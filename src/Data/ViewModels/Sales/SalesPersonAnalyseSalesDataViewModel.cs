/*
 * Sales-person analyse-sales view model. GetDataModels can take a list of card ids from the Cards
 * parameter into the filter properties, then loads per-sales-person rows for a client date range
 * and computes totals. After the base regenerates the collection view, the totals are computed
 * again over that view. The ribbon, filter-property and additional-filter views are created lazily
 * and cached, and two helpers fetch custom list and custom field titles for the sales person list
 * type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Reports;
using VALNEVIK.Huxley.PresentationDomain.Enumeration;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Inventory;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Resources.Localisation;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class SalesPersonAnalyseSalesDataViewModel : AnalyseSalesBaseDataViewModel<RFSalesPersonAnalyseSalesDataModel>
	{
		private SalesPersonAnalyseSalesBaseFilterRibbonView _primaryFilterView;
		private IAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
		private AnalyseSalesBaseAdditionalFilters<RFSalesPersonAnalyseSalesDataModel> _AdditionalFiltersView;

		public SalesPersonAnalyseSalesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
		}

		/// <summary>
		/// Card filters are read before any parameter rebuild, so they come from the caller's
		/// collection. A Cards value that is not an IEnumerable&lt;int&gt; sets the filter to null
		/// through the as cast.
		/// </summary>
		protected override ObservableCollection<RFSalesPersonAnalyseSalesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			//check if there are the given list of cards
			if (dataParameters != null && dataParameters.ContainsKey("Cards"))
				FilterPropertyProvider.CardFilters = dataParameters["Cards"] as IEnumerable<int>;

			// If either date key is missing, the parameters are rebuilt, and the dates below are
			// then read through GetReportParameter.
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
				dataParameters = GetDataParameters();

			// The default range runs from the first of the current client month to today.
			DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

			var dataModels = RFDataViewModelFactory.GetSalesPersonAnalyseSalesViewModels(fromDate, toDate);
			// Totals are computed on the freshly loaded rows before they are wrapped in the
			// observable collection.
			CalculateTotalSales(dataModels);

			return new ObservableCollection<RFSalesPersonAnalyseSalesDataModel>(dataModels);
		}

		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
		{
			get { return DateFilter; }
		}

		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
					_primaryFilterView = new SalesPersonAnalyseSalesBaseFilterRibbonView(this);
				return _primaryFilterView;
			}
		}

		/// <summary>
		/// Created on first access. This is the same instance whose CardFilters GetDataModels sets.
		/// </summary>
		public override IAnalyseSalesBaseFilterProperties FilterPropertyProvider
		{
			get
			{
				if (_analyseSaleFilterProperties == null)
					_analyseSaleFilterProperties = new AnalyseSalesBaseFilterProperties<RFSalesPersonAnalyseSalesDataModel>();

				return _analyseSaleFilterProperties;
			}
		}


		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				if (_AdditionalFiltersView == null)
					_AdditionalFiltersView = new AnalyseSalesBaseAdditionalFilters<RFSalesPersonAnalyseSalesDataModel>(this);

				return _AdditionalFiltersView;
			}
		}

		/// <summary>
		/// Gets the title of the sales person custom list at the given index.
		/// </summary>
		public string GetCustomListTitle(int customListIndex)
		{
			return RFDataViewModelFactory.GetCustomLabel((int)CustomListType.SalesTxPerson, customListIndex).ListName;
		}

		/// <summary>
		/// Gets the label of the sales person custom field at the given index.
		/// </summary>
		public string GetCustomFieldTitle(int fieldIndex)
		{
			return RFDataViewModelFactory.GetCustomFieldLabel((int)CustomListType.SalesTxPerson, fieldIndex);
		}

		protected override void OnDataCollectionRegenerated()
		{
			base.OnDataCollectionRegenerated();
			// Totals are recomputed over the regenerated view, which is passed here without a
			// cast.
			CalculateTotalSales(DataCollectionView);
		}


	}

}
