/*
 * Drives a grouped payables ageing report grid. It sets the report date and column headers from
 * the view model, fills group and grand-total footers with sums and percentages, and opens
 * supplier cards, bills or a transaction search when a cell or group header is drilled into.
 * Footer text comes from Calc events wired in the constructor. Each handler calls a public summing
 * method that walks the CollectionViewGroup tree through one recursive TotalCalc, then formats the
 * decimal either with the "c" format or through the factory's foreign-currency formatter.
 * Drilldown first asks IsCellDrilldownEnable whether the clicked cell has anything to show, then
 * routes by column name.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using System.Windows.Controls;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Purchases;
using VALNEVIK.Huxley.RF.API.Core.General;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Reports.App;
using VALNEVIK.RF.Reports.Services.DataModels;
using VALNEVIK.Huxley.RF.API.Base.DataView.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.API.Entities;
using System.Windows;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.RF.Resources.Strings;

namespace VALNEVIK.Huxley.RF.Reports.Views.Purchases
{
	public partial class PayablesAgeingDetailView : ReportView
	{
		/// <summary>
		/// Null when the DataContext is not a PayablesAgeingDetailDataViewModel.
		/// SetBaseReportFields and OnViewDataContextChanged both check for that.
		/// </summary>
		private PayablesAgeingDetailDataViewModel PayablesDataViewModel { get { return DataViewModel as PayablesAgeingDetailDataViewModel; } }

		/// <summary>
		/// Builds the XAML tree first, so the named grid and footer elements exist before their
		/// events are subscribed.
		/// </summary>
		public PayablesAgeingDetailView() : base()
		{
			InitializeComponent();
            // Rows that load have their original-currency flag cleared, and the multi-currency
            // footer branches read that flag from a group's first row.
            this.ReportDataListView.LoadingRow += new EventHandler<DataGridRowEventArgs>(ReportDataListView_LoadingRow);
			// Each footer element named here gets exactly one Calc handler. The per-group handlers
			// (TotalPeriod1-4, TotalOriginalAmount, TotalPaidToDate) return early when the group
			// is null, while the grand-total and percent handlers pass a null group on to
			// TotalCalc, which yields 0.
			this.TotalPeriod1.Calc += new GroupFooterTextCalcEventHandler(TotalPeriod1_Calc);
			this.TotalPeriod2.Calc += new GroupFooterTextCalcEventHandler(TotalPeriod2_Calc);
			this.TotalPeriod3.Calc += new GroupFooterTextCalcEventHandler(TotalPeriod3_Calc);
			this.TotalPeriod4.Calc += new GroupFooterTextCalcEventHandler(TotalPeriod4_Calc);
			this.TotalOriginalAmount.Calc += new GroupFooterTextCalcEventHandler(TotalOriginalAmount_Calc);
			this.TotalPaidToDate.Calc += new GroupFooterTextCalcEventHandler(TotalPaidToDate_Calc);
			this.GrandTotalAmount.Calc += new GroupFooterTextCalcEventHandler(GrandTotalAmount_Calc);
			this.GrandTotalPeriod1.Calc += new GroupFooterTextCalcEventHandler(GrandTotalPeriod1_Calc);
			this.GrandTotalPeriod2.Calc += new GroupFooterTextCalcEventHandler(GrandTotalPeriod2_Calc);
			this.GrandTotalPeriod3.Calc += new GroupFooterTextCalcEventHandler(GrandTotalPeriod3_Calc);
			this.GrandTotalPeriod4.Calc += new GroupFooterTextCalcEventHandler(GrandTotalPeriod4_Calc);
			this.GrandTotalOriginalAmount.Calc += new GroupFooterTextCalcEventHandler(GrandTotalOriginalAmount_Calc);
			this.GrandTotalPaidToDate.Calc += new GroupFooterTextCalcEventHandler(GrandTotalPaidToDate_Calc);
			this.PercentPeriod1.Calc += new GroupFooterTextCalcEventHandler(PercentPeriod1_Calc);
			this.PercentPeriod2.Calc += new GroupFooterTextCalcEventHandler(PercentPeriod2_Calc);
			this.PercentPeriod3.Calc += new GroupFooterTextCalcEventHandler(PercentPeriod3_Calc);
			this.PercentPeriod4.Calc += new GroupFooterTextCalcEventHandler(PercentPeriod4_Calc);
		}

        /// <summary>
        /// Rows whose item is not an RFPayablesAgeingDetailDataModel, such as other row kinds the
        /// grid may load, are left untouched.
        /// </summary>
        private void ReportDataListView_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var item = e.Row.Item as RFPayablesAgeingDetailDataModel;
            if (item == null)
                return;

            // After this, a multi-currency footer that picks this row as its group's first item
            // formats through GetForeignCurrencyAmount(null, ...) rather than with the row's
            // Currency.
            item.IsUsingOriginalCurrency = false;
        }

		/// <summary>
		/// Runs only when the DataContext is the payables ageing view model; otherwise the date
		/// field and headers keep whatever they already held.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			// Set Report Date Field
			if (PayablesDataViewModel != null)
			{
                // Without an AsOf value the report date field is not set by this method.
                if (PayablesDataViewModel.AsOf.HasValue)
                    SetReportDateField(PayablesDataViewModel.AsOf.Value);

			    // Period titles are requested by zero-based index, so colperiod1..colperiod4 map
			    // to indexes 0..3; changing the column order means changing these indexes too.
			    this.colperiod1.GetColumn(this).Header = this.PayablesDataViewModel.GetPeriodTitle(0);
                this.colperiod2.GetColumn(this).Header = this.PayablesDataViewModel.GetPeriodTitle(1);
                this.colperiod3.GetColumn(this).Header = this.PayablesDataViewModel.GetPeriodTitle(2);
                this.colperiod4.GetColumn(this).Header = this.PayablesDataViewModel.GetPeriodTitle(3);

                // Custom list columns 1..3 take titles 0..2 from the view model, in the same
                // zero-based way.
                this.colCustomList1.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomListTitle(0);
                this.colCustomList2.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomListTitle(1);
                this.colCustomList3.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomListTitle(2);
                
                // Custom field columns 1..3 likewise take titles 0..2.
                this.colCustomField1.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomFieldTitle(0);
                this.colCustomField2.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomFieldTitle(1);
                this.colCustomField3.GetColumn(this).Header = this.PayablesDataViewModel.GetCustomFieldTitle(2);
			}
        }

		/// <summary>
		/// Footer for Period1Detail within one group. The currency is chosen from a sample row: the
		/// group's first item, or the first item of its first subgroup. For example, a supplier
		/// group whose first row has IsUsingOriginalCurrency true and a Currency set formats the
		/// sum with that currency; otherwise the sum goes through GetForeignCurrencyAmount with a
		/// null currency.
		/// </summary>
		private void TotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// A null group leaves CalculationOutput unset, so the footer keeps its existing text.
			if (e.Group == null)
				return;
			// Like the grand totals, this walks nested subgroups and sums every detail row beneath
			// the group.
			decimal totalOriginal = TotalPeriod1Calc(e.Group);

			// When the factory is not in multi-currency mode, the sum is formatted with the "c"
			// format of the current culture.
			if (global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				// The sample search goes down one level only: if the first item is a subgroup
				// whose own first item is another subgroup, no row is found.
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				// With no sample row found, for example an empty group, the total falls back to
				// the "c" format.
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, totalOriginal) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalOriginal);
				else
					e.CalculationOutput = totalOriginal.ToString("c");
			}
			else
				e.CalculationOutput = totalOriginal.ToString("c");
		}

		/// <summary>
		/// Same currency and null-group rules as TotalPeriod1_Calc, applied to the Period2Detail
		/// sum.
		/// </summary>
		private void TotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			decimal totalOriginal = TotalPeriod2Calc(e.Group);
			if (global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, totalOriginal) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalOriginal);
				else
					e.CalculationOutput = totalOriginal.ToString("c");
			}
			else
				e.CalculationOutput = totalOriginal.ToString("c");
		}

		/// <summary>
		/// Same currency and null-group rules as TotalPeriod1_Calc, applied to the Period3Detail
		/// sum.
		/// </summary>
		private void TotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			decimal totalOriginal = TotalPeriod3Calc(e.Group);

		    if (global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, totalOriginal) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalOriginal);
				else
					e.CalculationOutput = totalOriginal.ToString("c");
			}
			else
				e.CalculationOutput = totalOriginal.ToString("c");
		}

		/// <summary>
		/// Same currency and null-group rules as TotalPeriod1_Calc, applied to the Period4Detail
		/// sum.
		/// </summary>
		private void TotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			decimal totalOriginal = TotalPeriod4Calc(e.Group);

		    if (global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, totalOriginal) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, totalOriginal);
				else
					e.CalculationOutput = totalOriginal.ToString("c");
			}
			else
				e.CalculationOutput = totalOriginal.ToString("c");
		}

		/// <summary>
		/// Original amounts are always formatted with "c" here; this handler has no multi-currency
		/// branch.
		/// </summary>
		private void TotalOriginalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			decimal amount = OriginalAmountCalc(e.Group);
			e.CalculationOutput = amount.ToString("c");
		}

		/// <summary>
		/// Paid-to-date sums are always formatted with "c"; like the original amount, they have no
		/// multi-currency branch.
		/// </summary>
		private void TotalPaidToDate_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null)
				return;
			decimal amount = PaidToDateCalc(e.Group);
			e.CalculationOutput = amount.ToString("c");
		}

		/// <summary>
		/// Grand total of BalanceDue. Unlike the per-group handlers it accepts a null group:
		/// TotalCalc returns 0, and the null check below sends 0 to the "c" format.
		/// </summary>
		private void GrandTotalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = TotalCalc(e.Group);
			// Testing the group before the currency flag keeps the multi-currency branch from
			// dereferencing a null group.
			if (e.Group != null && global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, total) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
				else
					e.CalculationOutput = total.ToString("c");
			}
			else
				e.CalculationOutput = total.ToString("c");
        }

		/// <summary>
		/// Grand total of Period1Detail, using the same null handling and currency choice as
		/// GrandTotalAmount_Calc.
		/// </summary>
		private void GrandTotalPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = TotalPeriod1Calc(e.Group);
			if (e.Group != null && global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, total) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
				else
					e.CalculationOutput = total.ToString("c");
			}
			else
				e.CalculationOutput = total.ToString("c");
        }

		/// <summary>
		/// Grand total of Period2Detail, using the same null handling and currency choice as
		/// GrandTotalAmount_Calc.
		/// </summary>
		private void GrandTotalPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = TotalPeriod2Calc(e.Group);
			if (e.Group != null && global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, total) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
				else
					e.CalculationOutput = total.ToString("c");
			}
			else
				e.CalculationOutput = total.ToString("c");
        }

		/// <summary>
		/// Grand total of Period3Detail, using the same null handling and currency choice as
		/// GrandTotalAmount_Calc.
		/// </summary>
		private void GrandTotalPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = TotalPeriod3Calc(e.Group);
			if (e.Group != null && global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, total) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total);
				else
					e.CalculationOutput = total.ToString("c");
			}
			else
				e.CalculationOutput = total.ToString("c");
        }

		/// <summary>
		/// Grand total of Period4Detail, using the same null handling and currency choice as
		/// GrandTotalAmount_Calc.
		/// </summary>
		private void GrandTotalPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal total = TotalPeriod4Calc(e.Group);
			if (e.Group != null && global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.UseMultiCurrency)
			{
				RFPayablesAgeingDetailDataModel rfPayablesAgeingDataModel = e.Group.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				if (rfPayablesAgeingDataModel == null && e.Group.Items.FirstOrDefault() is CollectionViewGroup collectionView)
				{
					rfPayablesAgeingDataModel = collectionView.Items.FirstOrDefault() as RFPayablesAgeingDetailDataModel;
				}
				if (rfPayablesAgeingDataModel != null)
					e.CalculationOutput = rfPayablesAgeingDataModel.IsUsingOriginalCurrency ? global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(rfPayablesAgeingDataModel.Currency, total) : global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.GetForeignCurrencyAmount(null, total); 
				else
					e.CalculationOutput = total.ToString("c");
			}
			else
				e.CalculationOutput = total.ToString("c");
		}

		/// <summary>
		/// A null group sums to 0 and is still written out in the "c" format.
		/// </summary>
		private void GrandTotalOriginalAmount_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal amount = OriginalAmountCalc(e.Group);
			e.CalculationOutput = amount.ToString("c");
		}

		/// <summary>
		/// A null group sums to 0 and is still written out in the "c" format.
		/// </summary>
		private void GrandTotalPaidToDate_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal amount = PaidToDateCalc(e.Group);
			e.CalculationOutput = amount.ToString("c");
		}

		/// <summary>
		/// The period sum and the BalanceDue sum come from the same group and the same recursive
		/// walk, so both cover exactly the same rows; CalcPercentage turns the pair into the footer
		/// text.
		/// </summary>
		private void PercentPeriod1_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal periodTotal = TotalPeriod1Calc(e.Group);
			decimal total = TotalCalc(e.Group);
			e.CalculationOutput = periodTotal.CalcPercentage(total);
        }

		/// <summary>
		/// Same as PercentPeriod1_Calc, with the Period2Detail sum as the numerator.
		/// </summary>
		private void PercentPeriod2_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal periodTotal = TotalPeriod2Calc(e.Group);
			decimal total = TotalCalc(e.Group);
			e.CalculationOutput = periodTotal.CalcPercentage(total);
        }

		/// <summary>
		/// Same as PercentPeriod1_Calc, with the Period3Detail sum as the numerator.
		/// </summary>
		private void PercentPeriod3_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal periodTotal = TotalPeriod3Calc(e.Group);
			decimal total = TotalCalc(e.Group);
			e.CalculationOutput = periodTotal.CalcPercentage(total);
        }

		/// <summary>
		/// Same as PercentPeriod1_Calc, with the Period4Detail sum as the numerator.
		/// </summary>
		private void PercentPeriod4_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal periodTotal = TotalPeriod4Calc(e.Group);
			decimal total = TotalCalc(e.Group);
			e.CalculationOutput = periodTotal.CalcPercentage(total);
        }

		/// <summary>
		/// Depth-first sum over a group tree using the field picked by the selector. For example, a
		/// group holding subgroup A (rows 10 and 20) and subgroup B (row 5) yields 10 + 20 + 5 =
		/// 35.
		/// </summary>
		private decimal TotalCalc(CollectionViewGroup group, Func<object, decimal> period)
		{
			// Null and empty groups both give 0, which is what lets the grand-total handlers pass
			// a null group.
			if (group == null || group.Items.Count == 0) return 0;

			decimal total = 0;
			foreach (var item in group.Items)
			{
				// Subgroups are summed recursively, so a total covers every level of nesting below
				// the group.
				if (item is CollectionViewGroup)
				{
                    total += TotalCalc(item as CollectionViewGroup, period);
				}
				else if (item is RFPayablesAgeingDetailDataModel)
				{
                    // Items that are neither a subgroup nor a detail row are skipped. The selector
                    // is only called on detail rows, so its cast cannot fail.
                    total += period(item);
				}
			}

			return total;
		}

		/// <summary>
		/// Public wrappers that pair the recursive sum with one row field. The footer handlers use
		/// them, and the percent handlers combine two of them.
		/// </summary>
		public decimal TotalPeriod1Calc(System.Windows.Data.CollectionViewGroup group)
		{
			return TotalCalc(group, item => ((RFPayablesAgeingDetailDataModel)item).Period1Detail);
        }

		public decimal TotalPeriod2Calc(System.Windows.Data.CollectionViewGroup group)
		{
			return TotalCalc(group, item => ((RFPayablesAgeingDetailDataModel)item).Period2Detail);
        }

		public decimal TotalPeriod3Calc(System.Windows.Data.CollectionViewGroup group)
		{
			return TotalCalc(group, item => ((RFPayablesAgeingDetailDataModel)item).Period3Detail);
        }

		public decimal TotalPeriod4Calc(System.Windows.Data.CollectionViewGroup group)
		{
			return TotalCalc(group, item => ((RFPayablesAgeingDetailDataModel)item).Period4Detail);
        }

		/// <summary>
		/// BalanceDue is both the grand total amount and the denominator of every period
		/// percentage.
		/// </summary>
		public decimal TotalCalc(System.Windows.Data.CollectionViewGroup group)
		{
			return TotalCalc(group, item => ((RFPayablesAgeingDetailDataModel)item).BalanceDue);
        }

        public decimal OriginalAmountCalc(System.Windows.Data.CollectionViewGroup group)
        {
            return TotalCalc(group, item => ((RFPayablesAgeingDetailDataModel)item).OriginalAmount);
        }

        public decimal PaidToDateCalc(System.Windows.Data.CollectionViewGroup group)
        {
            return TotalCalc(group, item => ((RFPayablesAgeingDetailDataModel)item).PaidToDate);
        }

		/// <summary>
		/// Decides per cell whether a drilldown has a target. Unknown columns and non-ageing rows
		/// return false, and OnReportDrilldown aborts in that case.
		/// </summary>
		protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
		{
			var ageingDataModel = dataModel as RFPayablesAgeingDetailDataModel;
			if (ageingDataModel == null)
				return false;

			switch (columnName)
			{
				// These columns are always enabled, even when the value is zero or empty.
				case "Bill":
                case "Date":
				case "BalanceDue":
				case "PaidToDate":
                case "OriginalAmount":
				case "Summary.VolumeDiscount":
				case "Summary.AvgDaysToPay":
					return true;
				// Numeric columns are enabled only for a non-zero value, so a zero ageing bucket
				// opens nothing.
				case "HighestBillAmount":
					return ageingDataModel.HighestBillAmount != 0;
				case "HighestPayablesBalance":
					return ageingDataModel.HighestPayablesBalance != 0;
				case "Period1Detail":
					return ageingDataModel.Period1Detail != 0;
				case "Period2Detail": 
					return ageingDataModel.Period2Detail != 0;
				case "Period3Detail": 
					return ageingDataModel.Period3Detail != 0;
				case "Period4Detail": 
					return ageingDataModel.Period4Detail != 0;
				// Text columns need a non-empty value, and date columns need a value, before they
				// can be drilled.
				case "Summary.CardName":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.CardName);
				case "Summary.CardIdentifier":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.CardIdentifier);
				case "Summary.SupplierTerms":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.SupplierTerms);
				case "PromisedDate":
					return ageingDataModel.PromisedDate.HasValue;
				case "Summary.SupplierSince":
					return ageingDataModel.Summary.SupplierSince.HasValue;
				case "Summary.LastPurchaseDate":
					return ageingDataModel.Summary.LastPurchaseDate.HasValue;
				case "Summary.LastPaymentDate":
					return ageingDataModel.Summary.LastPaymentDate.HasValue;
				case "ReferenceForCard":
					return !string.IsNullOrEmpty(ageingDataModel.ReferenceForCard);
				case "FormattedDueDate":
					return !string.IsNullOrEmpty(ageingDataModel.FormattedDueDate);
				case "BillTerms":
					return !string.IsNullOrEmpty(ageingDataModel.BillTerms);
				case "Category":
					return !string.IsNullOrEmpty(ageingDataModel.Category);
				case "CustomList1":
					return !string.IsNullOrEmpty(ageingDataModel.CustomList1);
				case "CustomList2":
					return !string.IsNullOrEmpty(ageingDataModel.CustomList2);
				case "CustomList3":
					return !string.IsNullOrEmpty(ageingDataModel.CustomList3);
				case "Summary.CustomField1":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.CustomField1);
				case "Summary.CustomField2":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.CustomField2);
				case "Summary.CustomField3":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.CustomField3);
				case "Summary.Address1Contact":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.Address1Contact);
				case "Summary.Address1Phone1":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.Address1Phone1);
				case "Summary.Address1Address":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.Address1Address);
				case "Summary.Address1Email":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.Address1Email);
				case "Summary.Address2Contact":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.Address2Contact);
				case "Summary.Address2Phone1":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.Address2Phone1);
				case "Summary.Address2Address":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.Address2Address);
				case "Summary.Address2Email":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.Address2Email);
				case "Summary.TaxIdNumber":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.TaxIdNumber);
				case "Summary.LastPurchaseIdentifier":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.LastPurchaseIdentifier);
				case "Summary.LastPaymentIdentifier":
					return !string.IsNullOrEmpty(ageingDataModel.Summary.LastPaymentIdentifier);
				// Columns not listed here are never drillable, including columns added to the view
				// later.
				default:
					return false;
			}
		}

		/// <summary>
		/// Handles two kinds of drilldown: a data cell, routed by column, and a group header, which
		/// opens the supplier card.
		/// </summary>
		internal override void OnReportDrilldown (ReportDrilldownEventArgs drillDownArgs)
		{
            // The default view type is used for supplier card windows. Only the fallback branch
            // replaces it with the transaction search view.
            var viewType = UIViewType.CardDetails;

			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
                // Stops when the clicked cell does not resolve to a column name and an ageing row.
                if (!GetDrilldownCellDetails<RFPayablesAgeingDetailDataModel>(drillDownArgs, out string columnName, out RFPayablesAgeingDetailDataModel ageingDataModel))
                    return;

                // Repeats the enable check so that cells shown as not drillable do nothing even if
                // an event arrives.
                if (!IsCellDrilldownEnable(columnName, ageingDataModel))
                    return;

				// Both values start as the bill's own type and Id. Only the supplier-card branch
				// replaces the Id with CardId.
				var modelType = ageingDataModel.GetType();
                int id = ageingDataModel.Id;
				
                switch (columnName)
                {
                    // Bill-level columns, including the ageing buckets, open the business event
                    // for the row's Id.
                    case "Bill":
                    case "Date":
                    case "ReferenceForCard":
                    case "Category":
                    case "BillTerms":
                    case "Period1Detail":
                    case "Period2Detail":
                    case "Period3Detail":
                    case "Period4Detail":
                        RFDataViewModelFactory.ShowBusinessEventUIView(ageingDataModel.Id);
                        break;
                    // The amount columns open the same bill view as the bill-level columns above.
                    case "PaidToDate":
                    case "BalanceDue":
                    case "OriginalAmount":
                        RFDataViewModelFactory.ShowBusinessEventUIView(ageingDataModel.Id);
                        break;
                    // Supplier-level columns open the supplier card in view mode, keyed by the
                    // row's CardId rather than the bill Id.
                    case "Summary.CustomField1":
                    case "Summary.CustomField2":
                    case "Summary.CustomField3":
                    case "Summary.VolumeDiscount":
                    case "HighestPayablesBalance":
                    case "Summary.Address1Phone1":
                    case "Summary.Address2Phone1":
                    case "Summary.AvgDaysToPay":
                    case "HighestBillAmount":
                    case "Summary.SupplierSince":
                    case "Summary.Address1Email":
                    case "Summary.Address2Email":
                    case "Summary.LastPurchaseDate":
                    case "Summary.LastPaymentDate":
                    case "Summary.Address1Contact":
                    case "Summary.Address1Address":
                    case "Summary.Address2Contact":
                    case "Summary.Address2Address":
                    case "CustomList1":
                    case "CustomList2":
                    case "CustomList3":
                    case "Summary.TaxIdNumber":
                        id = ageingDataModel.CardId;
                        modelType = ageingDataModel.GetType();
                        global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, modelType, id, EditMode.View, CardType.Supplier);
                        break;
                    // Last purchase and last payment open their own business events, using the Ids
                    // stored on the summary rather than the row Id.
                    case "Summary.LastPurchaseIdentifier":
                        RFDataViewModelFactory.ShowBusinessEventUIView(ageingDataModel.Summary.LastPurchaseId);
                        break;
                    case "Summary.LastPaymentIdentifier":
                        RFDataViewModelFactory.ShowBusinessEventUIView(ageingDataModel.Summary.LastPaymentId);
                        break;
                    // Reached by enabled columns with no case above, namely Summary.CardName,
                    // Summary.CardIdentifier, Summary.SupplierTerms, PromisedDate and
                    // FormattedDueDate.
                    default:
                        // Check whether this payables has the transactions that can find
                        if (global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.CheckAvailableBusinessEvent(ageingDataModel.Id) == null)
                            return;
                        // The cast goes through UIViewTypeEx because FindTransactions is not among
                        // the UIViewType members this view uses.
                        viewType = (UIViewType)UIViewTypeEx.FindTransactions;

                        // The search filter is limited to this bill's Id.
                        var arguments = new global::VALNEVIK.Huxley.UI.Model.Facades.FindTransactions.FindTransactionsSearchFilter
                        {
                            BillID = ageingDataModel.Id
                        };
                        // Here modelType and id are still the bill's type and Id, because this
                        // branch never reassigns them.
                        global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, modelType, id, EditMode.View, arguments, global::VALNEVIK.Huxley.UI.API.Enums.FindTransactionsType.TransactionHistory);
                        break;
                }
			}
            else if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs)
            {
                // For a group header, the ageing row behind the header supplies the supplier; the
                // method returns if none can be resolved.
                if (!GetDrilldownGroupHeader<RFPayablesAgeingDetailDataModel>(drillDownArgs, out RFPayablesAgeingDetailDataModel ageingDataModel))
                    return;

                var modelType = ageingDataModel.GetType();
                // The header opens the supplier card via CardId, the same window as the
                // supplier-level cell columns.
                int id = ageingDataModel.CardId;
                global::VALNEVIK.Huxley.RF.Data.Models.DataModelsService.RFDataViewModelFactory.ShowUIWindow(viewType, modelType, id, EditMode.View, CardType.Supplier);
            }
		}

        /// <summary>
        /// Reapplies group styles when the new context carries payables-ageing view properties. Any
        /// other context only gets the base behaviour.
        /// </summary>
        protected override void OnViewDataContextChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handler runs first, and only then are the view model's properties examined.
            base.OnViewDataContextChanged(e);
            if (PayablesDataViewModel?.ReportDataViewProperties is PayablesAgeingDetailDataViewProperties)
                UpdateGroupStyles(false);
        }
	}
}
