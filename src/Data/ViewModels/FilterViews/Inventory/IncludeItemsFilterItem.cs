/*
 * Pairs an IncludeItems value with its display text. ToString returns that text, so a combo box
 * shows the label.
 */
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public class IncludeItemsFilterItem
    {
        public IncludeItems IncludeItems;
        public string IncludeItemsString;

        public override string ToString()
        {
            return IncludeItemsString;
        }
    }
}
