/*
 * Sets up and handles an invoice-basis tax code exceptions report view. SetBaseReportFields writes
 * the filter's date range before calling the base. IsCellDrilldownEnable allows a drilldown only
 * on known columns whose value is present. OnReportDrilldown checks that value again and picks a
 * sales or purchase window from JournalType. It then uses the row's Status to choose an entity
 * type, so a completed event, an order and a quote each open in a different window.
 */
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GstSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System;

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
	public partial class TaxCodeExceptionsInvoiceView : ReportView
	{
		/// <summary>
		/// Null when DataViewModel is unset or of another type, and SetBaseReportFields skips all
		/// work in that case.
		/// </summary>
		TaxCodeExceptionsInvoiceDataViewModel TCEDataViewModel
		{
			get { return (this.DataViewModel as TaxCodeExceptionsInvoiceDataViewModel); }
		}

		public TaxCodeExceptionsInvoiceView()
		{
			InitializeComponent();
		}

		#region Report Overrides
		protected override void SetBaseReportFields()
		{
			if (TCEDataViewModel != null)
			{
				// Both ends of the range are read through Value, so From and To must hold values
				// at this point.
				DateTime fromDate = TCEDataViewModel.DateRangeFilter.From.Value;
				DateTime toDate = TCEDataViewModel.DateRangeFilter.To.Value;
				SetReportDateRangeField(fromDate, toDate);

				base.SetBaseReportFields();
			}
		}

		/// <summary>
		/// Only rows of the invoice model type can drill down. Each listed column is enabled only
		/// when its value is non-null and non-empty, and unlisted columns are disabled. For
		/// example, a row with a null Memo gets no drilldown on the Memo cell.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var extDataModel = dataModel as RFTaxCodeExceptionsInvoiceDataModel;

			if (extDataModel == null)
				return false;

			switch (columnName)
			{
				case "Date":
					return (extDataModel.Date != null ? true : false);
				case "IdNumber":
					return !string.IsNullOrEmpty(extDataModel.IdNumber);
				case "Name":
					return !string.IsNullOrEmpty(extDataModel.Name);
				case "AccountName":
					return !string.IsNullOrEmpty(extDataModel.AccountName);
				case "DefaultCode":
					return !string.IsNullOrEmpty(extDataModel.DefaultCode);
				case "EnteredCode":
					return !string.IsNullOrEmpty(extDataModel.EnteredCode);
				case "AmountString":
					return !string.IsNullOrEmpty(extDataModel.AmountString);
				case "StatusText":
					return !string.IsNullOrEmpty(extDataModel.StatusText);
				case "Memo":
					return !string.IsNullOrEmpty(extDataModel.Memo);
				case "ReferenceForCard":
					return !string.IsNullOrEmpty(extDataModel.ReferenceForCard);
				case "AccountNumber":
					return !string.IsNullOrEmpty(extDataModel.AccountNumber);
				case "ABN":
					return !string.IsNullOrEmpty(extDataModel.ABN);
				case "ABN_Branch":
					return !string.IsNullOrEmpty(extDataModel.ABN_Branch);
				case "GST_ID":
					return !string.IsNullOrEmpty(extDataModel.GST_ID);
				case "Source":
					return !string.IsNullOrEmpty(extDataModel.Source);
				default:
					return false;
			}

		}

		/// <summary>
		/// Handles the Drilldown
		/// </summary>
		/// <param name="drillDownArgs">Drilldown args for the custom event</param>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			string columnName = string.Empty;
			RFTaxCodeExceptionsInvoiceDataModel reportDataModel;

			if (!GetDrilldownCellDetails<RFTaxCodeExceptionsInvoiceDataModel>(drillDownArgs, out columnName, out reportDataModel))
				return;
			
			// The row's EventId is the ID for every window this method opens. The parameter array
			// stays null and is passed as is.
			var drilldownID = reportDataModel.EventId;
			var drilldownType = UIViewType.None;
			var drilldownEntity = (Type)null;
			var drilldownParameters = (object[])null;

			// The emptiness checks are repeated here, and a cell whose value is empty returns
			// without opening anything. Date and unlisted columns go straight on to the window
			// choice.
			switch (columnName)
			{
				case "Date":
					var invDate = reportDataModel.Date;
					break;
				case "IdNumber":
					if (string.IsNullOrEmpty(reportDataModel.IdNumber))
						return;
					break;
				case "Name":
					if (string.IsNullOrEmpty(reportDataModel.Name))
						return;
					break;
				case "AccountName":
					if (string.IsNullOrEmpty(reportDataModel.AccountName))
						return;
					break;
				case "DefaultCode":
					if (string.IsNullOrEmpty(reportDataModel.DefaultCode))
						return;
					break;
				case "EnteredCode":
					if (string.IsNullOrEmpty(reportDataModel.EnteredCode))
						return;
					break;
				case "AmountString":
					if (string.IsNullOrEmpty(reportDataModel.AmountString))
						return;
					break;
				case "StatusText":
					if (string.IsNullOrEmpty(reportDataModel.StatusText))
						return;
					break;
				case "Memo":
					if (string.IsNullOrEmpty(reportDataModel.Memo))
						return;
					break;
				case "ReferenceForCard":
					if (string.IsNullOrEmpty(reportDataModel.ReferenceForCard))
						return;
					break;
				case "AccountNumber":
					if (string.IsNullOrEmpty(reportDataModel.AccountNumber))
						return;
					break;
				case "ABN":
					if (string.IsNullOrEmpty(reportDataModel.ABN))
						return;
					break;
				case "ABN_Branch":
					if (string.IsNullOrEmpty(reportDataModel.ABN_Branch))
						return;
					break;
				case "GST_ID":
					if (string.IsNullOrEmpty(reportDataModel.GST_ID))
						return;
					break;
				case "Source":
					if (string.IsNullOrEmpty(reportDataModel.Source))
						return;
					break;

				default: break;
			}

			// A JournalType of 1 selects the sales entry view and sale entities. Any other value,
			// including 0, falls to the purchase side.
			if (reportDataModel.JournalType == 1)
			{
				drilldownType = UIViewType.SalesEntry;
				// Complete, Incomplete and Recurring map to the event interface, Invoice maps to
				// the order and Quote maps to the quote. Any other status leaves drilldownEntity
				// null.
				switch (reportDataModel.Status)
				{
					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Complete:
					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Incomplete:
					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Recurring:
						drilldownEntity = typeof(ISaleEvent);
						break;

					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Invoice:
						drilldownEntity = typeof(ISaleOrder);
						break;

					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Quote:
						drilldownEntity = typeof(ISaleQuote);
						break;

					default: break;

				}

			}
			else
			{
				drilldownType = UIViewType.PurchaseEntry;
				switch (reportDataModel.Status)
				{
					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Complete:
					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Incomplete:
					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Recurring:
						drilldownEntity = typeof(IPurchaseEvent);
						break;

					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Invoice:
						drilldownEntity = typeof(IPurchaseOrder);
						break;

					case global::VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common.SalePurchaseReportStatus.Quote:
						drilldownEntity = typeof(IPurchaseQuote);
						break;
					default: break;
				}

			}

			// Event entities open through the business event view by EventId. Orders, quotes and a
			// null entity go to ShowUIWindow in view mode. For example, JournalType 2 with Status
			// Quote yields PurchaseEntry and IPurchaseQuote, and opens through ShowUIWindow.
			if (drilldownEntity == typeof(ISaleEvent) || drilldownEntity == typeof(IPurchaseEvent))
				VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(reportDataModel.EventId);
			else
				RFDataViewModelFactory.ShowUIWindow(drilldownType, drilldownEntity, drilldownID, EditMode.View, drilldownParameters);

		}
		#endregion
	}
}
