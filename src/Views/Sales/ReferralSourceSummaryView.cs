/*
 * Code-behind for a referral source summary report view. The constructor hooks the TotalReferrral
 * group footer so each group shows a currency total. SetBaseReportFields fills the date range
 * caption from the view model's filter. IsCellDrilldownEnable and OnReportDrilldown work as a
 * pair: only the ReferralSourceName cell of an RFReferralSourceSummaryDataModel row is offered for
 * drilldown, and clicking it opens the sales info setup window.
 */
namespace VALNEVIK.Huxley.RF.Reports.Views.Sales
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;

	using VALNEVIK.Huxley.RF.API.Core.ViewModels;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels;
	using VALNEVIK.Huxley.RF.Data.Models.DataModels.Sales;
	using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
	using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
	using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
	using VALNEVIK.Huxley.UI.API.Base;
	using VALNEVIK.Huxley.UI.API.Enums;

    /// <summary>
    /// Interaction logic for ReferralSourceSummaryView.xaml
    /// </summary>
    public partial class ReferralSourceSummaryView
    {
        public ReferralSourceSummaryView()
        {
            this.InitializeComponent();
            // The handler is attached after InitializeComponent, because TotalReferrral comes from
            // the XAML and is only set once the component has been initialised.
            this.TotalReferrral.Calc += this.TotalReferrral_Calc;
        }

        private void TotalReferrral_Calc(object sender, GroupFooterTextCalcEventArgs e)
        {
            decimal sum = 0;
            if (e.Group != null)
            {
                // Each amount is rounded to cents before summing, so the footer adds up the
                // rounded row values. For example, 1.005 and 2.004 become 1.01 and 2.00, which
                // gives 3.01.
                sum = e.Group.Items.Cast<RFReferralSourceSummaryDataModel>().Sum(a => Math.Round(a.Amount, 2, MidpointRounding.AwayFromZero));
            }
            // When there is no group, this shows zero formatted as currency.
            e.CalculationOutput = sum.ToString("c");
        }
        protected override void SetBaseReportFields()
        {
            if (this.DataViewModel != null && this.DataViewModel is ReferralSourceSummaryDataViewModel)
            {
                this.ReportDateRangeField.Visibility = Visibility.Visible;

                var viewModel = this.DataViewModel as ReferralSourceSummaryDataViewModel;
                // A missing bound becomes an empty string, so an open start gives text that begins
                // with " To ".
                string from = viewModel.DateRangeFilter.From.HasValue ? viewModel.DateRangeFilter.From.Value.ToShortDateString() : string.Empty;
                string to = viewModel.DateRangeFilter.To.HasValue ? viewModel.DateRangeFilter.To.Value.ToShortDateString() : string.Empty;

                ReportDateRangeField.Text = string.Format("{0} To {1}", from, to);
            }
        }

        protected override bool IsCellDrilldownEnable(string columnName, object dataModel)
        {
            if (!(dataModel is RFReferralSourceSummaryDataModel))
            {
                return false;
            }

            // No other column of this model opens a drilldown.
            if (columnName == "ReferralSourceName")
            {
                return true;
            }

            return false;
        }

        internal override void OnReportDrilldown(ReportDrilldownEventArgs drillDownArgs)
        {
            if (drillDownArgs.DrilldownType == DrilldownType.DataRecord
                && drillDownArgs is ReportDataRecordDrilldownEventArgs)
            {
                IRFDataModel data = (drillDownArgs as ReportDataRecordDrilldownEventArgs).DataObject;

                if (data != null)
                {
                    RFReferralSourceSummaryDataModel dataModel = null;
                    string columnName = string.Empty;
                    // If the cell details can't be resolved, the method returns quietly and
                    // nothing opens.
                    if (!this.GetDrilldownCellDetails<RFReferralSourceSummaryDataModel>(drillDownArgs, out columnName, out dataModel))
                    {
                        return;
                    }

                    if (columnName == "ReferralSourceName")
                    {
                        //Id > 0 mean Referral Source record
                        SalesPurchaseInfoType iType = data.Id > 0 ? SalesPurchaseInfoType.ReferralSource : SalesPurchaseInfoType.UnspecifiedReferral;
                        // The window is opened in EditView mode. The type chosen above decides
                        // between a referral source entry and the unspecified referral entry.
                        RFDataViewModelFactory.ShowUIWindow(UIViewType.SalesInfoSetup, null, null, EditMode.EditView, iType);
                        return;
                    }

                }
            }
        }

    }
}
