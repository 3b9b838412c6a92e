/*
 * Spreadsheet workspace view model for a multi-period balance sheet. Bind rebuilds the columns
 * from the data view model before calling the base Bind. The Period13 option decides whether the
 * StartPeriod to EndPeriod columns, the 13th period column or both are added, in that order.
 * Unlike the profit and loss counterpart, it adds no total column.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
    using VALNEVIK.Huxley.API.Enums;

    #endregion 

    public class BalanceSheetMultiPeriodSpreadsheetWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<BalanceSheetSpreadsheetView, BalanceSheetMultiPeriodSpreadsheetDataViewModel>
    {
        public BalanceSheetMultiPeriodSpreadsheetWorkspaceViewModel()
            : this(null, null)
        { }

        public BalanceSheetMultiPeriodSpreadsheetWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        {}

        public new BalanceSheetMultiPeriodSpreadsheetDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        public override string Name
        {
            get { return "Balance Sheet [Multi-Period]"; }
        }

        public override string Description
        {
            get { return "Provides the balance sheet for multiple periods in spreadsheet format."; }
        }

        public override void Bind()
        {
            if (this.DataViewModel != null)
            {
                this.ClearColumns();
                
                // Skipped only for OnlyShow13, so every other option gets the reporting period
                // columns.
                if (this.DataViewModel.SelectedPeriod13Option != Period13Options.OnlyShow13)
                {
                    this.AddPeriodColumns(
                        this.DataViewModel.StartPeriod,
                        this.DataViewModel.EndPeriod);
                }

                // Skipped only for OnlyShowReportingPeriods. ShowAll therefore gets the period
                // columns followed by the 13th column, and OnlyShow13 gets that column alone.
                if (this.DataViewModel.SelectedPeriod13Option != Period13Options.OnlyShowReportingPeriods)
                {
                    this.Add13thPeriodColumn();
                }
            }

            base.Bind();
        }
    }
}
