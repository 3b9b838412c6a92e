/*
 * Defines the supplier multi-period purchases report as a spreadsheet-style workspace. On each
 * Bind it rebuilds the period columns from the data view model's start and end periods, then runs
 * the base binding.
 */
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Purchases;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Purchases;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Purchases
{
    public class SupplierAnalysePurchasesMultiPeriodWorkspaceViewModel : SpreadsheetReportWorkspaceViewModel<SupplierAnalysePurchasesMultiPeriodView, SupplierAnalysePurchasesMultiPeriodDataViewModel>
    {
        public SupplierAnalysePurchasesMultiPeriodWorkspaceViewModel() : this(null, null)
        {
        }

        /// <summary>
        /// Differs from the item multi-period workspace only in the last base argument, which is 1
        /// here rather than 2.
        /// </summary>
        public SupplierAnalysePurchasesMultiPeriodWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters) : base(context, dataParameters, false, 1)
        {
        }

        public override void Bind()
        {
            if (DataViewModel != null)
            {
                ClearColumns();
                AddPeriodColumns(DataViewModel.StartPeriod, DataViewModel.EndPeriod);
                // A total column is added only when the start and end periods differ: 2 to 5 gets
                // one, while 5 to 5 does not.
                if (DataViewModel.StartPeriod != DataViewModel.EndPeriod)
                    AddTotalColumn();
            }
            base.Bind();
        }

        public override string Name => "Analyse Purchases [Supplier Multi-Period]";

        public override string Description => "Provides supplier dollar purchases for multiple periods in spreadsheet format, based on recorded bills, not orders or quotes.";
    }
}
