/*
 * Code-behind for an account detail report. It relabels the tax code column from localised text,
 * sums the current balances of non-header rows into a group footer, and shows or hides group
 * footers from the report's subtotal setting. It also turns cell clicks into read-only windows.
 * IsCellDrilldownEnable and OnReportDrilldown test the same column names with the same
 * empty-value, header-row and tax-code checks, so the cells offered for drilldown are the ones
 * that open something; a change to one switch needs the matching change in the other.
 * SetBaseReportFields fills the report date and period 13 note from the view model's AsOf and
 * P13Option.
 */
using System.Windows;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	public partial class AccountDetailListView : VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView
	{
		/// <summary>
		/// Uses an `as` cast, so this is null when the base view model is missing or of another
		/// type; SetBaseReportFields and the CurrentBalance drilldown check for null before using
		/// it.
		/// </summary>
		protected VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.AccountDetailDataViewModel DataViewModel
		{
			get
			{
				return base.DataViewModel as VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.AccountDetailDataViewModel;
			}
		}
		public AccountDetailListView()
		{
			this.InitializeComponent();
			// The header is replaced only when the lookup returns a non-empty string; otherwise
			// the header defined in XAML stays.
			string str = VALNEVIK.Huxley.RF.Resources.Utilities.RFLocalisationUtil.GetRFLocalisedText("Report_TaxCodeList_Column_TaxCode_Text");
			if (!string.IsNullOrEmpty(str))
			{
				this.colTaxCode.Header = str;
			}
			this.footer2.Calc += new VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventHandler(this.footer2_Calc);
		}
		private void footer2_Calc(object sender, VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.GroupFooterTextCalcEventArgs e)
		{
			// Stays zero when there is no group, so the footer then shows a zero amount in
			// currency format.
			decimal result = 0m;
			if (e.Group != null)
			{
				// The foreach casts every item, so a group holding any other type throws
				// InvalidCastException; header rows are skipped, so rows of 100 and 250 under one
				// header give 350.
				foreach (VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.RFAccountSummaryDataModel acctModel in e.Group.Items)
				{
					if (!acctModel.IsHeader)
					{
						result += acctModel.CurrentBalance;
					}
				}
			}
			// The "c" format uses the current culture's currency symbol and decimals.
			e.CalculationOutput = result.ToString("c");
		}
		protected override void OnViewDataContextChanged(System.Windows.DependencyPropertyChangedEventArgs e)
		{
			base.OnViewDataContextChanged(e);
			VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.AccountDetailReportDataViewProperties reportDataViewProperties = this.DataViewModel.ReportDataViewProperties as VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.AccountDetailReportDataViewProperties;
			if (reportDataViewProperties != null)
			{
				// Despite its name, this holds ShowSubTotals: true makes every group footer
				// Visible and false collapses them.
				bool pagePerGroup = reportDataViewProperties.ShowSubTotals;
				foreach (VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportGroup g in base.Groups)
				{
					g.GroupFooterVisiblity = (pagePerGroup ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
				}
				// Reached only when the properties cast succeeds, after every group's footer
				// visibility has been set.
				base.UpdateGroupStyles(false);
			}
		}
		internal override void OnReportDrilldown(VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDrilldownEventArgs drillDownArgs)
		{
			// Only data-record clicks carrying record details are handled; every other drilldown
			// type does nothing here.
			if (drillDownArgs.DrilldownType == VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.DrilldownType.DataRecord && drillDownArgs is VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents.ReportDataRecordDrilldownEventArgs)
			{
				VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.RFAccountSummaryDataModel drilledDownModel = null;
				string drilledDownColumn = string.Empty;
				// Supplies the clicked column name and row; when it fails, no window opens.
				if (!this.GetDrilldownCellDetails<VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.RFAccountSummaryDataModel>(drillDownArgs, out drilledDownColumn, out drilledDownModel))
				{
					return;
				}
				// These defaults (account interface, row Id) hold for every branch except the tax
				// code branch, which replaces both.
				UIViewType viewType = default(UIViewType);
				System.Type interfaceType = typeof(IAccount);
				int dataModelId = drilledDownModel.Id;
				object[] extraWindowParameters = null;
				// Column groups choose the account window and the detail section it opens on, or a
				// tax code or transaction search. A column whose value is empty returns without
				// opening anything, matching IsCellDrilldownEnable.
				switch (drilledDownColumn)
				{
				case "FormattedAccountNumber":
				case "AccountName":
				case "AccountTypeText2":
				case "IsCreditText":
				case "IsHeaderText":
				case "Level":
				case "StatusText":
					viewType = UIViewType.Account;
					extraWindowParameters = new object[]
					{
						AccountDetailType.DetailView1
					};
					break;
				case "ClassificationForStatementOfCashFlowText":
				case "AccountDescription":
				case "AccountantLinkCode":
					// The three columns share one case label, so each check compares the column
					// name first and tests only that column's own field.
					if (drilledDownColumn == "ClassificationForStatementOfCashFlowText" && string.IsNullOrEmpty(drilledDownModel.ClassificationForStatementOfCashFlowText))
					{
						return;
					}
					if (drilledDownColumn == "AccountDescription" && string.IsNullOrEmpty(drilledDownModel.AccountDescription))
					{
						return;
					}
					if (drilledDownColumn == "AccountantLinkCode" && string.IsNullOrEmpty(drilledDownModel.AccountantLinkCode))
					{
						return;
					}
					viewType = UIViewType.Account;
					extraWindowParameters = new object[]
					{
						AccountDetailType.DetailView2
					};
					break;
				case "BankNumber":
				case "CompanyTradingName":
				case "BankAccountNumber":
				case "DirectEntryUserId":
				case "BankAccountName":
				case "BankCode":
					if (drilledDownColumn == "BankNumber" && string.IsNullOrEmpty(drilledDownModel.BankNumber))
					{
						return;
					}
					if (drilledDownColumn == "BankAccountNumber" && string.IsNullOrEmpty(drilledDownModel.BankAccountNumber))
					{
						return;
					}
					if (drilledDownColumn == "BankAccountName" && string.IsNullOrEmpty(drilledDownModel.BankAccountName))
					{
						return;
					}
					if (drilledDownColumn == "CompanyTradingName" && string.IsNullOrEmpty(drilledDownModel.CompanyTradingName))
					{
						return;
					}
					if (drilledDownColumn == "BankCode" && string.IsNullOrEmpty(drilledDownModel.BankCode))
					{
						return;
					}
					if (drilledDownColumn == "DirectEntryUserId" && string.IsNullOrEmpty(drilledDownModel.DirectEntryUserId))
					{
						return;
					}
					viewType = UIViewType.Account;
					extraWindowParameters = new object[]
					{
						AccountDetailType.DetailView3
					};
					break;
				case "TaxCode":
				case "TaxDescription":
					// Rows without a tax code must stop here because TaxCodeId.Value would throw;
					// header rows stop here as well.
					if (drilledDownModel.IsHeader || !drilledDownModel.TaxCodeId.HasValue)
					{
						return;
					}
					// Opens the row's tax code rather than the account, so both the interface type
					// and the id change.
					viewType = UIViewType.TaxCode;
					interfaceType = typeof(ITaxCode);
					dataModelId = drilledDownModel.TaxCodeId.Value;
					break;
				case "CurrentBalance":
				{
					// Header rows and current-year-earnings rows have no transaction search.
					if (drilledDownModel.IsHeader || drilledDownModel.IsCurrentYearEarning)
					{
						return;
					}
					viewType = UIViewType.FindTransactions;
					FindTransactionsSearchFilter facadeSearchFilter = new FindTransactionsSearchFilter();
					facadeSearchFilter.AccountID = new int?(drilledDownModel.Id);
					// The search spans the current financial year for this account.
					facadeSearchFilter.FromDate = new System.DateTime?(VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate);
					facadeSearchFilter.ToDate = new System.DateTime?(VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.CurrentFinancialYearEndDate);
					// ToDate is narrowed to AsOf only when AsOf falls on or after the year start
					// and strictly before the year end. An AsOf in mid-year ends the search at
					// AsOf; an AsOf equal to the year end, or outside the year, keeps the full
					// year.
					if (this.DataViewModel != null && this.DataViewModel.AsOf.HasValue && VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.CurrentFinancialYearStartDate <= this.DataViewModel.AsOf.Value && VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.CurrentFinancialYearEndDate > this.DataViewModel.AsOf.Value)
					{
						facadeSearchFilter.ToDate = this.DataViewModel.AsOf;
					}
					extraWindowParameters = new object[]
					{
						facadeSearchFilter,
						FindTransactionsType.Account
					};
					break;
				}
				// Columns not listed, such as unknown names, open nothing.
				default:
					return;
				}
				// Every branch that reaches here opens its window in read mode.
				VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, interfaceType, dataModelId, EditMode.Read, extraWindowParameters);
			}
		}
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			// Rows of any other type, and any column not listed, are never drillable.
			VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.RFAccountSummaryDataModel account = dataModel as VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.RFAccountSummaryDataModel;
			if (account != null)
			{
				switch (columnName)
				{
				case "FormattedAccountNumber":
				case "AccountName":
				case "AccountTypeText2":
				case "IsCreditText":
				case "IsHeaderText":
				case "Level":
				case "StatusText":
					return true;
				case "ClassificationForStatementOfCashFlowText":
					return !string.IsNullOrEmpty(account.ClassificationForStatementOfCashFlowText);
				case "AccountDescription":
					return !string.IsNullOrEmpty(account.AccountDescription);
				case "AccountantLinkCode":
					return !string.IsNullOrEmpty(account.AccountantLinkCode);
				case "BankNumber":
					return !string.IsNullOrEmpty(account.BankNumber);
				case "BankAccountNumber":
					return !string.IsNullOrEmpty(account.BankAccountNumber);
				case "BankAccountName":
					return !string.IsNullOrEmpty(account.BankAccountName);
				case "CompanyTradingName":
					return !string.IsNullOrEmpty(account.CompanyTradingName);
				case "BankCode":
					return !string.IsNullOrEmpty(account.BankCode);
				case "DirectEntryUserId":
					return !string.IsNullOrEmpty(account.DirectEntryUserId);
				case "TaxCode":
				case "TaxDescription":
					// Mirrors the tax code branch of OnReportDrilldown, which would otherwise
					// reach TaxCodeId.Value with no value.
					return !account.IsHeader && account.TaxCodeId != null;
				case "CurrentBalance":
					return !account.IsHeader && !account.IsCurrentYearEarning;
				}
				return false;
			}
			return false;
		}
		protected override void SetBaseReportFields()
		{
			// Without an AsOf value, neither the report date nor the period 13 note is set.
			if (this.DataViewModel != null && this.DataViewModel.AsOf.HasValue)
			{
				base.SetReportDateField(this.DataViewModel.AsOf.Value);
				// The note is shown for every P13Option except Disable.
				base.SetPeriod13Note(this.DataViewModel.P13Option != VALNEVIK.Huxley.API.Enums.Period13Options.Disable);
			}
		}
		public override void OnExportTextRow(VALNEVIK.Huxley.RF.Reports.Documents.Export.TextExportEventArgs args)
		{
			// For group footer rows only, a line is inserted at index 0 and another is appended
			// around the exported text; every other content type is left as this override found
			// it.
			if (args.Type == VALNEVIK.Huxley.RF.Reports.Documents.Export.ContentTypes.GroupFooter)
			{
				args.TextBuilder.InsertLine(0);
				args.TextBuilder.AppendLine();
			}
		}
	}
}
