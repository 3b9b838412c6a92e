/*
 * Provides a ribbon combo box offering the four IncludeItems options with localised text.
 * OnInitialized builds one IncludeItemsFilterItem per map entry, adds it to Items and selects the
 * All entry. SelectedValue converts between the enum and the selected item in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Inventory;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public class IncludeItemsComboBox : RFRibbonComboBox
    {
        /// <summary>
        /// The map is built per instance when the control is constructed, so each label's localised
        /// text is fetched at that time.
        /// </summary>
        private readonly Dictionary<IncludeItems, string> _includeItemsMap = new Dictionary<IncludeItems, string>
        {
            { IncludeItems.All, RFLocalisationUtil.GetRFLocalisedText(IncludeItems.All) }, 
            { IncludeItems.Specifically, RFLocalisationUtil.GetRFLocalisedText(IncludeItems.Specifically) }, 
            { IncludeItems.Out_Of_Stock, RFLocalisationUtil.GetRFLocalisedText(IncludeItems.Out_Of_Stock) }, 
            { IncludeItems.Below_Reorder_Level, RFLocalisationUtil.GetRFLocalisedText(IncludeItems.Below_Reorder_Level) },
        };

        #region override
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            IncludeItemsFilterItem defaultItem = null;
            foreach (var map in _includeItemsMap)
            {
                var item = new IncludeItemsFilterItem
                {
                    IncludeItems = map.Key,
                    IncludeItemsString = map.Value
                };

                Items.Add(item);

                if (map.Key == IncludeItems.All)
                {
                    defaultItem = item;
                }
            }

            // All is always in the map, so after initialisation the box starts with All selected.
            if (defaultItem != null)
            {
                SelectedItem = defaultItem;
            }
        }
        #endregion

        #region public
        public IncludeItems SelectedValue
        {
            get
            {
                var selectedItem = GetSelectedItem<IncludeItemsFilterItem>();
                if (selectedItem != null)
                {
                    return selectedItem.IncludeItems;
                }

                // With nothing selected, the getter reports All, matching the initial selection.
                return IncludeItems.All;
            }
            set
            {
                // A value with no matching item makes FirstOrDefault return null, which clears the
                // selection, and the getter then reports All.
                SelectedItem = GetItems<IncludeItemsFilterItem>().FirstOrDefault(item => item.IncludeItems == value);
            }
        }
        #endregion
    }
}
