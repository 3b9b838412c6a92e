/*
 * Spreadsheet report workspace view model for balance sheet budget figures. Its only logic is in
 * Bind. When a data view model is present, Bind clears the column set and adds period columns from
 * the model's StartPeriod to EndPeriod. It then hands off to the base Bind, so these columns exist
 * before base binding runs.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class BalanceSheetMultiPeriodBudgetSpreadsheetWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<BalanceSheetSpreadsheetView, BalanceSheetMultiPeriodBudgetSpreadsheetDataViewModel>
    {
        /// <summary>
        /// Hides the inherited DataViewModel with a property of the same type that returns the base
        /// value unchanged, so it can be null.
        /// </summary>
        public new BalanceSheetMultiPeriodBudgetSpreadsheetDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        public BalanceSheetMultiPeriodBudgetSpreadsheetWorkspaceViewModel()
            : this(null, null)
        { }

        public BalanceSheetMultiPeriodBudgetSpreadsheetWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters)
        { }

        public override void Bind()
        {
            if (this.DataViewModel != null)
            {
                this.ClearColumns();
    
                this.AddPeriodColumns(
                    this.DataViewModel.StartPeriod,
                    this.DataViewModel.EndPeriod);
            }

            // Reached with or without a data view model; when there is none, the columns are left
            // as they were.
            base.Bind();
        }

        public override string Name
        {
            get { return "Balance Sheet [Multi-Period Budget]"; }
        }

        public override string Description
        {
            get { return "Provides the monthly budgeted amounts for balance sheet accounts in spreadsheet format."; }
        }
    }
}
