/*
 * Displays GST detail records as a grouped report, with group footer totals for sale value,
 * purchase value, tax collected and tax paid. The constructor attaches four footer Calc handlers.
 * Each handler sums its group's records through the recursive Sum and formats the total in the
 * currency of the group's first record. On load, column headers are localised, some columns are
 * disabled depending on the view model type or compliance region, and the view subscribes to tax
 * inclusion changes. Those changes switch the sale or purchase column and its footer between the
 * tax-inclusive and tax-exclusive string properties. Drilldown sends a record cell to its business
 * event and a group header to the tax code editor.
 */
#region Using

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.UI.Model;
using VALNEVIK.Huxley.Utilities.Reflection;
using VALNEVIK.Huxley.UI.Model.UIT;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Configuration;

#endregion

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
	/// <summary>
	/// Interaction logic for GstDetailView.xaml
	/// </summary>
	public partial class GstDetailView : ReportView
	{
		#region Fields

		/// <summary>
		/// Names of the model's display string properties, taken from expressions rather than
		/// literals; OnTaxInclusionChanged chooses one name from each include-tax and exclude-tax
		/// pair.
		/// </summary>
		private static readonly string FieldName_SaleValue = ObjectDescriber.GetName<RFGstDetailDataModel, string>(dm => dm.SaleValueString);
		private static readonly string FieldName_SaleValueExcludeTax = ObjectDescriber.GetName<RFGstDetailDataModel, string>(dm => dm.SaleValueExcludeTaxString);
		private static readonly string FieldName_PurchaseValue = ObjectDescriber.GetName<RFGstDetailDataModel, string>(dm => dm.PurchaseValueString);
		private static readonly string FieldName_PurchaseValueExcludeTax = ObjectDescriber.GetName<RFGstDetailDataModel, string>(dm => dm.PurchaseValueExcludeTaxString);

		#endregion

		#region Constructors

		public GstDetailView()
		{
			InitializeComponent();

			// Attached after InitializeComponent, because the footer fields referenced here are
			// created by it.
			ftrSaleValue.Calc += ftrSaleValue_Calc;
			ftrPurchaseValue.Calc += ftrPurchaseValue_Calc;
			ftrTaxCollected.Calc += ftrTaxCollected_Calc;
			ftrTaxPaid.Calc += ftrTaxPaid_Calc;
		}

		#endregion

		#region Private Methods

		#region Footer Calc Event Handlers

		/// <summary>
		/// Called when calculation the value for the Tax Paid field group footer.
		/// </summary>
		private void ftrTaxPaid_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// A missing or empty group leaves CalculationOutput untouched. The guard also keeps
			// GetCurrency from being reached with a null group.
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			// The key must match one of the names tested in Sum; any other name would add zero for
			// every record.
			decimal totalTaxPaid = Sum(e.Group, "TaxPaid");

			e.CalculationOutput = GetCurrencyDisplay(GetCurrency(e.Group), totalTaxPaid);
		}

		/// <summary>
		/// Called when calculation the value for the GST Collected field group footer.
		/// </summary>
		private void ftrTaxCollected_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			decimal totalTaxCollected = Sum(e.Group, "TaxCollected");

			e.CalculationOutput = GetCurrencyDisplay(GetCurrency(e.Group), totalTaxCollected);
		}

		/// <summary>
		/// Called when calculation the value for the Purchase Value field group footer.
		/// </summary>
		private void ftrPurchaseValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			decimal totalPurchase = Sum(e.Group, "PurchaseValue");

			e.CalculationOutput = GetCurrencyDisplay(GetCurrency(e.Group), totalPurchase);
		}

		/// <summary>
		/// Called when calculation the value for the Sales Value field group footer.
		/// </summary>
		private void ftrSaleValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			decimal totalSales = Sum(e.Group, "SaleValue");

			e.CalculationOutput = GetCurrencyDisplay(GetCurrency(e.Group), totalSales);
		}

		/// <summary>
		/// Walks the group recursively: nested groups add their own sums, records add the field
		/// chosen by fieldName, and items of any other type are skipped. Null values count as zero.
		/// Each record value is rounded to two places before it is added, so the total equals the
		/// sum of the rounded row values. Example: 1.005 + 2.005 becomes 1.01 + 2.01 = 3.02,
		/// whereas rounding the raw total 3.010 would give 3.01.
		/// </summary>
		private decimal Sum(CollectionViewGroup group, string fieldName)
		{
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}

			decimal sumValue = 0;
			foreach (object item in group.Items)
			{
				if (item is CollectionViewGroup)
				{
					sumValue += Sum(item as CollectionViewGroup, fieldName);
				}
				else if (item is RFGstDetailDataModel)
				{
					var drFields = item as RFGstDetailDataModel;

					var itemValue = 0.0m;
					if (fieldName == "SaleValue")
					{
						// The include-tax choice comes from the filter flags, not from the column
						// binding that OnTaxInclusionChanged switches.
						itemValue = GstDataViewModel.FilterProperties.SaleValuesIncludeTax
							? drFields.SaleValue.GetValueOrDefault(decimal.Zero)
							: drFields.SaleValueExcludeTax.GetValueOrDefault(decimal.Zero);
					}
					else if (fieldName == "PurchaseValue")
					{
						itemValue = GstDataViewModel.FilterProperties.PurchaseValuesIncludeTax
							? drFields.PurchaseValue.GetValueOrDefault(decimal.Zero)
							: drFields.PurchaseValueExcludeTax.GetValueOrDefault(decimal.Zero);
					}
					else if (fieldName == "TaxCollected")
					{
						itemValue = drFields.TaxCollected.GetValueOrDefault(decimal.Zero);
					}
					else if (fieldName == "TaxPaid")
					{
						itemValue = drFields.TaxPaid.GetValueOrDefault(decimal.Zero);
					}

					sumValue += Math.Round(itemValue, 2, MidpointRounding.AwayFromZero);
				}
			}

			return sumValue;
		}

		#endregion

		/// <summary>
		/// Runs when the view loads, before the base load logic, so headers and enabled states are
		/// in place first.
		/// </summary>
		protected override void OnLoaded(RoutedEventArgs e)
		{
			// Set localised header titles on columns
			clmSaleValue.Header = GstDataViewModel.Localisation.SaleValues;
			clmPurchaseValue.Header = GstDataViewModel.Localisation.PurchaseValues;
			clmTaxCollected.Header = GstDataViewModel.Localisation.TaxCollected;
			clmTaxPaid.Header = GstDataViewModel.Localisation.TaxPaid;
			clmABN.Header = GstDataViewModel.Localisation.GstABN;
			
			// The source journal column stays enabled only for the cash and accrual detail view
			// models.
			if (!(GstDataViewModel is GstDetailCashDataViewModel) &&
				!(GstDataViewModel is GstDetailAccrualDataViewModel))
			{
				SrcJournalType.IsEnabled = false;
			}

			// The ABN branch column is disabled for every compliance region except Australia.
			if (RFDataViewModelFactory.ProductProfile.ComplianceRegion != ComplianceRegion.Australia)
			{
				clmABNBranch.IsEnabled = false;
			}

			// Without this subscription, the sale and purchase columns would stay bound to their
			// XAML paths when the tax inclusion setting changes.
			GstDataViewModel.TaxInclusionChanged += OnTaxInclusionChanged;

			base.OnLoaded(e);
		}

		/// <summary>
		/// The GroupingLevel group is shown as soon as either tax column is Visible.
		/// </summary>
		public override void OnColumnAdded()
		{
			//When Tax Collected or Tax Paid is visible then Group will be visible
			bool groupVisibility = clmTaxCollected.Visibility == Visibility.Visible ||
								   clmTaxPaid.Visibility == Visibility.Visible;


			//Set group visibility
			SetGroupVisibility(groupVisibility, (new string[] { "GroupingLevel" }));
		}

		/// <summary>
		/// The GroupingLevel group is hidden only when both tax columns are Collapsed.
		/// </summary>
		public override void OnColumnRemoved()
		{
			//When Tax Collected and Tax Paid both are not visible then Group will not be visible
			bool groupVisibility = (clmTaxCollected.Visibility == Visibility.Collapsed) &&
								   (clmTaxPaid.Visibility == Visibility.Collapsed);


			//Set group visibility
			SetGroupVisibility(!groupVisibility, new string[] { "GroupingLevel" });
		}

		/// <summary>
		/// Does nothing until a data view model is attached, because both fields read its filter
		/// properties.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			if (base.DataViewModel == null)
			{
				return;
			}

			//Set Date Range
			SetReportDateRangeField(GstDataViewModel.FilterProperties.DatedFrom, GstDataViewModel.FilterProperties.DatedTo);

			// The period 13 note appears for every P13 option except Extended.
			bool showPeriod13Note = (GstDataViewModel.FilterProperties.P13 != Period13Options.Extended);
			SetPeriod13Note(showPeriod13Note);
		}

		/// <summary>
		/// Keeps each column and its footer on the same property by setting the binding path and
		/// the DataProperty together. Events with an Unknown type, or with a type not handled
		/// below, change nothing. Example: SaleValue with IncludeTax false binds both to
		/// SaleValueExcludeTaxString.
		/// </summary>
		private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
		{
			if (e.TaxInclusionType == TaxInclusionTypes.Unknown)
			{
				return;
			}

			switch (e.TaxInclusionType)
			{
				case TaxInclusionTypes.SaleValue:
					{
						var saleFieldName = e.IncludeTax ? FieldName_SaleValue : FieldName_SaleValueExcludeTax;
						clmSaleValue.BindingPathName = saleFieldName;
						ftrSaleValue.DataProperty = saleFieldName;
						break;
					}

				case TaxInclusionTypes.PurchaseValue:
					{
						var purchaseFieldName = e.IncludeTax ? FieldName_PurchaseValue : FieldName_PurchaseValueExcludeTax;
						clmPurchaseValue.BindingPathName = purchaseFieldName;
						ftrPurchaseValue.DataProperty = purchaseFieldName;
						break;
					}
			}
		}

		/// <summary>
		/// The two branches are independent checks on the drilldown type. A record cell reaches
		/// ShowBusinessEventUIView with its EventId only if its details resolve and
		/// IsCellDrilldownEnable allows the column.
		/// </summary>
		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			if ((drillDownArgs.DrilldownType == DrilldownType.DataRecord) &&
				(drillDownArgs is ReportDataRecordDrilldownEventArgs))
			{
				RFGstDetailDataModel dataModel;
				string columnName;
				if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
				{
					return;
				}

				if (!IsCellDrilldownEnable(columnName, dataModel))
				{
					return;
				}

				VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.EventId);
			}

			// A group header drilldown must come from a TextBlock. The resolved model's TaxId then
			// opens the tax code editor in view mode.
			if ((drillDownArgs.DrilldownType == DrilldownType.GroupHeader) &&
				(drillDownArgs is ReportGroupHeaderDrilldownEventArgs))
			{
				var headerTextBlock = (((ReportGroupHeaderDrilldownEventArgs)drillDownArgs).Sender as TextBlock);
				if (headerTextBlock == null)
				{
					return;
				}

				RFGstDetailDataModel taxDataModel;
				if (!GetDrilldownGroupHeader(drillDownArgs, out taxDataModel))
				{
					return;
				}

				RFDataViewModelFactory.ShowUIWindow(UIViewType.TaxCodeEdit, typeof(ITaxCode), taxDataModel.TaxId, EditMode.View);
			}
		}

		/// <summary>
		/// Returns false for a null column name or for a data model of another type. A listed
		/// column is refused only when its own value is null or empty. Columns not listed fall
		/// through to true. Examples: "Memo" with an empty Memo gives false, and "Date" always
		/// gives true.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var drInfo = dataModel as RFGstDetailDataModel;
			if ((columnName == null) || (drInfo == null))
			{
				return false;
			}

			switch (columnName)
			{
				case "Date":
				case "Name":
				case "Rate":
				case "Memo":
				case "IDNumber":
				case "ABN":
				case "ABNBranch":
				case "Category":
				case "InvPONo":
				case "SaleValueString":
				case "PurchaseValueString":
				case "TaxCollectedString":
				case "TaxPaidString":
					{
						// Each check applies only to its own column, so at most one of these can
						// return.
						if ((columnName == "SaleValueString") && string.IsNullOrEmpty(drInfo.SaleValueString))
						{
							return false;
						}

						if ((columnName == "PurchaseValueString") && string.IsNullOrEmpty(drInfo.PurchaseValueString))
						{
							return false;
						}

						if ((columnName == "TaxCollectedString") && string.IsNullOrEmpty(drInfo.TaxCollectedString))
						{
							return false;
						}

						if ((columnName == "TaxPaidString") && string.IsNullOrEmpty(drInfo.TaxPaidString))
						{
							return false;
						}

						if ((columnName == "Memo") && string.IsNullOrEmpty(drInfo.Memo))
						{
							return false;
						}

						if ((columnName == "InvPONo") && string.IsNullOrEmpty(drInfo.InvPONo))
						{
							return false;
						}

						if ((columnName == "Category") && string.IsNullOrEmpty(drInfo.Category))
						{
							return false;
						}

						if ((columnName == "ABN") && string.IsNullOrEmpty(drInfo.ABN))
						{
							return false;
						}

						if ((columnName == "ABNBranch") && string.IsNullOrEmpty(drInfo.ABNBranch))
						{
							return false;
						}
						break;
					}
			}

			return true;
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// A null amount gives an empty string; otherwise the amount is formatted for the given
		/// currency, which may be null when the group is empty.
		/// </summary>
		private static string GetCurrencyDisplay(IRptCurrency currency, decimal? amount)
		{
			return !amount.HasValue 
				? "" 
				: RFDataViewModelFactory.GetForeignCurrencyAmount(currency, amount.Value);
		}

		/// <summary>
		/// Follows the first item down through nested groups until it reaches a record, and uses
		/// that record's currency for the whole group. An empty group yields null. If the first
		/// item is neither a group nor a RFGstDetailDataModel, the cast throws.
		/// </summary>
		private static IRptCurrency GetCurrency(CollectionViewGroup grp)
		{
			IRptCurrency currency = null;
			if (grp.Items.Count > 0)
			{
				// When the first item is a subgroup, its currency is taken from that subgroup's first
				// record. The currency of the first record is used for the whole group.
				var subGroup = grp.Items[0] as CollectionViewGroup;
				currency = subGroup != null
					? GetCurrency(subGroup)
					: ((RFGstDetailDataModel)grp.Items[0]).Currency;
			}

			return currency;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Null when DataViewModel is null or of another type; OnLoaded and Sum dereference it
		/// without a null check.
		/// </summary>
		private GstDetailBaseDataViewModel GstDataViewModel
		{
			get
			{
				return DataViewModel as GstDetailBaseDataViewModel;
			}
		}

		#endregion
	}
}
