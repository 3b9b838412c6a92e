/*
 * Defines the summary card list report by combining CardSummaryListView with
 * CardListSummaryDataViewModel in the report workspace base. The class itself supplies only
 * constant name and description text. Its parameterless constructor forwards null context and
 * parameters to the main constructor.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Cards
{
    public class CardListSummaryWorkspaceViewModel : ReportWorkspaceViewModelBase<Views.Cards.CardSummaryListView,
                                           Data.ViewModels.Cards.CardListSummaryDataViewModel>

    {
        public CardListSummaryWorkspaceViewModel()
            : this(null, null)
        {
        }

        public CardListSummaryWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
            : base(context, dataParameters, null)
        {
        }

        /// <summary>
        /// These strings are fixed and ignore the service context and parameters.
        /// </summary>
        public override string Name
        {
            get { return "Card List [Summary]"; }
        }

        public override string Description
        {
            get { return "A list of the cards in your card file."; }
        }
    }
}
