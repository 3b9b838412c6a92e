/*
 * Drives a time-billing rate-exceptions report view. It fills each group footer with a total and
 * opens the matching activity slip when a data cell is drilled into. The constructor subscribes
 * each footer's Calc event to a handler. Each handler sums one property over the group's rows,
 * read as RFActivityLogBaseDataModel. Money totals are formatted by CurrencyConverter, and hours,
 * units and counts by DecimalConverter. The units and count footers give output only while
 * IsHourly is true, and the hour footers count only rows whose ActivityType is Time.
 * IsCellDrilldownEnable and OnReportDrilldown use the same column list and empty-value test, so a
 * cell marked drillable is one that opens a slip.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.UI.API.Base;

namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling
{
	public partial class OtherTimeBillingReportsRateExecptionsView : ReportView
	{
		/// <summary>
		/// The as-cast yields null when DataViewModel is some other type, and IsHourly reads
		/// through this property without a null check.
		/// </summary>
		private OtherTimeBillingReportsRateExceptionsDataViewModel TimeBillingDataViewModel { get => DataViewModel as OtherTimeBillingReportsRateExceptionsDataViewModel; }

		public OtherTimeBillingReportsRateExecptionsView()
		{
			InitializeComponent();

			// These subscriptions come after InitializeComponent because that call creates the
			// footer controls. A footer left unsubscribed gets no calculated text from this view.
			TotalDiffFooter.Calc      += TotalDiffFooter_Calc;
			AmountFooter.Calc         += AmountFooter_Calc;
			AdjustAmtFooter.Calc      += AdjustAmtFooter_Calc;
			BillableAmtFooter.Calc    += BillableAmtFooter_Calc;
			BilledAmtFooter.Calc      += BilledAmtFooter_Calc;
			BalanceAmtFooter.Calc     += BalanceAmtFooter_Calc;
			HoursFooter.Calc          += HoursFooter_Calc;
			AdjustHoursFooter.Calc    += AdjustHoursFooter_Calc;
			BilledHoursFooter.Calc    += BilledHoursFooter_Calc;
			BalanceHoursFooter.Calc   += BalanceHoursFooter_Calc;
			UnitsFooter.Calc          += UnitsFooter_Calc;
			BillableNoFooter.Calc     += BillableNoFooter_Calc;
			AdjustNoFooter.Calc       += AdjustNoFooter_Calc;
			BilledNoFooter.Calc       += BilledNoFooter_Calc;
			BalanceNoFooter.Calc      += BalanceNoFooter_Calc;
		}

		#region Footer Calculation

		private void UnitsFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// A null or empty group returns before CalculationOutput is set. The amount footers
			// behave differently and write a currency zero for a null group.
			if (e.Group == null || e.Group.Items.Count == 0)
				return;

			// When the selected type is not Time, the units footer stays unset rather than showing
			// 0. The four count footers below follow the same rule.
			if (!IsHourly)
				return;

			// Cast throws InvalidCastException at enumeration if any group item is not an
			// RFActivityLogBaseDataModel. This holds for every footer handler here.
			var totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Units);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}

		private void AdjustNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
				return;

			if (!IsHourly)
				return;

			var totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.AdjustNo);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}

		private void BillableNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
				return;

			if (!IsHourly)
				return;

			var totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BillableNo);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}

		private void BilledNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
				return;

			if (!IsHourly)
				return;

			var totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BilledNo);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}

		private void BalanceNoFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			if (e.Group == null || e.Group.Items.Count == 0)
				return;

			if (!IsHourly)
				return;

			var totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BalanceNo);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}

		private void TotalDiffFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Starting at null lets the ?? below turn a missing group into a currency zero. A
			// group whose Items is empty sums to 0 as well.
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.TotalDiff);

			// Example: two rows with TotalDiff 10.50 and -3.25 give 7.25, passed to
			// CurrencyConverter for display.
			e.CalculationOutput = CurrencyConverter.Convert(totalAmount ?? 0);
		}

		private void AmountFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.Amount);

			e.CalculationOutput = CurrencyConverter.Convert(totalAmount ?? 0);
		}

		private void AdjustAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.AdjustAmount);

			e.CalculationOutput = CurrencyConverter.Convert(totalAmount ?? 0);
		}

		private void BillableAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BillableAmount);

			e.CalculationOutput = CurrencyConverter.Convert(totalAmount ?? 0);
		}

		private void BilledAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BilledAmount);

			e.CalculationOutput = CurrencyConverter.Convert(totalAmount ?? 0);
		}

		private void BalanceAmtFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(a => a.BalanceAmount);

			e.CalculationOutput = CurrencyConverter.Convert(totalAmount ?? 0);
		}

		private void HoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			// Unlike the money footers, the hour footers apply no ?? fallback, so a null group
			// hands null to DecimalConverter.Convert.
			decimal? totalAmount = null;

			// Rows whose ActivityType is not Time contribute 0. For example, a Time row with 2.5
			// hours and a non-Time row with 4 hours total 2.5.
			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(c => c.ActivityType == ActivityType.Time ? c.Hours : 0);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}

		private void AdjustHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(c => c.ActivityType == ActivityType.Time ? c.AdjustHours : 0);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}

		private void BilledHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(c => c.ActivityType == ActivityType.Time ? c.BilledHours : 0);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}

		private void BalanceHoursFooter_Calc(object sender, GroupFooterTextCalcEventArgs e)
		{
			decimal? totalAmount = null;

			if (e.Group != null)
				totalAmount = e.Group.Items.Cast<RFActivityLogBaseDataModel>().Sum(c => c.ActivityType == ActivityType.Time ? c.BalanceHours : 0);

			e.CalculationOutput = DecimalConverter.Convert(totalAmount);
		}
		#endregion //End of Footer Calculation

		#region Drilldown
		/// <summary>
		/// Called per cell to decide whether it is offered as drillable. Rows that are not
		/// RFActivityLogBaseDataModel, and columns outside the case list, return false.
		/// </summary>
		protected override bool IsCellDrilldownEnable(String columnName, object dataModel)
		{
			var drilldowndata = dataModel as RFActivityLogBaseDataModel;
			if (drilldowndata == null)
				return false;

			switch (columnName)
			{
				case "Date":
				case "CustomerDetails.Name":
				case "Activity":
				case "BillableNo":
				case "RateBasis":
				case "Rate":
				case "UnitDiff":
				case "TotalDiff":
				case "Units":
				case "AdjustNo":
				case "Amount":
				case "AdjustAmount":
				case "BillableAmount":
				case "BilledNo":
				case "BilledAmount":
				case "BalanceNo":
				case "BalanceAmount":
				case "SlipID":
				case "ViewHours":
				case "ViewAdjustHours":
				case "ViewBilledHours":
				case "ViewBalanceHours":
				case "CustomerDetails.CardID":
				case "ActivityTypeDescription":
				case "ActivityStatusDescription":
				case "UnitOfMeasure":
					// Within the listed columns, text columns with a null or empty value and a
					// RateBasis with no value are not drillable. The remaining listed columns,
					// such as Date, Rate and the amounts, are drillable whatever their value.
					if ((columnName == "CustomerDetails.Name" && string.IsNullOrEmpty(drilldowndata.CustomerDetails.Name))
					    || (columnName == "Activity" && string.IsNullOrEmpty(drilldowndata.Activity))
					    || (columnName == "RateBasis" && !drilldowndata.RateBasis.HasValue)
					    || (columnName == "SlipID" && string.IsNullOrEmpty(drilldowndata.SlipID))
					    || (columnName == "CustomerDetails.CardID" && string.IsNullOrEmpty(drilldowndata.CustomerDetails.CardID))
					    || (columnName == "ActivityTypeDescription" && string.IsNullOrEmpty(drilldowndata.ActivityTypeDescription))
					    || (columnName == "ActivityStatusDescription" && string.IsNullOrEmpty(drilldowndata.ActivityStatusDescription))
					    || (columnName == "UnitOfMeasure" && string.IsNullOrEmpty(drilldowndata.UnitOfMeasure)))
						return false;
					return true;
			}
			// Any column not named above falls through to here.
			return false;
		}

		internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
		{
			// Only data-record drilldowns carried by ReportDataRecordDrilldownEventArgs are
			// handled. Every other drilldown type leaves this method without effect.
			if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs is ReportDataRecordDrilldownEventArgs)
			{
				RFActivityLogBaseDataModel dataModel = null;
				String columnName = String.Empty;
				// GetDrilldownCellDetails supplies the clicked column name and its row model. When
				// it returns false there is nothing to open.
				if (!GetDrilldownCellDetails(drillDownArgs, out columnName, out dataModel))
					return;
				// This column list and the empty-value test below repeat IsCellDrilldownEnable.
				// Both must change together. Otherwise a cell could be shown as drillable yet open
				// nothing, or open a slip without being marked drillable.
				switch (columnName)
				{
					case "Date":
					case "CustomerDetails.Name":
					case "Activity":
					case "BillableNo":
					case "RateBasis":
					case "Rate":
					case "UnitDiff":
					case "TotalDiff":
					case "Units":
					case "AdjustNo":
					case "Amount":
					case "AdjustAmount":
					case "BillableAmount":
					case "BilledNo":
					case "BilledAmount":
					case "BalanceNo":
					case "BalanceAmount":
					case "SlipID":
					case "ViewHours":
					case "ViewAdjustHours":
					case "ViewBilledHours":
					case "ViewBalanceHours":
					case "CustomerDetails.CardID":
					case "ActivityTypeDescription":
					case "ActivityStatusDescription":
					case "UnitOfMeasure":
						// Blank text values and a missing RateBasis end the drilldown here without
						// opening a window.
						if ((columnName == "CustomerDetails.Name" && string.IsNullOrEmpty(dataModel.CustomerDetails.Name))
						    || (columnName == "Activity" && string.IsNullOrEmpty(dataModel.Activity))
						    || (columnName == "RateBasis" && !dataModel.RateBasis.HasValue)
						    || (columnName == "SlipID" && string.IsNullOrEmpty(dataModel.SlipID))
						    || (columnName == "CustomerDetails.CardID" && string.IsNullOrEmpty(dataModel.CustomerDetails.CardID))
						    || (columnName == "ActivityTypeDescription" && string.IsNullOrEmpty(dataModel.ActivityTypeDescription))
						    || (columnName == "ActivityStatusDescription" && string.IsNullOrEmpty(dataModel.ActivityStatusDescription))
						    || (columnName == "UnitOfMeasure" && string.IsNullOrEmpty(dataModel.UnitOfMeasure)))
							return;
						// Every accepted column opens the same window: the activity slip view for
						// the row's ActivitySlipRecordId in AddOrEdit mode, typed by
						// IActivitySlip.
						RFDataViewModelFactory.ShowUIWindow(UIViewType.ViewActivitySlip, typeof(Huxley.API.Entities.TimeBilling.IActivitySlip), dataModel.ActivitySlipRecordId, EditMode.AddOrEdit, null);
						break;
				}
			}
		}
		#endregion

		/// <summary>
		/// Re-read each time a units or count footer calculates, so it follows the filter's current
		/// SelectedType. The result is true only when that type equals ActivityType.Time.
		/// </summary>
		protected bool IsHourly => TimeBillingDataViewModel.PrimaryFiltersView.SelectedType.Equals(ActivityType.Time);
	}
}
