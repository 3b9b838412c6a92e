/*
 * Sets up and handles a cash-basis tax code exceptions report view. Before the base fields are
 * filled, SetBaseReportFields writes the date range from the data view model, then toggles a
 * period-13 asterisk note. Drilldown is allowed on any named column of an
 * RFTaxCodeExceptionsDataModel row, and every drilldown opens the business event for that row's
 * EventId, whatever the column.
 */
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.RF.Reports.App;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
	public partial class TaxCodeExceptionsCashView : ReportView
	{
		/// <summary>
		/// The "as" cast gives null when DataViewModel is unset or of another type, which is why
		/// SetBaseReportFields checks it before use.
		/// </summary>
		TaxCodeExceptionsCashDataViewModel TCEDataViewModel
		{
			get { return (this.DataViewModel as TaxCodeExceptionsCashDataViewModel); }
		}

		public TaxCodeExceptionsCashView()
		{
			InitializeComponent();
		}

		#region Report Overrides
		protected override void SetBaseReportFields()
		{
			if (TCEDataViewModel != null)
			{
				// Both range ends are read through Value, so the filter must have From and To set
				// by the time this runs.
				DateTime fromDate = TCEDataViewModel.DateRangeFilter.From.Value;
				DateTime toDate = TCEDataViewModel.DateRangeFilter.To.Value;
				SetReportDateRangeField(fromDate, toDate);

				base.SetBaseReportFields();

				// The note is shown for every P13Option except combining period 13 with period 12.
				SetPeriod13AsteriskNote(TCEDataViewModel.P13Option != Period13Options.Include_combine_with_Period12);
			}
		}

		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var extDataModel = dataModel as RFTaxCodeExceptionsDataModel;

			if (extDataModel == null)
				return false;

			// Any row of this model type enables drilldown on any non-blank column name, and other
			// row types never do.
			return !columnName.IsBlank();
		}

		/// <summary>
		/// Handles the Drilldown
		/// </summary>
		/// <param name="drillDownArgs">Drilldown args for the custom event</param>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			string columnName = string.Empty;
			RFTaxCodeExceptionsDataModel reportDataModel;

			if (!GetDrilldownCellDetails<RFTaxCodeExceptionsDataModel>(drillDownArgs, out columnName, out reportDataModel))
				return;

			// The column name is not used here, so every enabled cell opens the same business
			// event.
			RFDataViewModelFactory.ShowBusinessEventUIView(reportDataModel.EventId);
		}
		#endregion
	}
}
