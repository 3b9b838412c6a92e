using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Date-range filter panel with a combo over the cards of every type, which sets SELECTEDCARDS
    /// and SHOWINACTIVECARDS; with showCardFilter false it only sets the dates.
    /// </summary>
    public class ReportDateRangeWithAllCardsCombo : ReportDateRangeWithCardCombo
    {
        public ReportDateRangeWithAllCardsCombo(IReportDataViewModel reportDataViewModel, bool showCardFilter = true)
            : base(reportDataViewModel, showCardFilter ? new CardsSelectionControl() : null, "Cards:", false)
        {
        }
    }
}
