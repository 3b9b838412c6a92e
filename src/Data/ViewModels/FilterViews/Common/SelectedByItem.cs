/*
 * Plain holder pairing a selection mode with its label, which ToString returns for display.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class SelectedByItem
    {
        public SelectedByMode Mode;
        public string SelectedByString;

        public override string ToString()
        {
            return SelectedByString;
        }
    }
}
