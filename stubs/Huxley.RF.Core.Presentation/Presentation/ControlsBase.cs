// Stand-in for the host's base list controls (VALNEVIK.Huxley.RF.Core.Presentation.Controls.Base).
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;

namespace VALNEVIK.Huxley.RF.Core.Presentation.Controls.Base
{
    /// <summary>List view whose columns the user can sort by clicking their headers.</summary>
    public class CustomListView : ListView
    {
        /// <summary>The column the list is sorted by, or null.</summary>
        public SortingColumnInfo SortingColumn { get; set; }

        public void ClearSorting()
        {
            SortingColumn = null;
            Items.SortDescriptions.Clear();
        }
    }

    /// <summary>Grid view column that knows the property it sorts by.</summary>
    public class CustomGridViewColumn : GridViewColumn
    {
        public string SortPropertyName { get; set; }
    }
}
