/*
 * Opens a read-only analysis window for one customer. It calls RFDataViewModelFactory.ShowUIWindow
 * with the PayrollAnalysis view type and the customer id.
 */
namespace VALNEVIK.Huxley.RF.Reports.Commands
{
    using VALNEVIK.Huxley.API.Entities;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.UI.API.Base;

    internal class ShowReceivableAnalysisWindowCommand : IShowUICommand
    {
        private readonly int _customerId;

        public ShowReceivableAnalysisWindowCommand(int customerId)
        {
            _customerId = customerId;
        }

        public void Execute()
        {
            // CardType.Customer in the trailing array is what separates this call from the payable
            // command, which passes CardType.Supplier.
            RFDataViewModelFactory.ShowUIWindow(UIViewType.PayrollAnalysis, null, _customerId, EditMode.ReadOnly, new object[] { CardType.Customer });
        }
    }
}
