/*
 * Report view for an account summary list that decides which cells can be drilled into and, on a
 * drilldown, opens the matching read-only window through RFDataViewModelFactory.
 * IsCellDrilldownEnable and OnReportDrilldown apply the same column rules. Account number, name
 * and status cells open the account details. The tax code cell opens the tax code unless the row
 * is a header or has no tax code id. The balance cell opens a find-transactions search unless the
 * row is a header or a current-year-earnings account. On load the account number column follows
 * the data view model's setting, and text export rebuilds each detail row from its visible cells.
 */
using System;
using System.Windows;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	/// <summary>
	/// Interaction logic for AccountListView.xaml
	/// </summary>
	// For convenience, I put a ViewModel with concrete type instead of the IDataViewModel so that
	// we don't have to cast it later on.
	public partial class AccountListView : ReportView
	{
		/// <summary>
		/// Yields null when the base data view model is of another type; OnLoaded reads it without
		/// a null check, so this view expects an AccountSummaryDataViewModel.
		/// </summary>
		private AccountSummaryDataViewModel AccountDataViewModel
		{
			get { return base.DataViewModel as AccountSummaryDataViewModel; }
		}

		#region Constructors
		public AccountListView()
		{
			InitializeComponent();
			// Tax code has been changed to Service Fee Code for New Zealand users. Retrieve the appropriate name.
			string serviceFeeCodeTranslation = RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Column_TaxCode_Text");
			// When the lookup returns null or empty, the column keeps the header set in XAML.
			if (!string.IsNullOrEmpty(serviceFeeCodeTranslation))
			{
				colTaxCode.Header = serviceFeeCodeTranslation;
			}
		}
		#endregion Constructors

		#region Override Methods
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			#region Validation
			// Only data-record drilldowns are handled here; group-header and other drilldown kinds
			// are ignored.
			if (drillDownArgs.DrilldownType != DrilldownType.DataRecord ||
				!(drillDownArgs is ReportDataRecordDrilldownEventArgs))
			{
				return;
			}

			RFAccountSummaryDataModel accountSummaryDataModel = null;
			string drilldownValue = string.Empty;

			// Supplies the clicked column's binding name and the row's data model; the drilldown
			// stops if either cannot be obtained.
			if (!GetDrilldownCellDetails(drillDownArgs, out drilldownValue, out accountSummaryDataModel))
			{
				return;
			}
			#endregion Validation

			UIViewType uiViewType = UIViewType.None;
			int selectedId = accountSummaryDataModel.Id;
			Type type = accountSummaryDataModel.GetType();
			object[] extraParas = null;

			// These strings must match the column names accepted by IsCellDrilldownEnable, or
			// enabled cells would open nothing.
			if (drilldownValue == "PaddedAccountNumber" ||
				drilldownValue == "PaddedAccountName" ||
				drilldownValue == "StatusText")
			{
				uiViewType = UIViewType.Account;
				extraParas = new object[] { AccountDetailType.Details };
			}
			else if (drilldownValue == "TaxCode")
			{
				// Header accounts and accounts with no tax code have nothing to open.
				if (accountSummaryDataModel.IsHeader || !accountSummaryDataModel.TaxCodeId.HasValue)
				{
					return;
				}
				uiViewType = UIViewType.TaxCode;
				// The window shown is the tax code, so the id passed on switches from the account
				// id to the tax code id.
				selectedId = accountSummaryDataModel.TaxCodeId.Value;
			}
			else if (drilldownValue == "CurrentBalance")
			{
				if (accountSummaryDataModel.IsHeader || accountSummaryDataModel.IsCurrentYearEarning)
				{
					return;
				}
				uiViewType = UIViewType.FindTransactions;
				// Searches this account's transactions from the start of the current financial
				// year up to the client's current date.
				var findTransactionsSearchFilter = new Huxley.UI.Model.Facades.FindTransactions.FindTransactionsSearchFilter()
				{
					AccountID = accountSummaryDataModel.Id,
					FromDate = RFDataViewModelFactory.CurrentFinancialYearStartDate,
					ToDate = VALNEVIK.Huxley.Utilities.DateUtility.NowForClient()
				};
				extraParas = new object[] { findTransactionsSearchFilter, FindTransactionsType.Transactions };
			}
			else
			{
				return;
			}

			RFDataViewModelFactory.ShowUIWindow(uiViewType, type, selectedId, EditMode.ReadOnly, extraParas);
		} // End method OnReportDrilldown

		/// <summary>
		/// Returns false for any model that is not an RFAccountSummaryDataModel and for unlisted
		/// columns; header rows reach the break in the tax code and balance cases and so also
		/// return false.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFAccountSummaryDataModel accountSummaryData = dataModel as RFAccountSummaryDataModel;

			if (accountSummaryData != null)
			{
				switch (columnName)
				{
					case "PaddedAccountNumber":
					case "PaddedAccountName":
					case "StatusText":
						return true;
					case "TaxCode":
						if (!accountSummaryData.IsHeader)
						{
							return accountSummaryData.TaxCodeId != null;
						}
						break;
					case "CurrentBalance":
						if (!accountSummaryData.IsHeader)
						{
							return !accountSummaryData.IsCurrentYearEarning;
						}
						break;
					default:
						break;
				}
			}
			return false;
		} // End method IsCellDrilldownEnable
		protected override void OnLoaded(RoutedEventArgs e)
		{
			base.OnLoaded(e);

			// The account number column is collapsed unless the data view model includes account
			// numbers.
			columnAccountNum.Visibility = AccountDataViewModel.IncludeAccountNumbers ? Visibility.Visible : Visibility.Collapsed;
		}

		public override void OnExportTextRow(Huxley.RF.Reports.Documents.Export.TextExportEventArgs args)
		{
			// Only detail rows are rebuilt; other content types keep the text already in the
			// builder.
			if (args.Type == Huxley.RF.Reports.Documents.Export.ContentTypes.Detail)
			{
				args.TextBuilder.Clear();
				foreach (var cell in args.Cells)
				{
					if (cell.Visible)
					{
						// A delimiter goes before every visible cell except the first, so there is
						// no leading or trailing delimiter.
						if (args.TextBuilder.Length > 0)
						{
							args.TextBuilder.AppendDelimited();
						}

						// Leading whitespace is dropped from each cell's content before it is
						// written.
						args.TextBuilder.AppendText(cell.Content.TrimStart());
					}
				}
				args.TextBuilder.AppendLine();
			}
		}
		#endregion Override Methods
	}
}
