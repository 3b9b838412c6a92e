using VALNEVIK.Huxley.RF.API.Reports.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Date-range filter panel that can show a combo over the cards of every type. Without the
    /// combo it only sets the dates, leaving the card filter to the ribbon.
    /// </summary>
    public class ReportDateRangeWithAllCardsCombo : ReportDateRangeWithCardCombo
    {
        public ReportDateRangeWithAllCardsCombo(IReportDataViewModel reportDataViewModel, bool showCardFilter = false)
            : base(reportDataViewModel, showCardFilter ? new CardsSelectionControl() : null, "Cards:", false)
        {
        }
    }
}
