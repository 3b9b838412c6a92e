/*
 * Defines the accrual card transactions report by pairing CardTransactionsView with
 * CardTransactionsDataViewModel through the report workspace base. All loading and display logic
 * comes from the base and the data view model. The parameterless constructor chains to the main
 * one with nulls.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    public class CardTransactionsWorkspaceViewModel : ReportWorkspaceViewModelBase<Views.Cards.CardTransactionsView, Data.ViewModels.Cards.CardTransactionsDataViewModel>
    {
        public CardTransactionsWorkspaceViewModel()
            : this(null, null)
        {
        }

        public CardTransactionsWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// Name and Description are constant strings, identical for every instance.
        /// </summary>
        public override string Name
        {
            get { return "Card Transactions [Accrual]"; }
        }

        public override string Description
        {
            get { return "Displays all the transactions that have been linked to the selected card(s)."; }
        }
    }
}
