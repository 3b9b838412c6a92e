/*
 * A ribbon combo box that offers three sell-price display modes (as recorded, tax inclusive and
 * tax exclusive), each shown with localised text, and exposes the chosen mode as a typed value. On
 * initialisation it turns every map entry into a filter item, adds it to Items and selects the
 * as-recorded item. The SelectedValue getter reads the mode back from the selected item, and the
 * setter selects the item whose mode matches.
 */
using System;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    public class DisplaySellPriceComboBox : RFRibbonComboBox
    {
        public DisplaySellPrice SelectedValue
        {
            // Falls back to AsRecorded when nothing is selected or the selected item is not a
            // DisplaySellPriceFilterItem, so callers get the same value as the initial default.
            get
            {
                var item = GetSelectedItem<DisplaySellPriceFilterItem>();
                if (item != null)
                {
                    return item.DisplaySellPrice;
                }

                return DisplaySellPrice.AsRecorded;
            }

            set
            {
                // If no item matches, for example when the setter runs before OnInitialized has
                // populated Items, FirstOrDefault yields null and the selection is cleared. A
                // later read then returns AsRecorded.
                SelectedItem = GetItems<DisplaySellPriceFilterItem>().FirstOrDefault(item => item.DisplaySellPrice == value);
            }
        }

        /// <summary>
        /// The localised labels are looked up once per control instance, when the field is
        /// initialised, and stored as strings.
        /// </summary>
        private readonly Dictionary<DisplaySellPrice, string> _displaySellPriceMap = new Dictionary<DisplaySellPrice, string>
            { 
                 {DisplaySellPrice.AsRecorded, RFLocalisationUtil.GetRFLocalisedText(DisplaySellPrice.AsRecorded)},
                 {DisplaySellPrice.TaxInclusive, RFLocalisationUtil.GetRFLocalisedText(DisplaySellPrice.TaxInclusive)},
                 {DisplaySellPrice.TaxExclusive, RFLocalisationUtil.GetRFLocalisedText(DisplaySellPrice.TaxExclusive)},
            };

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            DisplaySellPriceFilterItem asRecordedItem = null;
            foreach (var displaySellPrice in _displaySellPriceMap)
            {
                var item = new DisplaySellPriceFilterItem
                {
                    DisplaySellPrice = displaySellPrice.Key,
                    DisplaySellPriceString = displaySellPrice.Value
                };

                Items.Add(item);
                // Keeps a reference to the as-recorded item so it can become the default selection
                // once every item has been added.
                if (displaySellPrice.Key == DisplaySellPrice.AsRecorded)
                {
                    asRecordedItem = item;
                }
            }

            if (asRecordedItem != null)
            {
                SelectedItem = asRecordedItem;
            }
        }
    }

    public class DisplaySellPriceFilterItem
    {
        public DisplaySellPrice DisplaySellPrice;
        public string DisplaySellPriceString;

        /// <summary>
        /// Returns the localised label, which serves as the item's text when the item is shown
        /// without a template.
        /// </summary>
        public override string ToString()
        {
            return DisplaySellPriceString;
        }
    }
}
