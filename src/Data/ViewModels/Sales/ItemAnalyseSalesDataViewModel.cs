/*
 * Item-level analyse-sales view model. GetDataModels fetches item rows for a date range, passes
 * the current filter properties to the factory together with the dates, and keeps the custom-list
 * and custom-field metadata that come back with the result. The ribbon, filter-property and
 * additional-filter views are created on first use and cached.
 */
using System;
using System.Collections.ObjectModel;
using VALNEVIK.Huxley.PresentationDomain.Enumeration;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.Resources.Localisation;
using AnalyseSalesCategory = VALNEVIK.Huxley.Report.API.Entities.AnalyseSalesCategory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales
{
	public class ItemAnalyseSalesDataViewModel
		: ItemAnalyseSalesBaseDataViewModel<RFItemAnalyseSalesDataModel>, ICustomFieldAndListDataModel
	{
		private ItemAnalyseSalesBaseFilterRibbonView _primaryFilterView;
		private IItemAnalyseSalesBaseFilterProperties _analyseSaleFilterProperties;
		private ItemAnalyseSalesBaseAdditionalFilters<RFItemAnalyseSalesDataModel> _additionalFiltersView;

		/// <summary>
		/// Set from the result of each load and null until GetDataModels has run.
		/// </summary>
		public IRFCustomListDataModel CustomListDataModel { get; private set; }
		public IRFCustomFieldDataModel CustomFieldDataModel { get; private set; }

		public ItemAnalyseSalesDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
		}

		protected override ObservableCollection<RFItemAnalyseSalesDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			if (dataParameters == null || !dataParameters.ContainsKey("FROMDATE") || !dataParameters.ContainsKey("TODATE"))
				GetDataParameters();

			// Falls back to a range from the first of the current client month through today.
			DateTime fromDate = GetReportParameter<DateTime>("FROMDATE", DateUtility.GetFirstDayOfThisMonth(DateUtility.TodayForClient()));
			DateTime toDate = GetReportParameter<DateTime>("TODATE", DateUtility.TodayForClient());

            // The cast relies on FilterPropertyProvider being the ItemAnalyseSalesFilterProperties
            // created below. Its FilterProperties object goes to the factory along with the dates.
            var viewModels = RFDataViewModelFactory.GetItemAnalyseSalesViewModels(fromDate, toDate, ((ItemAnalyseSalesFilterProperties)FilterPropertyProvider).FilterProperties);

            // Custom list and field metadata are replaced on every reload, so they match the rows
            // just returned.
            CustomListDataModel = viewModels.CustomListDataModel;
            CustomFieldDataModel = viewModels.CustomFieldDataModel;

            return new ObservableCollection<RFItemAnalyseSalesDataModel>(viewModels);
		}

		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl DateRangeFilterView
		{
			get
			{
				return DateFilter;
			}
		}

		/// <summary>
		/// The ribbon is created on first access and reused afterwards.
		/// </summary>
		public override Microsoft.Windows.Controls.Ribbon.IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
					_primaryFilterView = new ItemAnalyseSalesBaseFilterRibbonView(this);

				return _primaryFilterView;
			}
		}

		public override IItemAnalyseSalesBaseFilterProperties FilterPropertyProvider
		{
			get
			{
				// Created once; this is the same instance that GetDataModels casts and whose
				// FilterProperties it sends.
				if (_analyseSaleFilterProperties == null)
                    _analyseSaleFilterProperties = new ItemAnalyseSalesFilterProperties();

				return _analyseSaleFilterProperties;
			}
		}

		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				if (_additionalFiltersView == null)
					_additionalFiltersView = new ItemAnalyseSalesBaseAdditionalFilters<RFItemAnalyseSalesDataModel>(this);

				return _additionalFiltersView;
			}
		}
	}
}
