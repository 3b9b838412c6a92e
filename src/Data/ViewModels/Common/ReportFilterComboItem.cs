/*
 * Pairs an integer key with display text; ToString returns the text, so a list that shows items by
 * ToString shows the Value.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Common
{
    public class ReportFilterComboItem
    {
        public int Key;
        public string Value;

        public override string ToString()
        {
            return Value;
        }

    }
}
