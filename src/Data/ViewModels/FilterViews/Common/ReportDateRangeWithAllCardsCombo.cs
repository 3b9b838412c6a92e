using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Date-range filter panel that sets the dates; with showCardFilter true it also shows a combo
    /// over the cards of every type, which sets SELECTEDCARDS and SHOWINACTIVECARDS.
    /// </summary>
    public class ReportDateRangeWithAllCardsCombo : ReportDateRangeWithCardCombo
    {
        public ReportDateRangeWithAllCardsCombo(IReportDataViewModel reportDataViewModel, bool showCardFilter = false)
            : base(reportDataViewModel, showCardFilter ? new CardsSelectionControl() : null, "Cards:", false)
        {
        }
    }
}
