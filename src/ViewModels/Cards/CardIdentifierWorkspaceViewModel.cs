/*
 * Defines the identifiers report by pairing CardIdentifierView with CardIdentifierDataViewModel
 * through the report workspace base. It adds only a fixed name and description. The parameterless
 * constructor chains to the main one with null context and parameters.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    public class CardIdentifierWorkspaceViewModel : ReportWorkspaceViewModelBase<Views.Cards.CardIdentifierView,
        Data.ViewModels.Cards.CardIdentifierDataViewModel>
    {
        public CardIdentifierWorkspaceViewModel()
            : this(null, null)
        {
        }

        public CardIdentifierWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// Both texts are constants and are independent of the context and the data parameters.
        /// </summary>
        public override string Name
        {
            get { return "Identifiers"; }
        }

        public override string Description
        {
            get { return "A list of your identifiers and their descriptions."; }
        }
    }
}
