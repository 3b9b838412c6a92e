/*
 * Opens a read-only analysis window for one supplier. It calls RFDataViewModelFactory.ShowUIWindow
 * with the PayrollAnalysis view type and the supplier id.
 */
namespace VALNEVIK.Huxley.RF.Reports.Commands
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.UI.API.Base;

    internal class ShowPayableAnalysisWindowCommand : IShowUICommand
    {
        private readonly int _supplierId;

        public ShowPayableAnalysisWindowCommand(int supplierId)
        {
            _supplierId = supplierId;
        }

        public void Execute()
        {
            // The card type in the trailing array is what separates this call from the receivable
            // command, which passes the same view type with CardType.Customer.
            RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollAnalysis, null, _supplierId, EditMode.ReadOnly, new object[] { CardType.Supplier });
        }
    }
}
