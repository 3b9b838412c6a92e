/*
 * Loads the unprocessed electronic payment rows for one as-of date and supplies the ribbon views,
 * filter properties and default sort the report uses. The as-of date filter, primary ribbon view,
 * additional filters view and filter properties are each created on first access and reused after
 * that. GetDataParameters copies the date filter's as-of date and the payment type into the report
 * parameters, and GetDataModels relies on those parameters before and after fetching rows.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Banking
{
	using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;    
	using VALNEVIK.Huxley.RF.API.Core.Models;
	using VALNEVIK.Huxley.RF.API.Core.ViewModels;
	using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
	using VALNEVIK.Huxley.RF.Core.Services;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Banking;
	using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
	using VALNEVIK.Huxley.RF.Data.Models.Utilities;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Banking;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
	using Microsoft.Windows.Controls.Ribbon;
	using VALNEVIK.Huxley.UI.API;
	using VALNEVIK.Huxley.Utilities;

	public class UnprocessedElectronicPaymentsDataViewModel : ReportDataViewModel<RFUnprocessedElectronicPaymentsDataModel>
	{
		/// <summary>
		/// Set on each GetDataModels call to whether any loaded row has DateOccurredIs13Period.
		/// </summary>
		public bool Has13PeriodTransaction = false;

		public int InitialPyamentType { get; private set; }

		private IRibbonControl _primaryFilterView;
		private IReportAdditionalFiltersView _additionalFilters;
		private ReportAsOfDateFilter _DateFilter;
		private UnprocessElectronicPaymentsFilterProperties _filterProps;

		public UnprocessedElectronicPaymentsDataViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
			: base(context, dataParameters)
		{
			bool isSampling = base.PresumeReportIsSampling;
		}

		/// <summary>
		/// The query takes the as-of date from the report parameters, falling back to the client's
		/// today, not from the dataParameters argument. That argument only decides whether
		/// parameters are rebuilt and may supply a payment type.
		/// </summary>
		protected override ObservableCollection<RFUnprocessedElectronicPaymentsDataModel> GetDataModels(RFDataParameterCollection dataParameters)
		{
			// When parameters are missing or lack an as-of date, they are rebuilt from the current
			// date filter and payment type.
			if (dataParameters == null || !dataParameters.ContainsKey(RFDataParameters.ASOFDATE))
                          dataParameters = GetDataParameters();

			// A payment type passed in replaces the one in the filter properties, and BuildFilters
			// then applies it.
			if (dataParameters.ContainsKey(RFDataParameters.PAYMENTTYPE))
				FilterProperties.PaymentType = (int)dataParameters[RFDataParameters.PAYMENTTYPE];

			ObservableCollection<RFUnprocessedElectronicPaymentsDataModel> dataModels = new ObservableCollection<RFUnprocessedElectronicPaymentsDataModel>(
				RFDataViewModelFactory.GetUnprocessElectronicPayment(
					asOfDate: base.GetReportParameter<DateTime>(RFDataParameters.ASOFDATE, DateUtility.TodayForClient())
				)
			);

			Has13PeriodTransaction = dataModels.Any(a => a.DateOccurredIs13Period);
            // Writes the current date filter value and payment type back into the report
            // parameters; the returned collection is not used.
            GetDataParameters();

            return dataModels;
		}

		/// <summary>
		/// Rows with the same DateOccurred are ordered by ChequeNo, then by CardName.
		/// </summary>
		public override SortDescriptionCollection GetDefaultSorting()
		{
			return new SortDescriptionCollection() 
			{ 
			new SortDescription("DateOccurred", System.ComponentModel.ListSortDirection.Ascending),
			new SortDescription("ChequeNo", System.ComponentModel.ListSortDirection.Ascending),
			new SortDescription("CardName", System.ComponentModel.ListSortDirection.Ascending)
			};
		}

		public override IRibbonControl PrimaryFiltersRibbonView
		{
			get
			{
				if (_primaryFilterView == null)
				{
					_primaryFilterView = new UnprocessedElectronicPaymentsFilterRiboonView(this);
				}
				return _primaryFilterView;
			}
		}
		public override IReportAdditionalFiltersView AdditionalFiltersView
		{
			get
			{
				if (_additionalFilters == null)
				{
					_additionalFilters = new UnprocessElectronicPaymentsAdditionalFiltersViewMode(this);
				}
				return _additionalFilters;
			}
		}
		public override IRibbonControl DateRangeFilterView
		{
			get { return this.DateFilter; }
		}
		public ReportAsOfDateFilter DateFilter
		{
			get
			{
				if (_DateFilter == null)
				{
					_DateFilter = new ReportAsOfDateFilter(this);
					// The filter starts at the ASOFDATE report parameter, or at the client's today
					// when none is set.
					_DateFilter.InitialiseDate(date: base.GetReportParameter<DateTime>(RFDataParameters.ASOFDATE, DateUtility.TodayForClient()), isReportSampling: base.PresumeReportIsSampling);
				}
				return _DateFilter;
			}
		}

		public override RFDataParameterCollection GetDataParameters()
		{
			// The cast holds because DateRangeFilterView returns DateFilter, and reading it
			// creates the date filter if it does not exist yet.
			this.SetReportParameter(RFDataParameters.ASOFDATE, ((ReportAsOfDateFilter)DateRangeFilterView).AsOfDate);
			this.SetReportParameter(RFDataParameters.PAYMENTTYPE, FilterProperties.PaymentType);
			return base.DataParameters;
		}

		public DateTime? AsOf
		{
			get { return this.DateFilter.AsOfDate; }
		}

		public override ReportFilterProperties<RFUnprocessedElectronicPaymentsDataModel> BaseFilterProperties
		{
			get { return this.FilterProperties; }
		}

		public UnprocessElectronicPaymentsFilterProperties FilterProperties
		{
			get
			{
				if (_filterProps == null)
				{
					_filterProps = new UnprocessElectronicPaymentsFilterProperties();
				}
				return _filterProps;
			}
		}
	}
}
