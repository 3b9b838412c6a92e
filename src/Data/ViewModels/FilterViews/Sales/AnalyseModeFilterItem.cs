/*
 * Pairs an analyse mode with its display label, which ToString returns for the combo box to show.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    public class AnalyseModeFilterItem
    {
        public AnalyseMode Mode;
        public string AnalyseModeString;

        public override string ToString()
        {
            return AnalyseModeString;
        }
    }
}
