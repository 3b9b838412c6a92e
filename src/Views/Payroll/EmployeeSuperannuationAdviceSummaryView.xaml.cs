/*
 * Drives a payroll report of employee superannuation contributions: it fills the date range from
 * the data view model, computes a grand-total footer, and opens detail windows when a user drills
 * into the report. A group-header drilldown opens the employee's card. A drilldown on the
 * ContributionType cell first turns the row's category type and contribution basis into a
 * contribution kind and a payroll category interface, then opens that category's detail window.
 * The footer total is summed recursively over nested groups and is formatted as local currency
 * unless multi-currency is on.
 */
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Entities.PayrollAU;
using VALNEVIK.Huxley.API.Enums.Payroll;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Payroll;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Payroll;
using VALNEVIK.Huxley.RF.Reports.Documents.Export;
using VALNEVIK.Huxley.RF.Reports.Views.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
using VALNEVIK.Huxley.UI.API.Base;
using VALNEVIK.Huxley.UI.API.Enums;
using System;
using System.Linq;
using System.Windows.Data;

namespace VALNEVIK.Huxley.RF.Reports.Views.Payroll
{
	/// <summary>
	/// Interaction logic for EmployeeSuperannuationAdviceSummaryView.xaml.
	/// </summary>
	public partial class EmployeeSuperannuationAdviceSummaryView : ReportView
	{
		#region Constructor

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public EmployeeSuperannuationAdviceSummaryView()
		{
			InitializeComponent();
			// The handler is wired once, here, so each grand-total footer calculation of this view
			// goes through footerGrandTotal_Calc.
			footerGrandTotal.Calc += footerGrandTotal_Calc;
		}

		/// <summary>
		/// Common set ReportView fields
		/// </summary>
		protected override void SetBaseReportFields()
		{
			// set it only if we have dataviewmodel
			if (DataViewModel != null)
			{
				#region Report Date Range

				// The date range field is shown whenever a data view model exists, even if the
				// dates below are missing and its text is never set.
				this.ReportDateRangeField.Visibility = System.Windows.Visibility.Visible;

				var dvm = this.DataViewModel as EmployeeSuperannuationAdviceSummaryDataViewModel;

				if (dvm != null)
				{
					// The range is filled only when both ends are present; one open end leaves the
					// field without dates.
					if (dvm.FromDate.HasValue && dvm.ToDate.HasValue)
					{
						this.SetReportDateRangeField(dvm.FromDate.Value, dvm.ToDate.Value);
						var dataParameters = dvm.DataParameters;
					}
				}
				#endregion
			}
		}

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            // Only the ContributionType column accepts cell drilldown, which matches the single
            // column that OnReportDrilldown handles for data records.
            return columnName == "ContributionType";
        }

        /// <summary>
        /// Handles drilldown on a group header or on a column of a record.
        /// </summary>
        /// <param name="drillDownArgs">The drilldown arguments.</param>
        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            RFEmployeeSuperannuationAdviceSummaryDataModel dataModel;

            // The type test matters because GetDrilldownGroupHeader is given the base args and
            // must find the group-header specific data.
            if (drillDownArgs.DrilldownType == DrilldownType.GroupHeader && drillDownArgs as ReportGroupHeaderDrilldownEventArgs != null)
            {
                if (!GetDrilldownGroupHeader<RFEmployeeSuperannuationAdviceSummaryDataModel>(drillDownArgs, out dataModel))
                {
                    return;
                }
                // These parameters open the employee card in its integrated detail layout, and the
                // window is read-only.
                var paramData = new object[] { CardType.Employee, CardDetailType.Integrated };
                RFDataViewModelFactory.ShowUIWindow(UIViewType.EMPLOYEE_CARD_DETAIL, typeof(ICard), dataModel.EmployeeSuperDetails.Id, EditMode.ReadOnly, paramData);
            }
            else if (drillDownArgs.DrilldownType == DrilldownType.DataRecord && drillDownArgs as ReportDataRecordDrilldownEventArgs != null)
            {
                string selectedColumnName;

                if (!GetDrilldownCellDetails<RFEmployeeSuperannuationAdviceSummaryDataModel>(drillDownArgs, out selectedColumnName, out dataModel))
                    return;
                
                // Any other column that reaches here is ignored, although IsCellDrilldownEnable
                // already limits drilldown to this column.
                if (selectedColumnName == "ContributionType")
                {
                    // These defaults stay in force when no branch below matches, for example an
                    // Expense row whose basis is not Basic opens as NotApplicable with the expense
                    // category interface.
                    SuperannuationContributionBasis contributionType = SuperannuationContributionBasis.NotApplicable;
                    Type payrollExpenseType = typeof(ISuperannuationExpensePayrollCategory);
                    switch ((PayrollCategoryType)dataModel.CategoryType)
                    {
                        case PayrollCategoryType.Expense:
                            {
                                if (dataModel.ContributionBasis == Convert.ToInt32(SuperannuationContributionBasis.Basic))
                                {
                                    contributionType = SuperannuationContributionBasis.OrdinaryTimeEarnings;
                                    payrollExpenseType = typeof(ISuperannuationDeductionBeforeTaxPayrollCategory);
                                }
                            }
                            break;
                        case PayrollCategoryType.Tax:
                            {
                                if (dataModel.ContributionBasis == Convert.ToInt32(SuperannuationContributionBasis.Basic))
                                {
                                    // Example: a Tax row with a Basic basis opens as
                                    // DirectTopUpAfterTax with the after-tax deduction interface.
                                    contributionType = SuperannuationContributionBasis.DirectTopUpAfterTax;
                                    payrollExpenseType = typeof(ISuperannuationDeductionAfterTaxPayrollCategory);
                                }
                                else if (dataModel.ContributionBasis == Convert.ToInt32(SuperannuationContributionBasis.OrdinaryTimeEarnings))
                                {
                                    contributionType = SuperannuationContributionBasis.NonReportable;
                                    payrollExpenseType = typeof(ISuperannuationDeductionAfterTaxPayrollCategory);
                                }
                            }
                            break;
                        case PayrollCategoryType.Deduction:
                            {
                                // Deduction rows change only the contribution kind; the window
                                // type stays ISuperannuationExpensePayrollCategory from the
                                // default above.
                                if (dataModel.ContributionBasis == Convert.ToInt32(SuperannuationContributionBasis.Basic))
                                {
                                    contributionType = SuperannuationContributionBasis.ExcessConcessionalContributions;
                                }
                                else if (dataModel.ContributionBasis == Convert.ToInt32(SuperannuationContributionBasis.OrdinaryTimeEarnings))
                                {
                                    contributionType = SuperannuationContributionBasis.NonCashRemunerationInExcess;
                                }
                                else if (dataModel.ContributionBasis == Convert.ToInt32(SuperannuationContributionBasis.GrossPayment))
                                {
                                    contributionType = SuperannuationContributionBasis.DefinedBenefitsContributions;
                                }
                                else if (dataModel.ContributionBasis == Convert.ToInt32(SuperannuationContributionBasis.NotApplicable))
                                {
                                    contributionType = SuperannuationContributionBasis.DefinedBenefitsImplicitIndexationContributions;
                                }                                
                            }
                            break;
						default:
							// Any other category type opens no window at all.
							return;
					}

                    RFDataViewModelFactory.ShowUIWindow(UIViewType.SUPERANNUATION_CONTRIBUTION_DETAIL, payrollExpenseType, dataModel.PayrollCategoryId, EditMode.ReadOnly, new object[] { contributionType });
                }
            }
        }
        public override void OnExportTextRow(TextExportEventArgs args)
        {
            // Adds a blank line after each group footer in plain-text export, so groups are set
            // apart in the output.
            if (args.Type == ContentTypes.GroupFooter)
            {
                args.TextBuilder.AppendLine();
            }
        }
        #endregion

        #region EventHandler

        private void footerGrandTotal_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            // A null or empty group returns at once and leaves CalculationOutput unset, so the
            // footer shows nothing.
            if (e.Group == null || e.Group.Items.Count == 0)
            {
                return;
            }
            decimal totalCalc = this.Sum(e.Group, "ContributionAmount");
            if (RFDataViewModelFactory.UseMultiCurrency)
            {
                // Looks for a data row at most two levels down: the group's first item itself, or
                // else the first row of its first subgroup.
                RFEmployeeSuperannuationAdviceSummaryDataModel dataModel = (e.Group.Items.FirstOrDefault() as RFEmployeeSuperannuationAdviceSummaryDataModel) ??
                    ((CollectionViewGroup)e.Group.Items.FirstOrDefault()).Items.FirstOrDefault() as RFEmployeeSuperannuationAdviceSummaryDataModel;
                if (dataModel != null)
                {
                    // In multi-currency mode the total goes to GetForeignCurrencyAmount with a
                    // null currency instead of to the local currency format below.
                    e.CalculationOutput = RFDataViewModelFactory.GetForeignCurrencyAmount((IRptCurrency)null, totalCalc);
                    return;
                }
                
            }
            // The "c" format uses the current culture's currency symbol and default decimals.
            e.CalculationOutput = totalCalc.ToString("c");
        }

        /// <summary>
        /// Adds a field over a group and all of its nested groups through recursion; only rows of
        /// this report's data model count.
        /// </summary>
        private decimal Sum(CollectionViewGroup group, string fieldName)
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }
            decimal total = 0;
            foreach (var item in group.Items)
            {
                if (item is CollectionViewGroup)
                {
                    total += this.Sum((item as CollectionViewGroup), fieldName);
                }
                else if (item is RFEmployeeSuperannuationAdviceSummaryDataModel)
                {
                    // Only "ContributionAmount" is supported, so any other field name yields zero.
                    // Example: a group holding a row of 2 and a subgroup with rows of 10 and 5
                    // returns 17.
                    if (fieldName == "ContributionAmount")
                    {
                        total += (item as RFEmployeeSuperannuationAdviceSummaryDataModel).ContributionAmount;
                    }

                }
            }
            return total;
        }
        #endregion
    }
}
