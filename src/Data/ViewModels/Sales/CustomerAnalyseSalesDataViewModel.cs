/*
 * Supplies the customer-level analyse-sales report. GetDataModels loads per-customer sales rows
 * for a client date range from RFDataViewModelFactory and computes sales totals on them.
 * CalculateTotalSales runs again after the base class regenerates the collection view, so the
 * totals are recomputed over the regenerated view. The ribbon, filter-property and
 * additional-filter views are created on first use, bound to this view model and cached.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Reports;
using VALNEVIK.Huxley.PresentationDomain.Enumeration;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Resources.Localisation;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class CustomerAnalyseSalesDataViewModel : AnalyseSalesBaseDataViewModel<RFCustomerAnalyseSalesDataModel>
	{
		private CustomerAnalyseSalesBaseFilterRibbonView _primaryFilterView;
		private IAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
		private AnalyseSalesBaseAdditionalFilters<RFCustomerAnalyseSalesDataModel> _AdditionalFiltersView;

		public CustomerAnalyseSalesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
		}

		protected override ObservableCollection<RFCustomerAnalyseSalesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// If the caller gives no parameters, or lacks either date key, the parameters are
			// rebuilt with GetDataParameters. The dates below are read through GetReportParameter,
			// not from this local.
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
				dataParameters = GetDataParameters();

			// The defaults cover a missing value: for a mid-month client date, the range runs from
			// the first of that month to today.
			DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.NowForClient()));
			DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

			var dataModels = RFDataViewModelFactory.GetCustomerAnalyseSalesViewModels(fromDate, toDate);
			CalculateTotalSales(dataModels);
			
			return new ObservableCollection<RFCustomerAnalyseSalesDataModel>(dataModels);
		}

		/// <summary>
		/// This runs after the base has regenerated DataCollectionView.
		/// </summary>
		protected override void OnDataCollectionRegenerated()
		{
			base.OnDataCollectionRegenerated();

			// The view is untyped, so it is cast to the row type before the totals are recomputed
			// over it.
			var casted = DataCollectionView.Cast<RFCustomerAnalyseSalesDataModel>();
			CalculateTotalSales(casted);
		}

		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
		{
			get { return DateFilter; }
		}

		/// <summary>
		/// The ribbon is created on first access and cached, so every later read returns the same
		/// instance bound to this view model.
		/// </summary>
		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
					_primaryFilterView = new CustomerAnalyseSalesBaseFilterRibbonView(this);
				return _primaryFilterView;
			}
		}

		/// <summary>
		/// The provider is created once and reused for the life of this view model.
		/// </summary>
		public override IAnalyseSalesBaseFilterProperties FilterPropertyProvider
		{
			get
			{
				if (_analyseSaleFilterProperties == null)
					_analyseSaleFilterProperties = new AnalyseSalesBaseFilterProperties<RFCustomerAnalyseSalesDataModel>();

				return _analyseSaleFilterProperties;
			}
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				if (_AdditionalFiltersView == null)
					_AdditionalFiltersView = new AnalyseSalesBaseAdditionalFilters<RFCustomerAnalyseSalesDataModel>(this);

				return _AdditionalFiltersView;
			}
		}

		/// <summary>
		/// Looks up the display name of the customer custom list at the given index, using the
		/// factory's label lookup for CustomListType.Customer.
		/// </summary>
		public string GetCustomListTitle(int customListIndex)
		{
			return RFDataViewModelFactory.GetCustomLabel((int)CustomListType.Customer, customListIndex).ListName;
		}

		/// <summary>
		/// Gets the label of the customer custom field at the given index from the factory.
		/// </summary>
		public string GetCustomFieldTitle(int fieldIndex)
		{
			return RFDataViewModelFactory.GetCustomFieldLabel((int)CustomListType.Customer, fieldIndex);
		}
	}
}
