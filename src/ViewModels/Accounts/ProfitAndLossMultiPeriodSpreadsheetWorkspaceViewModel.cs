/*
 * Spreadsheet workspace view model for a multi-period profit and loss report. Bind rebuilds the
 * columns before the base Bind runs. It adds period columns unless the option is OnlyShow13, then
 * a 13th period column unless the option is OnlyShowReportingPeriods, then possibly a total
 * column, in that order. Whether the total is added depends on both the Period13 option and
 * whether StartPeriod and EndPeriod differ.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;
    using VALNEVIK.Huxley.API.Enums;

    #endregion

    public class ProfitAndLossMultiPeriodSpreadsheetWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<ProfitAndLossSpreadsheetView, ProfitAndLossMultiPeriodSpreadsheetDataViewModel>
    {
        public new ProfitAndLossMultiPeriodSpreadsheetDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        public ProfitAndLossMultiPeriodSpreadsheetWorkspaceViewModel()
            : this(null, null)
        { }

        public ProfitAndLossMultiPeriodSpreadsheetWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override void Bind()
        {
            if (this.DataViewModel != null)
            {
                // Clearing first means the column set reflects only this call's option and
                // periods.
                this.ClearColumns();

                if (this.DataViewModel.SelectedPeriod13Option != Period13Options.OnlyShow13)
                {
                    this.AddPeriodColumns(
                        this.DataViewModel.StartPeriod,
                        this.DataViewModel.EndPeriod);
                }

                if (this.DataViewModel.SelectedPeriod13Option != Period13Options.OnlyShowReportingPeriods)
                {
                    this.Add13thPeriodColumn();
                }
                // The display logic is such:
                //  - if Period 13 is not being displayed and start/end period are the same, don't show the total column.
                //  - Otherwise, show the total column (whether in entirety or just period 13)
                if ((this.DataViewModel.SelectedPeriod13Option != Period13Options.OnlyShow13 && this.DataViewModel.StartPeriod != this.DataViewModel.EndPeriod)
                    || this.DataViewModel.SelectedPeriod13Option == Period13Options.ShowAll)
                {
                    // Traced through the condition, OnlyShowReportingPeriods adds a total when the
                    // periods differ and none when they are equal. ShowAll always adds one, even
                    // with equal periods. OnlyShow13 never does, since neither clause holds for
                    // it.
                    this.AddTotalColumn();
                }
            }

            // Reached even with no data view model, in which case any existing columns stay in
            // place.
            base.Bind();
        }

        public override string Name
        {
            get { return "Profit & Loss [Multi-Period]"; }
        }

        public override string Description
        {
            get { return "Provides the P&L for multiple periods in spreadsheet format."; }
        }
    }
}
