/*
 * Fills custom-list label and item controls for filter views from lookups fetched through a
 * data-view-model factory wrapper. LoadCustomLists batches the work into two fetches: list
 * definitions for every distinct index of the given type, then values for every resulting list id.
 * BindControl then matches each bind entry against these in-memory arrays.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.Presentation.API.PresentationEntities;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews
{
    public class FilterViewHelper : IFilterViewHelper
    {
        private readonly IRFDataViewModelFactoryWrapper _dataViewModelFactory;

        /// <summary>
        /// The parameterless constructor chains to the injecting overload with a new
        /// RFDataViewModelFactoryWrapper.
        /// </summary>
        public FilterViewHelper()
            : this(new RFDataViewModelFactoryWrapper())
        {
        }

        public FilterViewHelper(IRFDataViewModelFactoryWrapper dataViewModelFactory)
        
        {
            _dataViewModelFactory = dataViewModelFactory;
        }

        #region Help Methods for Custom Lists

        public void LoadCustomLists(CustomListBind[] customListToBind, int listType)
        {
            // An empty array returns before any fetch; a null array would make Any throw
            // ArgumentNullException.
            if (!customListToBind.Any())
            {
                return;
            }

            // Distinct means two controls sharing an index cause only one lookup for that index.
            var listIndexs = customListToBind.Select(t => t.ListIndex).Distinct();
            // ToArray materialises the lists once, so the id projection and every BindControl call
            // reuse the same array.
            var customLists = _dataViewModelFactory.GetCustomLists(listIndexs, listType).ToArray();

            var customListIds = customLists.Select(t => t.Id).Distinct();
            var customListValues = _dataViewModelFactory.GetCustomListValue(customListIds).ToArray();

            foreach (var t in customListToBind)
            {
                BindControl(listType, t, customLists, customListValues);
            }
        }

        private static void BindControl(int listType, CustomListBind toBind,
            IEnumerable<ICustomListLookup> customLists,
            IEnumerable<ICustomListValueLookup> customListValues)
        {
            var customComboBox = toBind.ComboBoxControl;
            // Clearing comes before the lookup, so a control whose list is not found ends up empty
            // rather than keeping old items.
            customComboBox.Items.Clear();

            
            // SingleOrDefault throws if more than one list matches both index and type; no match
            // returns null and leaves the label untouched.
            var customList = customLists.SingleOrDefault(t => t.ListIndex == toBind.ListIndex && t.ListType == listType);
            if (customList == null)
                return;

            if (toBind.LabelControl != null)
                toBind.LabelControl.Text = string.Concat(customList.ListName, ":");

            // Values are sorted by Value, and a blank entry goes first, so values B and A become
            // '', A, B.
            var customListValue = customListValues.Where(t => t.CustomListID == customList.Id).OrderBy(c => c.Value);
            customComboBox.Items.Add(string.Empty);
            foreach (var t in customListValue)
            {
                customComboBox.Items.Add(t.Value);
            }
        }

        #endregion
    }
}
