namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Item selection pane of the inventory filters; ItemType names the set of items a
    /// selection parameter asks for.
    /// </summary>
    public class ReportItemSelectionFilterPane
    {
        public enum ItemType
        {
            ALL_ITEMS
        }
    }
}
