/*
 * A ribbon combo box offering the two purchase-analysis modes, dollars bought and units bought, as
 * filter items, with dollars bought preselected. The items are created in OnInitialized from a
 * fixed mode-to-text map. SelectedValue converts between the selected filter item and its mode,
 * and gives null when no item is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Purchases
{
    public class ItemAnalysePurchasesModeComboBox : RFRibbonComboBox
    {
        /// <summary>
        /// Each entry becomes one combo item, and its value is the text that item displays.
        /// </summary>
        private readonly Dictionary<ItemAnalysePurchasesMode, string> _analyseModeTextMap = new Dictionary<ItemAnalysePurchasesMode, string> { { ItemAnalysePurchasesMode.DollarsBought, "Dollars Bought" }, { ItemAnalysePurchasesMode.UnitsBought, "Units Bought" } };

        public ItemAnalysePurchasesMode? SelectedValue
        {
            get
            {
                var item = GetSelectedItem<ItemAnalysePurchasesModeFilterItem>();
                return item == null ? (ItemAnalysePurchasesMode?) null : item.Mode;
            }
            set
            {
                // Assigning null is ignored, so the current selection stays as it is. Assigning a
                // mode with no matching item makes FirstOrDefault return null, which clears the
                // selection.
                if (value == null) { return; }
                SelectedItem = GetItems<ItemAnalysePurchasesModeFilterItem>().FirstOrDefault(item => item.Mode == value);
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // This stays null unless the map contains DollarsBought, and the guard below then
            // skips the default selection.
            ItemAnalysePurchasesModeFilterItem selectedItem = null;
            foreach (var analyseModeText in _analyseModeTextMap)
            {
                var modeItem = new ItemAnalysePurchasesModeFilterItem
                                   {
                                       Mode = analyseModeText.Key,
                                       ItemAnalysePurchasesModeString = analyseModeText.Value
                                   };
                Items.Add(modeItem);
                if (analyseModeText.Key == ItemAnalysePurchasesMode.DollarsBought)
                {
                    selectedItem = modeItem;
                }
            }
            if (selectedItem != null)
            {
                SelectedItem = selectedItem;
            }
        }
    }
}
