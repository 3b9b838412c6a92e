/*
 * Defines the item multi-period purchases report as a spreadsheet-style workspace. It pairs its
 * view and data view model types with the shared base. On each Bind it rebuilds the period columns
 * from the data view model's range, then hands off to the base binding.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class ItemAnalysePurchasesMultiPeriodWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<ItemAnalysePurchasesMultiPeriodView, ItemAnalysePurchasesMultiPeriodDataViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with a null context and null data parameters.
        /// </summary>
        public ItemAnalysePurchasesMultiPeriodWorkspaceViewModel() : this(null, null)
        {
        }

        public ItemAnalysePurchasesMultiPeriodWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters, false, 2)
        {
        }

        public override void Bind()
        {
            if (DataViewModel != null)
            {
                ClearColumns();
                AddPeriodColumns(DataViewModel.StartPeriod, DataViewModel.EndPeriod);
                // A total column is added only when the start and end periods differ: StartPeriod
                // 1 with EndPeriod 4 gets one, while 3 to 3 does not.
                if (DataViewModel.StartPeriod != DataViewModel.EndPeriod)
                    AddTotalColumn();
            }
            // Runs whether or not DataViewModel is set, and always after any column rebuild above.
            base.Bind();
        }

        public override string Name => "Analyse Purchases [Item Multi-Period]";

        public override string Description => "Provides your choice of item dollar purchases, item quantities purchased, or item cost of sales for multiple periods in spreadsheet format, based on recorded bills, not including orders or quotes.";
    }
}
