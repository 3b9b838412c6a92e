/*
 * Code-behind for a WPF report view that shows a profit and loss accrual grid, formats its rows
 * and group footers, and opens detail windows when a cell is drilled into. The constructor wires
 * row-loading and footer calculation handlers to the named XAML elements. Row loading and print
 * preview apply the same hide rule from ProfitAndLossHelper, then style subtotals. Footer handlers
 * read profit totals from the data view model and format them using a rounding flag that is cached
 * when the view model's filters change. Drilldown opens either the account editor or a transaction
 * search, depending on the clicked column and the fiscal year type.
 */
#region Using Directives
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.Views;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;
using VALNEVIK.Huxley.RF.Reports.Utils;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using VALNEVIK.Huxley.UI.Model.Facades.FindTransactions;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Entities;
#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	/// <summary>
	/// Interaction logic for ProfitAndLossAccrualView.xaml
	/// </summary>
	public partial class ProfitAndLossAccrualView : ReportView
	{
		/// <summary>
		/// Casts DataViewModel with "as", so this is null when no view model is set or when it is
		/// of another type.
		/// </summary>
		private ProfitAndLossAccrualDataViewModel PNLDataViewModel
		{
			get
			{
				return DataViewModel as ProfitAndLossAccrualDataViewModel;
			}
		}

		/// <summary>
		/// Round to whole dollar option
		/// </summary>
		private bool roundToWholeDollar;

		/// <summary>
		/// Constructor
		/// </summary>
		public ProfitAndLossAccrualView()
		{
			// InitializeComponent must run first because it creates ReportDataListView,
			// ProfitTextFooter and ProfitFooter, which the next lines subscribe to.
			InitializeComponent();

			this.ReportDataListView.LoadingRow += this.ReportDataListView_LoadingRow;
			this.ProfitTextFooter.Calc += this.ProfitTextFooter_Calc;
			this.ProfitFooter.Calc += this.ProfitFooter_Calc;
		}

		/// <summary>
		/// Loading Row Event 
		/// </summary>        
		private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
		{
			// Rows bound to any other item type are left exactly as the grid drew them.
			RFProfitAndLossAccrualDataModel dataItem = e.Row.Item as RFProfitAndLossAccrualDataModel;

			if (dataItem == null)
			{
				return;
			}

			// auto handle hide header and footer
			if (ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(this.PNLDataViewModel, dataItem))
			{
				// Returning here means a hidden row never gets a subtotal line or a group gap.
				e.Row.Visibility = Visibility.Collapsed;
				return;
			}

			// The subtotal check runs before the level check, so a level-1 subtotal row gets the
			// subtotal line and no group gap.
			if (dataItem is ISubTotal)
			{
				StyleHelper.Instance.DrawSubTotalLine(e.Row, dataItem.Level);
			}
			else if (dataItem.Level == 1)
			{
				StyleHelper.Instance.InsertGroupGap(e.Row);
			}
		}

		/// <summary>
		/// This event is raised by the report container eg:PrintPreview before a datamodel is printed (which can be further processed by the report before printing).
		/// </summary>
		public override void OnReportDataItemPrinting(PrintingReportItemEventArgs pe)
		{
			// Only data items are processed. The hide rule matches the one used in
			// ReportDataListView_LoadingRow, so print preview omits the same rows as the grid.
			if (pe.ReportDataItemType == ReportDataItemType.Data)
			{
				RFProfitAndLossAccrualDataModel dataModel = pe.ReportDataItem as RFProfitAndLossAccrualDataModel;

				if (dataModel != null && ProfitAndLossHelper.AutoHandleHideHeaderOrFooter(PNLDataViewModel, dataModel))
				{
					pe.Container.Visibility = Visibility.Collapsed;
					return;
				}

				if (pe.ReportDataItem is RFProfitAndLossAccrualSubTotalModel)
				{
					RFProfitAndLossAccrualSubTotalModel currentDataItem = pe.ReportDataItem as RFProfitAndLossAccrualSubTotalModel;
					// The subtotal line is drawn only when the container is a Border. Unlike the
					// on-screen grid, level-1 rows get no group gap when printed.
					Border printingContainer = pe.Container as Border;
					if (printingContainer != null)
					{
						StyleHelper.Instance.DrawSubTotalBorderLineToPrintPreview(printingContainer, currentDataItem.Level);
					}
				}
			}
		}

		/// <summary>
		/// Calc Event - ProfitText
		/// </summary>        
		private void ProfitTextFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// With no group, CalculationOutput is left unchanged.
			if (e.Group == null)
			{
				return;
			}

			// The group's Name is cast to ProfitAndLossType. Any other value falls through to
			// default and sets no label.
			switch ((ProfitAndLossType)e.Group.Name)
			{
				case ProfitAndLossType.GrossProfit:
					e.CalculationOutput = "Gross Profit";
					break;
				case ProfitAndLossType.OperatingProfit:
					e.CalculationOutput = "Operating Profit";
					break;
				case ProfitAndLossType.NetProfit:
					e.CalculationOutput = "Net Profit/(Loss)";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Calc Event - Profit
		/// </summary>        
		private void ProfitFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
			{
				return;
			}

			// auto handle hide footer
			if (ProfitAndLossHelper.AutoHandleHideFooterGroup(this.PNLDataViewModel, e))
			{
				// When the helper hides this footer group, no amount is written.
				return;
			}

			switch ((ProfitAndLossType)e.Group.Name)
			{
				case ProfitAndLossType.GrossProfit:
					// Uses roundToWholeDollar as cached by the last DataFiltersChanged event. It
					// stays false until that event first fires.
					e.CalculationOutput = PNLDataViewModel.GrossProfit.FormatCurrency(roundToWholeDollar);
					break;
				case ProfitAndLossType.OperatingProfit:
					e.CalculationOutput = PNLDataViewModel.OperatingProfit.FormatCurrency(roundToWholeDollar);
					break;
				case ProfitAndLossType.NetProfit:
					e.CalculationOutput = PNLDataViewModel.NetProfit.FormatCurrency(roundToWholeDollar);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Occurs when the <see cref="P:System.Windows.FrameworkElement.DataContext"/> property changes.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.DependencyPropertyChangedEventArgs"/> that contains the event data.</param>
		protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
		{
			// The base handler runs first. The handler added below then keeps the rounding flag in
			// step with the view model's filter properties.
			base.OnViewDataContextChanged(e);

			this.PNLDataViewModel.DataFiltersChanged += (sender, fe) =>
				{
					// The value is cached here so the footer Calc handlers can read a plain field
					// instead of the filter properties.
					this.roundToWholeDollar = this.PNLDataViewModel.DataViewProperties.RoundToWholeDollar;
				};
		}

		#region Drilldown

		/// <summary>
		/// If cell drilldown is enabled, you can intercept the cell drilldown event by overriding this method.
		/// This is called by the base class.
		/// </summary>
		/// <param name="drillDownArgs">Contains arguments associated with cell drilldown</param>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// The helper supplies the clicked column name and the row model, and only accepts
			// header and detail accounts. When it returns false, nothing opens.
			RFProfitAndLossAccrualDataModel selectedDataModel = null;
			string columnName = string.Empty;
			if (!ProfitAndLossHelper.GetDrilldownCellDetails(this, drillDownArgs, AcceptableType.HeaderAccount | AcceptableType.DetailAccount, out columnName, out selectedDataModel))
			{
				return;
			}

			UIViewType viewType = UIViewType.None;
			object[] parameters = null;

			// The account name column opens the account editor with no extra parameters, for
			// header rows as well as detail rows.
			if (columnName == nameof(RFProfitAndLossAccrualDataModel.PaddedAccountName))
			{
				viewType = UIViewType.Account_AccountViewEditor;
			}
			else if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level4Balance) ||
						columnName == nameof(RFProfitAndLossAccrualDataModel.Level3Balance) ||
						columnName == nameof(RFProfitAndLossAccrualDataModel.Level2Balance) ||
						columnName == nameof(RFProfitAndLossAccrualDataModel.Level1Balance))
			{
				// Header rows have no balance drilldown. Balances are strings, so an empty or null
				// string means the cell has nothing to drill into.
				if (selectedDataModel.IsHeader)
				{
					return;
				}

				// if the value is empty, don't drilldown
				if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level4Balance) && string.IsNullOrEmpty(selectedDataModel.Level4Balance))
				{
					return;
				}
				if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level3Balance) && string.IsNullOrEmpty(selectedDataModel.Level3Balance))
				{
					return;
				}
				if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level2Balance) && string.IsNullOrEmpty(selectedDataModel.Level2Balance))
				{
					return;
				}
				if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level1Balance) && string.IsNullOrEmpty(selectedDataModel.Level1Balance))
				{
					return;
				}

				// For the last fiscal year, the account editor opens on its Summary detail.
				// Otherwise a transaction search opens, filtered to this account and the view
				// model's StartDate to EndDate range.
				if (PNLDataViewModel != null && PNLDataViewModel.FiscalYearType == FinancialYearTypes.LastYear)
				{
					viewType = UIViewType.Account_AccountViewEditor;
					parameters = new object[] { AccountDetailType.Summary };
				}
				else
				{
					viewType = UIViewType.FindTransactions;
					FindTransactionsSearchFilter filter = new FindTransactionsSearchFilter();
					filter.AccountID = selectedDataModel.Id;
					filter.FromDate = PNLDataViewModel.StartDate;
					filter.ToDate = PNLDataViewModel.EndDate;
					parameters = new object[] { filter, FindTransactionsType.Account };
				}
			}
			else
			{
				// Any other column has no drilldown.
				return;
			}

			// open detail
			RFDataViewModelFactory.ShowUIWindow(viewType, typeof(IAccount), selectedDataModel.Id, EditMode.View, parameters);
		}

		/// <summary>
		/// This method helps to determine whether a particular cell in the ProfitAndLossAccrualView Report is drilldownable 
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, System.Object dataModel)
		{
			// Applies the same column and empty-balance rules as OnReportDrilldown, and also
			// rejects subtotal rows. For example, a non-header row with Level2Balance "1,200.00"
			// is drillable in the Level2Balance column, but a null or empty Level3Balance makes
			// that cell non-drillable.
			RFProfitAndLossAccrualDataModel profitlossDataItem = dataModel as RFProfitAndLossAccrualDataModel;

			bool isDrilldownCell = false;

			if (profitlossDataItem == null || profitlossDataItem is ISubTotal)
			{
				// protection
				isDrilldownCell = false;
			}
			else if (columnName == nameof(RFProfitAndLossAccrualDataModel.PaddedAccountName))
			{
				isDrilldownCell = true;
			}
			else if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level4Balance) && !profitlossDataItem.IsHeader && !string.IsNullOrEmpty(profitlossDataItem.Level4Balance))
			{
				isDrilldownCell = true;
			}
			else if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level3Balance) && !profitlossDataItem.IsHeader && !string.IsNullOrEmpty(profitlossDataItem.Level3Balance))
			{
				isDrilldownCell = true;
			}
			else if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level2Balance) && !profitlossDataItem.IsHeader && !string.IsNullOrEmpty(profitlossDataItem.Level2Balance))
			{
				isDrilldownCell = true;
			}
			else if (columnName == nameof(RFProfitAndLossAccrualDataModel.Level1Balance) && !profitlossDataItem.IsHeader && !string.IsNullOrEmpty(profitlossDataItem.Level1Balance))
			{
				isDrilldownCell = true;
			}

			return isDrilldownCell;
		}

		#endregion Drilldown

		#region Report Header and Footer

		/// <summary>
		/// Sets the report title fields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			// With no view model, the date range and Period 13 note are not set.
			if (this.PNLDataViewModel != null)
			{
				SetReportDateRangeField(this.PNLDataViewModel.fromDate, this.PNLDataViewModel.toDate);
				// The Period 13 note is shown for every option other than TotalOnly.
				SetPeriod13Note(this.PNLDataViewModel.SelectedPeriod13Option != Period13Options.TotalOnly);
			}
		}

		#endregion Report Header and Footer

		/// <summary>
		/// Page separation is handled entirely by the shared ProfitAndLossHelper.
		/// </summary>
		private void OnPreSeparatePages(object sender, PreSeparatePagesRoutedEventArgs e)
		{
			ProfitAndLossHelper.OnPreSeparatePages(e);			
		}
	}
}
