/*
 * Shows GST debit note and credit note detail rows in a grouped report grid, with group footers
 * that total output value, input value, tax collected and tax paid. Each footer's Calc handler
 * calls Sum, which walks nested CollectionViewGroups recursively and chooses tax-inclusive or
 * tax-exclusive amounts from the view model's filter properties at the moment it runs. When the
 * view loads, it sets the column headers from localisation and subscribes to TaxInclusionChanged,
 * which rebinds the sale or purchase column and its footer. A data-cell drilldown opens the row's
 * business event if IsCellDrilldownEnable allows it, and a group-header drilldown opens the tax
 * code window for the header row's TaxId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.GSTSalesTax;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.Utilities.Reflection;

namespace VALNEVIK.Huxley.RF.Reports.Views.GstSalesTax
{
	/// <summary>
	/// Interaction logic for GstDetailDebitNotesAndCreditNotesView.xaml
	/// </summary>
	public partial class GstDetailDebitNotesAndCreditNotesView : ReportView
	{
		/// <summary>
		/// Property names are taken from expressions rather than literals; the include-tax pair
		/// points at OutputValue and InputValue, and the exclude-tax pair points at the string
		/// properties, for OnTaxInclusionChanged to rebind to.
		/// </summary>
		private static readonly string FieldName_SaleValue = ObjectDescriber.GetName<RFGstDetailDebitNotesAndCreditNotesDataModel, decimal?>(dm => dm.OutputValue);

		private static readonly string FieldName_SaleValueExcludeTax = ObjectDescriber.GetName<RFGstDetailDebitNotesAndCreditNotesDataModel, string>(dm => dm.SaleValueExcludeTaxString);

		private static readonly string FieldName_PurchaseValue = ObjectDescriber.GetName<RFGstDetailDebitNotesAndCreditNotesDataModel, decimal?>(dm => dm.InputValue);

		private static readonly string FieldName_PurchaseValueExcludeTax = ObjectDescriber.GetName<RFGstDetailDebitNotesAndCreditNotesDataModel, string>(dm => dm.PurchaseValueExcludeTaxString);

		public GstDetailDebitNotesAndCreditNotesView()
		{
			this.InitializeComponent();

			// The footer fields only exist after InitializeComponent, so the handlers are attached
			// after that call.
			this.ftrSaleValue.Calc += this.ftrSaleValue_Calc;
			this.ftrPurchaseValue.Calc += this.ftrPurchaseValue_Calc;
			this.ftrTaxCollected.Calc += this.ftrTaxCollected_Calc;
			this.ftrTaxPaid.Calc += this.ftrTaxPaid_Calc;
		}

		void ftrTaxPaid_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// A null or empty group returns without setting CalculationOutput, so that footer gets
			// no computed text.
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			// "TaxPaid" is a key matched inside Sum, not a binding path; any key that Sum does not
			// recognise contributes zero for each row.
			var sum = this.Sum(e.Group, "TaxPaid");
			// The "c" format renders the total as currency using the current culture.
			e.CalculationOutput = sum.ToString("c");
		}

		void ftrTaxCollected_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			var sum = this.Sum(e.Group, "TaxCollected");
			e.CalculationOutput = sum.ToString("c");
		}

		private void ftrPurchaseValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			var sum = this.Sum(e.Group, "PurchaseValue");
			e.CalculationOutput = sum.ToString("c");
		}

		void ftrSaleValue_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
			{
				return;
			}

			decimal sum = this.Sum(e.Group, "SaleValue");
			e.CalculationOutput = sum.ToString("c");

		}

		/// <summary>
		/// Sums the specified group.
		/// </summary>
		/// <param name="group">The group.</param>
		/// <param name="fieldName">Name of the field.</param>
		/// <returns>Sum value</returns>
		private decimal Sum(CollectionViewGroup group, string fieldName)
		{
			// Sum adds up one field across a group and all of its nested subgroups and returns
			// zero for a null or empty group.
			if (group == null || group.Items.Count == 0)
			{
				return decimal.Zero;
			}

			decimal total = 0.0M;
			// Subgroups are summed recursively and rows are read directly. Example: a subgroup
			// with TaxPaid 10 and null, plus a row with TaxPaid 5, gives 10 + 0 + 5 = 15. Items of
			// any other type are skipped.
			foreach (var item in group.Items)
			{
				if (item is CollectionViewGroup)
				{
					total += this.Sum(item as CollectionViewGroup, fieldName);
					continue;
				}

				if (item is RFGstDetailDebitNotesAndCreditNotesDataModel)
				{
					RFGstDetailDebitNotesAndCreditNotesDataModel rFGstDataModel = item as RFGstDetailDebitNotesAndCreditNotesDataModel;
					decimal sum = 0.0M;
					if (fieldName == "SaleValue")
					{
						// The filter flag is read each time a footer is calculated, so the totals
						// follow the current include-tax or exclude-tax choice; missing values
						// count as zero.
						sum = this.CNAndDNDataViewModel.FilterProperties.SaleValuesIncludeTax ? rFGstDataModel.SaleValue.GetValueOrDefault(0.0M) : rFGstDataModel.SaleValueExcludeTax.GetValueOrDefault(0.0M);
					}
					else if (fieldName == "PurchaseValue")
					{
						sum = this.CNAndDNDataViewModel.FilterProperties.PurchaseValuesIncludeTax ? rFGstDataModel.PurchaseValue.GetValueOrDefault(0.0M) : rFGstDataModel.PurchaseValueExcludeTax.GetValueOrDefault(0.0M);

						// For Non Trading Import Tax Codes have to take Purchase Value.
						if (rFGstDataModel.TaxCode == "IMP")
						{
							// For IMP rows the filter is overridden: PurchaseValue minus TaxPaid,
							// so 110 with TaxPaid 10 gives 100, and 110 with no TaxPaid stays 110.
							sum = rFGstDataModel.PurchaseValue.GetValueOrDefault(0.0M);
							sum -= rFGstDataModel.TaxPaid.HasValue ? rFGstDataModel.TaxPaid.Value : 0.0M;
						}
					}
					else if (fieldName == "TaxCollected")
					{
						sum = rFGstDataModel.TaxCollected.GetValueOrDefault(0.0M);
					}
					else if (fieldName == "TaxPaid")
					{
						sum = rFGstDataModel.TaxPaid.GetValueOrDefault(0.0M);
					}

					total += sum;
					continue;
				}
			}

			return total;
		}

		private GstDetailDebitNotesAndCreditNotesBaseDataViewModel CNAndDNDataViewModel
		{
			get
			{
				// An explicit cast, so a DataViewModel of another type throws
				// InvalidCastException, while a null DataViewModel yields null.
				return (GstDetailDebitNotesAndCreditNotesBaseDataViewModel)this.DataViewModel;
			}
		}

		protected override void OnLoaded(RoutedEventArgs e)
		{
			this.clmSaleValue.Header = this.CNAndDNDataViewModel.Localisation.GstOutputValues;
			this.clmPurchaseValue.Header = this.CNAndDNDataViewModel.Localisation.GstInputValues;
			this.clmTaxCollected.Header = this.CNAndDNDataViewModel.Localisation.GstCollected;
			this.clmTaxPaid.Header = this.CNAndDNDataViewModel.Localisation.GstPaid;
			// From this point, tax-inclusion changes made in the view model rebind the value
			// columns through OnTaxInclusionChanged.
			this.CNAndDNDataViewModel.TaxInclusionChanged += this.OnTaxInclusionChanged;
		}

		protected override void SetBaseReportFields()
		{
			// Without a view model there are no filter properties to read, so the report date
			// range and period note are left unset.
			if (this.DataViewModel == null)
			{
				return;
			}

			this.SetReportDateRangeField(this.CNAndDNDataViewModel.FilterProperties.DatedFrom, this.CNAndDNDataViewModel.FilterProperties.DatedTo);
			// The period 13 note is shown for any P13 option other than None.
			this.SetPeriod13Note(this.CNAndDNDataViewModel.FilterProperties.P13 != VALNEVIK.Huxley.API.Enums.Period13Options.None);
		}

		private void OnTaxInclusionChanged(object sender, TaxInclusionChangedEventArgs e)
		{
			// Unknown is ignored, and any other type not handled in the switch also changes
			// nothing.
			if (e.TaxInclusionType == TaxInclusionTypes.Unknown)
			{
				return;
			}

			string fieldName = null;

			switch (e.TaxInclusionType)
			{
				case TaxInclusionTypes.SaleValue:
					{
						// The column binding and the footer's DataProperty are switched together,
						// so both point at the same tax-inclusive or tax-exclusive field.
						fieldName = e.IncludeTax ? FieldName_SaleValue : FieldName_SaleValueExcludeTax;
						this.clmSaleValue.BindingPathName = fieldName;
						this.ftrSaleValue.DataProperty = fieldName;
						break;
					}

				case TaxInclusionTypes.PurchaseValue:
					{
						fieldName = e.IncludeTax ? FieldName_PurchaseValue : FieldName_PurchaseValueExcludeTax;
						this.clmPurchaseValue.BindingPathName = fieldName;
						this.ftrPurchaseValue.DataProperty = fieldName;
						break;
					}
			}
		}

		/// <summary>
		/// A drillable column is enabled only when the row has a value for it; Date has no such
		/// check, so it is enabled for any row of this model type, and unlisted columns are never
		/// enabled.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			RFGstDetailDebitNotesAndCreditNotesDataModel rFGstDataModel = dataModel as RFGstDetailDebitNotesAndCreditNotesDataModel;
			if (rFGstDataModel == null)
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
				case "Category":
				case "OutputValue":
				case "InputValue":
				case "TaxCollected":
				case "TaxPaid":
				case "CardTaxID":
					{
						if ((columnName == "IDNumber" && string.IsNullOrEmpty(rFGstDataModel.IDNumber)) ||
							(columnName == "Name" && string.IsNullOrEmpty(rFGstDataModel.Name)) ||
							(columnName == "Rate" && !rFGstDataModel.Rate.HasValue) ||
							(columnName == "OutputValue" && !rFGstDataModel.OutputValue.HasValue) ||
							(columnName == "InputValue" && !rFGstDataModel.InputValue.HasValue) ||
							(columnName == "TaxCollected" && !rFGstDataModel.TaxCollected.HasValue) ||
							(columnName == "TaxPaid" && !rFGstDataModel.TaxPaid.HasValue) ||
							(columnName == "Memo" && string.IsNullOrEmpty(rFGstDataModel.Memo)) ||
							(columnName == "CardTaxID" && string.IsNullOrEmpty(rFGstDataModel.CardTaxID)) ||
							(columnName == "Category" && string.IsNullOrEmpty(rFGstDataModel.Category)))
						{
							return false;
						}

						return true;
					}

				default:
					{
						return false;
					}
			}
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Record drilldowns require both the DataRecord type and the matching event-args
			// class; a mismatch falls through to the group-header check.
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFGstDetailDebitNotesAndCreditNotesDataModel dataModel = null;
				string fieldName = string.Empty;
				// Supplies the clicked column's name and its row; if either cannot be resolved,
				// nothing opens.
				if (!this.GetDrilldownCellDetails<RFGstDetailDebitNotesAndCreditNotesDataModel>(drillDownArgs, out fieldName, out dataModel))
				{
					return;
				}

				// The same per-column check used for enabling cells is repeated here, so a click
				// on an empty value does nothing.
				if (!this.IsCellDrilldownEnable(fieldName, dataModel))
				{
					return;
				}

				// Opens the business event behind the row through the App factory's
				// ShowBusinessEventUIView.
				VALNEVIK.Huxley.RF.Reports.App.RFDataViewModelFactory.ShowBusinessEventUIView(dataModel.BusinessEventID);
				return;
			}

			if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
			{
				RFGstDetailDebitNotesAndCreditNotesDataModel dataModel = null;

				// The header's representative row supplies the TaxId; if none can be resolved,
				// nothing opens.
				if (!this.GetDrilldownGroupHeader<RFGstDetailDebitNotesAndCreditNotesDataModel>(drillDownArgs, out dataModel))
				{
					return;
				}

				// Opens the tax code entity window in view mode for that TaxId.
				VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(UIViewType.TaxCode, typeof(VALNEVIK.Huxley.API.Entities.ITaxCode), dataModel.TaxId, EditMode.View, null);
				return;
			}
		}
	}
}
