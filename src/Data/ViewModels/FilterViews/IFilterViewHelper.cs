/*
 * Contract for loading custom lists from bindings and an integer list type.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews
{
    public interface IFilterViewHelper
    {
        void LoadCustomLists(CustomListBind[] customListToBind, int listType);
    }
}
