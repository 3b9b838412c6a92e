/*
 * Code-behind for the job transactions report. It sets the date range and the period 13 note in
 * the header. Clicking a data cell opens the business event. Clicking a job group header or footer
 * opens a general ledger detail window filtered by job and date range; in consolidated mode it
 * searches the job and below with no job ID. HideJobGroupFooter sets each footer text block's
 * visibility when that block loads. The converter turns a bool into a collapsed or visible state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using DataModelsService = VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Views.Jobs
{
	public partial class JobTransactionsView
	{
		private JobTransactionsDataViewModel JobTransactionsDataViewModel => DataViewModel as JobTransactionsDataViewModel;

		/// <summary>
		/// True when any one of four conditions holds. For example, a non-consolidated General
		/// journal report without balance-sheet accounts or last-year transactions returns false,
		/// so the footer is shown.
		/// </summary>
		public bool HideJobGroupFooter => JobTransactionsDataViewModel.IsConsolidated || JobTransactionsDataViewModel.FilterPropertyProvider.JournalType != SourceJournalTypes.General || JobTransactionsDataViewModel.IncludeBalanceSheetAccounts || JobTransactionsDataViewModel.IncludeLastYearTransactions;

		public JobTransactionsView()
		{
			InitializeComponent();
		}

		protected override void SetBaseReportFields()
		{
			if (JobTransactionsDataViewModel == null)
			{
				return;
			}

			// A missing start or end date falls back to today's date.
			SetReportDateRangeField(JobTransactionsDataViewModel.StartDate ?? DateTime.Today, JobTransactionsDataViewModel.EndDate ?? DateTime.Today);
			// The period 13 note is shown for every option except Exclude.
			SetPeriod13Note(JobTransactionsDataViewModel.P13Option != Period13Options.Exclude);
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// A data record click opens the business event for the row, but only if the cell
			// passes IsCellDrilldownEnable.
			if (drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFJobTransactionsDataModel model;
				string columnName;

				if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out model))
				{
					return;
				}

				if (!IsCellDrilldownEnable(columnName, model))
				{
					return;
				}

				App.RFDataViewModelFactory.ShowBusinessEventUIView(model.BusEventId);
				return;
			}

			if (drillDownArgs is ReportGroupHeaderDrilldownEventArgs || drillDownArgs is ReportGroupFooterDrilldownEventArgs)
			{
				RFJobGroupDataModel groupModel;
				if (drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
				{
					var args = (ReportGroupHeaderDrilldownEventArgs)drillDownArgs;

					// Header clicks are ignored unless the grouped item is a job group model.
					if (!(args.GroupByItem is RFJobGroupDataModel))
					{
						return;
					}

					groupModel = (RFJobGroupDataModel)args.GroupByItem;
				}
				else
				{
					var args = (ReportGroupFooterDrilldownEventArgs)drillDownArgs;

					// Footer senders of other types skip these two checks and go straight to
					// GetDrilldownGroupFooter.
					if (args.Sender is FooterItem && !((FooterItem)args.Sender).IsDrillDownEnabled)
					{
						return;
					}

					if (args.Sender is RFTextBlock && !((RFTextBlock)args.Sender).IsDrillDownEnabled)
					{
						return;
					}
					
					if (!GetDrilldownGroupFooter(drillDownArgs, out groupModel))
					{
						return;
					}
				}

				// In consolidated mode JobID is null and the search type is JobAndBelow. Otherwise
				// the search is limited to the clicked group's RecordId.
				var viewModel = new FindTransactionsSearchFilter
				{
					JobSearchType = JobTransactionsDataViewModel.IsConsolidated ? JobSearchTypes.JobAndBelow : JobSearchTypes.Current,
					JobID = JobTransactionsDataViewModel.IsConsolidated ? null : (int?)groupModel.RecordId,
					FromDate = JobTransactionsDataViewModel.StartDate,
					ToDate = JobTransactionsDataViewModel.EndDate
				};

				// The same RecordId is passed both as the window key and, when not consolidated,
				// inside the filter.
				DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.GeneralLedgerDetail, typeof(RFJobGroupDataModel), groupModel.RecordId, EditMode.Default, viewModel, FindTransactionsType.Job);
			}
		}

		/// <summary>
		/// Any column not listed, or a row that is not RFJobTransactionsDataModel, returns false.
		/// Most columns need a non-empty value, and the billing address columns also need
		/// BillingAddress to be non-null.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var model = dataModel as RFJobTransactionsDataModel;

			if (model != null)
			{
				switch (columnName)
				{
					case "EventId":
						return !String.IsNullOrEmpty(model.EventId);
					case "Memo":
						return !String.IsNullOrEmpty(model.Memo);
					case "DebitString":
						return !String.IsNullOrEmpty(model.DebitString);
					case "CreditString":
						return !String.IsNullOrEmpty(model.CreditString);
					case "FormattedAccountNumber":
						return !String.IsNullOrEmpty(model.FormattedAccountNumber);
					case "AccountName":
						return !String.IsNullOrEmpty(model.AccountName);
					case "Salesperson":
						return !String.IsNullOrEmpty(model.Salesperson);
					case "Comments":
						return !String.IsNullOrEmpty(model.Comments);
					case "PromisedDate":
						return model.PromisedDate != null;
					case "DueDate":
						return model.DueDate != null;
					case "TheirInvPoNo":
						return !String.IsNullOrEmpty(model.TheirInvPoNo);
					case "Terms":
						return !String.IsNullOrEmpty(model.Terms);
					case "CustomerName":
						return !String.IsNullOrEmpty(model.CustomerName);
					case "ShipVia":
						return !String.IsNullOrEmpty(model.ShipVia);
					case "CategoryNumber":
						return !String.IsNullOrEmpty(model.CategoryNumber);
					case "CategoryName":
						return !String.IsNullOrEmpty(model.CategoryName);
					case "ShippingAddress":
						return !String.IsNullOrEmpty(model.ShippingAddress);
					case "BillingAddress.Address":
						return model.BillingAddress != null && !String.IsNullOrEmpty(model.BillingAddress.Address);
					case "BillingAddress.Phone1":
						return model.BillingAddress != null && !String.IsNullOrEmpty(model.BillingAddress.Phone1);
					case "BillingAddress.Fax":
						return model.BillingAddress != null && !String.IsNullOrEmpty(model.BillingAddress.Fax);
					case "Notes":
						return !String.IsNullOrEmpty(model.Notes);
                    case "CurrencyCode":
                        return !String.IsNullOrEmpty(model.CurrencyCode);
					// These two columns always allow drill-down whenever the row model matches.
					case "JournalType":
					case "DateOccurred":
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Visibility is set once, when each text block loads, from the current value of
		/// HideJobGroupFooter.
		/// </summary>
		private void OnTextBlockLoaded(object sender, RoutedEventArgs e)
		{
			((TextBlock)sender).Visibility = HideJobGroupFooter ? Visibility.Collapsed : Visibility.Visible;
		}
	}


	public class JobGroupHeaderVisibleConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// true gives Collapsed and false gives Visible. Any non-bool value, including null,
			// also gives Collapsed.
			return value is bool ? (bool) value ? Visibility.Collapsed : Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The converter works one way only, so a two-way binding that writes back will throw.
			throw new NotSupportedException();
		}
	}
}
