/*
 * Code-behind for a grouped report that totals job-slip activity by job and, optionally, by a
 * subtotal group. The constructor attaches the same Calc handlers to both the job-group footer
 * fields and the grand-total footer fields. Each numeric handler walks its group recursively
 * through Sum and writes a formatted total. The subtotal group's header and footer start
 * collapsed. They are shown or hidden from the SUBTOTALBYGROUP report parameter when the data
 * context changes, and from the "SubtotalByGroup" property tag when a report property changes. A
 * group-header drilldown on a job opens that job's activity window.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Services.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.TimeBilling.ActivityLog;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.TimeBilling;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.TimeBilling;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.UI.API.Base;
using System.Text;
using System;
using System.Windows.Data;


namespace VALNEVIK.Huxley.RF.Reports.Views.TimeBilling

{
	/// <summary>
	/// Interaction logic for JobSlipSummaryView.xaml
	/// </summary>
	public partial class JobSlipSummaryView : ReportView
	{
		/// <summary>
		/// Uses a safe `as` cast, so this is null when the data view model is another type;
		/// SetBaseReportFields relies on that null check.
		/// </summary>
		private JobSlipSummaryDataViewModel TimeBillingDataViewModel
		{
			get
			{
				return base.DataViewModel as JobSlipSummaryDataViewModel;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public JobSlipSummaryView()
			: base()
		{
			// Must run before the lines below, because SubTotalGroup and the footer fields are the
			// named elements it creates.
			InitializeComponent();

			//Sets default visiblity when Subtotal is on : When off it is different.
			SubTotalGroup.GroupHeaderVisiblity = Visibility.Collapsed;
			SubTotalGroup.GroupFooterVisiblity = Visibility.Collapsed;

			// Handlers are attached once, here, so they stay for the view's lifetime; attaching
			// again would raise each Calc twice.
			JobGroupFooterCalc();
			FooterGrandTotalCalc();
		}

		protected override void OnReportDataViewPropertyChanged( object sender, ReportDataViewPropertyChangedEventArgs e )
		{
			if ( !string.IsNullOrEmpty( e.PropertyTag ) )
			{
				// Stays false when NewValue is null or not a boolean string: "True" parses to
				// true, while "1" or "yes" leave it false.
				bool value = false;

				if ( e.NewValue != null )
				{
					bool.TryParse( e.NewValue.ToString(), out value );
				}

				if ( e.PropertyTag == "SubtotalByGroup" )
				{
					SubTotalGroup.GroupHeaderVisiblity = value == true ? Visibility.Visible : Visibility.Collapsed;
					SubTotalGroup.GroupFooterVisiblity = value == true ? Visibility.Visible : Visibility.Collapsed;
				}
				// Runs for every non-empty tag, not only SubtotalByGroup, so styles are reapplied
				// after any tagged property change.
				UpdateGroupStyles( false );
			}
		}

		/// <summary>
		/// Unlike TimeBillingDataViewModel, this uses a direct cast and throws if the data view
		/// model is another type.
		/// </summary>
		protected new JobSlipSummaryDataViewModel DataViewModel
		{
			get { return (JobSlipSummaryDataViewModel) base.DataViewModel; }
		}

		protected override void OnViewDataContextChanged( DependencyPropertyChangedEventArgs e )
		{
			base.OnViewDataContextChanged( e );

			// Defaults to false when the parameter is absent, which collapses the subtotal header
			// and footer.
			bool value = DataViewModel.GetReportParameter<bool>( "SUBTOTALBYGROUP", false );
			//Sets default visiblity when Subtotal is on : When off it is different.
			SubTotalGroup.GroupHeaderVisiblity = value == true ? Visibility.Visible : Visibility.Collapsed;
			SubTotalGroup.GroupFooterVisiblity = value == true ? Visibility.Visible : Visibility.Collapsed;

			UpdateGroupStyles( false );
		}

		private void FooterGrandTotalCalc()
		{
			footerGrandBillableAmt.Calc += BillableAmtFooter_Calc;
			footerGrandBilledAmt.Calc += BilledAmtFooter_Calc;
			footerGrandBalanceAmt.Calc += BalanceAmtFooter_Calc;
			footerGrandAmount.Calc += AmountFooter_Calc;
			footerGrandAdjustAmt.Calc += AdjustAmtFooter_Calc;
			footerGrandEstCost.Calc += EstCostFooter_Calc;
			footerGrandEstProfit.Calc += EstProfitFooter_Calc;
			footerGrandHours.Calc += HoursFooter_Calc;
			footerGrandAdjustHours.Calc += AdjustHoursFooter_Calc;
			footerGrandBilledHours.Calc += BilledHoursFooter_Calc;
			footerGrandBalanceHours.Calc += BalanceHoursFooter_Calc;
		}
		private void JobGroupFooterCalc()
		{
			TotalTextFooter.Calc += JobTotalTextFooter_Calc;
			BillableAmtFooter.Calc += BillableAmtFooter_Calc;
			BilledAmtFooter.Calc += BilledAmtFooter_Calc;
			BalanceAmtFooter.Calc += BalanceAmtFooter_Calc;
			AmountFooter.Calc += AmountFooter_Calc;
			AdjustAmtFooter.Calc += AdjustAmtFooter_Calc;
			EstCostFooter.Calc += EstCostFooter_Calc;
			EstProfitFooter.Calc += EstProfitFooter_Calc;
			HoursFooter.Calc += HoursFooter_Calc;
			AdjustHoursFooter.Calc += AdjustHoursFooter_Calc;
			BilledHoursFooter.Calc += BilledHoursFooter_Calc;
			BalanceHoursFooter.Calc += BalanceHoursFooter_Calc;
		}

		private void JobTotalTextFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			// Total Text<JobNo>
			if ( e.Group != null ) 
			{
				// Group.Name holds the grouping key; only a job key gets a label.
				if ( e.Group.Name is RFJobSlipDetailParentDataModel )
				{

					// When subtotals are by Employee, CalculationOutput is left untouched, so no
					// "Total:" text is written.
					if ( !TimeBillingDataViewModel.SubtotalByGroup.Equals( SubtotalBy.Employee ) )
					{
						RFJobSlipDetailParentDataModel job = e.Group.Name as RFJobSlipDetailParentDataModel;
						// For example, a job with JobNo "J100" produces "J100 Total:".
						e.CalculationOutput = string.Format( "{0} Total:", job.JobNo );
					}
				}
			}
		}

		private void BillableAmtFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			// A null or empty group returns early and leaves CalculationOutput as it was, rather
			// than writing a zero total.
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "BillableAmount" );
			// The "c" format uses the current culture's currency symbol and decimal places.
			e.CalculationOutput = outputVal.ToString( "c" );
		}

		private void BilledAmtFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "BilledAmount" );
			e.CalculationOutput = outputVal.ToString( "c" );
		}

		private void BalanceAmtFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "BalanceAmount" );
			e.CalculationOutput = outputVal.ToString( "c" );
		}

		private void AmountFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "Amount" );
			e.CalculationOutput = outputVal.ToString( "c" );
		}

		private void AdjustAmtFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "AdjustAmt" );
			e.CalculationOutput = outputVal.ToString( "c" );
		}

		private void EstCostFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "EstCost" );
			e.CalculationOutput = outputVal.ToString( "c" );
		}

		private void EstProfitFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "EstProfit" );
			e.CalculationOutput = outputVal.ToString( "c" );
		}

		private void HoursFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "Hours" );
			// Hours use DecimalConverter instead of currency formatting; the same applies to the
			// other hour totals.
			e.CalculationOutput = DecimalConverter.Convert( outputVal, null );
		}

		private void AdjustHoursFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "AdjustHours" );
			e.CalculationOutput = DecimalConverter.Convert( outputVal, null );
		}

		private void BilledHoursFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "BilledHours" );
			e.CalculationOutput = DecimalConverter.Convert( outputVal, null );
		}

		private void BalanceHoursFooter_Calc( object sender, GroupFooterTextCalcEventArgs e )
		{
			if ( e.Group == null || e.Group.Items.Count == 0 )
			{
				return;
			}

			decimal outputVal = Sum( e.Group, "BalanceHours" );
			e.CalculationOutput = DecimalConverter.Convert( outputVal, null );
		}


		/// <summary>
		/// Adds the named field across a group, recursing into nested subgroups so that a job total
		/// includes every subtotal group inside it. For example, a subgroup with Hours of 1.5 and 2
		/// plus a direct item with 0.5 gives 4.0. Items that are neither groups nor
		/// RFActivityLogBaseDataModel add nothing.
		/// </summary>
		private decimal Sum( CollectionViewGroup group, string fieldName )
		{
			if ( group == null || group.Items.Count == 0 )
			{
				return decimal.Zero;
			}

			// new decimal() is zero, the same starting value as decimal.Zero.
			decimal total = new decimal();

			foreach ( var item in group.Items )
			{
				if ( item is CollectionViewGroup )
				{
					total += Sum( item as CollectionViewGroup, fieldName );
				}
				else if ( item is RFActivityLogBaseDataModel )
				{
					// The string keys are the ones passed by the Calc handlers; "AdjustAmt" reads
					// the AdjustAmount property.
					switch ( fieldName )
					{
						case "BilledAmount":
							total += ( ( (RFActivityLogBaseDataModel) item ).BilledAmount );
							break;
						case "BillableAmount":
							total += ( ( (RFActivityLogBaseDataModel) item ).BillableAmount );
							break;
						case "BalanceAmount":
							total += ( (RFActivityLogBaseDataModel) item ).BalanceAmount;
							break;
						case "Amount":
							total += ( (RFActivityLogBaseDataModel) item ).Amount;
							break;
						case "AdjustAmt":
							total += ( (RFActivityLogBaseDataModel) item ).AdjustAmount;
							break;
						case "Hours":
							total += ( (RFActivityLogBaseDataModel) item ).Hours;
							break;
						case "AdjustHours":
							total += ( (RFActivityLogBaseDataModel) item ).AdjustHours;
							break;
						case "BilledHours":
							total += ( (RFActivityLogBaseDataModel) item ).BilledHours;
							break;
						case "BalanceHours":
							total += ( (RFActivityLogBaseDataModel) item ).BalanceHours;
							break;
						case "EstCost":
							total += ( (RFActivityLogBaseDataModel) item ).EstCost;
							break;
						case "EstProfit":
							total += ( (RFActivityLogBaseDataModel) item ).EstProfit;
							break;
						// An unrecognised field name adds nothing, so a mistyped key gives a total
						// of 0 with no error.
						default:
							break;
					}
				}
			}
			
			return total;
		}

		protected override void SetBaseReportFields()
		{
			if ( TimeBillingDataViewModel != null )
			{
				// The date range is set only when both start and end dates are present; otherwise
				// the field is not set.
				if ( TimeBillingDataViewModel.StartDate.HasValue && TimeBillingDataViewModel.EndDate.HasValue )
				{
					base.SetReportDateRangeField( TimeBillingDataViewModel.StartDate.Value, TimeBillingDataViewModel.EndDate.Value );
				}
			}
		}

		internal override void OnReportDrilldown( ReportDrilldownEventArgs drillDownArgs )
		{
			// Only group-header drilldowns are handled; every other drilldown type is ignored.
			if ( drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs is ReportGroupHeaderDrilldownEventArgs )
			{
				ReportGroupHeaderDrilldownEventArgs e = (ReportGroupHeaderDrilldownEventArgs) drillDownArgs;
				RFJobSlipDetailParentDataModel parentDataModel = e.GroupByItem as RFJobSlipDetailParentDataModel;

				// GroupByItem is null when the header is not a job, for example an employee
				// grouping, so nothing opens. For a job, the activity window opens in update mode
				// using the model's runtime type and Id.
				if (parentDataModel != null)
				{
                    //Parent Level - Job. Show Job's Activities.
                    RFDataViewModelFactory.ShowUIWindow(UIViewType.Activity, parentDataModel.GetType(), parentDataModel.Id, EditMode.Update);
				}
			}
		}

	}
}
