/*
 * Defines the detailed card list report by binding CardDetailView to CardListDetailDataViewModel
 * through the report workspace base. It adds nothing beyond a fixed name and description. The
 * parameterless constructor passes null context and parameters on to the main constructor.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    public class CardListDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<Views.Cards.CardDetailView, Data.ViewModels.Cards.CardListDetailDataViewModel>

    {
        public CardListDetailWorkspaceViewModel()
            : this(null, null)
        {
        }

        public CardListDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// Name and Description return literals, the same for every instance.
        /// </summary>
        public override string Name
        {
            get { return "Card List [Detail]"; }
        }

        public override string Description
        {
            get { return "A list of the cards with all card information."; }
        }
    }
}
