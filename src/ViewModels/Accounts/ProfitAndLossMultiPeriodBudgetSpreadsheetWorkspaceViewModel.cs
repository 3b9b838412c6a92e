/*
 * Spreadsheet workspace view model for profit and loss budget figures. When a data view model is
 * present, Bind clears the columns and adds columns from StartPeriod to EndPeriod. It appends a
 * total column only when the two periods differ, then calls the base Bind.
 */
namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Accounts
{
    #region Using Directives

    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss;
    using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Views.Accounts;

    #endregion

    public class ProfitAndLossMultiPeriodBudgetSpreadsheetWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<ProfitAndLossSpreadsheetView, ProfitAndLossMultiPeriodBudgetSpreadsheetDataViewModel>
    {
        /// <summary>
        /// Hides the inherited property with one that returns the same base value, which may be
        /// null.
        /// </summary>
        public new ProfitAndLossMultiPeriodBudgetSpreadsheetDataViewModel DataViewModel
        {
            get { return base.DataViewModel; }
        }

        public ProfitAndLossMultiPeriodBudgetSpreadsheetWorkspaceViewModel()
            : this(null, null)
        {
        }

        public ProfitAndLossMultiPeriodBudgetSpreadsheetWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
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

                // For example, StartPeriod 3 and EndPeriod 5 get the period columns followed by a
                // total. If StartPeriod and EndPeriod are both 4, only the period columns are
                // added, with no total.
                if(this.DataViewModel.StartPeriod != this.DataViewModel.EndPeriod)
                {
                    this.AddTotalColumn();
                }
            }

            base.Bind();
        }

        public override string Name
        {
            get { return "Profit & Loss [Multi-Period Budget]"; }
        }

        public override string Description
        {
            get { return "Provides the monthly budgeted amounts for profit & loss accounts in spreadsheet format."; }
        }
    }
}
