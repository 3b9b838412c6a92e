/*
 * Supplies a ribbon combo box for choosing an analyse mode (dollars sold, units sold or cost of
 * sales). Each entry of the mode-to-text map becomes one AnalyseModeFilterItem, whose ToString
 * gives the shown text. OnInitialized builds the items and preselects the dollars-sold item.
 * SelectedValue reads the selection back and also sets it by mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales
{
    public class AnalyseModeComboBox : RFRibbonComboBox
    {
        /// <summary>
        /// Each key yields exactly one item in OnInitialized, and its value is the label that
        /// AnalyseModeFilterItem.ToString returns.
        /// </summary>
        private readonly Dictionary<AnalyseMode, string> _analyseModeTextMap = new Dictionary<AnalyseMode, string>
                                              {
                                                  {AnalyseMode.DollarsSold, "Dollars Sold"},
                                                  {AnalyseMode.UnitsSold, "Units Sold"},
                                                  {AnalyseMode.CostOfSales, "Cost of Sales"}
                                              };

        public AnalyseMode? SelectedValue
        {
            get
            {
                // Gives null when nothing is selected or the selected item is not an
                // AnalyseModeFilterItem, so the property then returns null.
                var analyseModeFilterItem = GetSelectedItem<AnalyseModeFilterItem>();
                if (analyseModeFilterItem != null)
                {
                    return analyseModeFilterItem.Mode;
                }
                return null;
            }
            set
            {
                // A null assignment is ignored and leaves the current selection in place.
                if (value == null)
                    return;
                // If no item has the mode, for example before OnInitialized has added any items,
                // FirstOrDefault gives null and SelectedItem is set to null.
                SelectedItem = GetItems<AnalyseModeFilterItem>().FirstOrDefault(item => item.Mode == value.Value);
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            AnalyseModeFilterItem defaultItem = null;
            foreach (var analyseMode in _analyseModeTextMap)
            {
                var item = new AnalyseModeFilterItem
                    {
                        Mode = analyseMode.Key,
                        AnalyseModeString = analyseMode.Value
                    };
                Items.Add(item);
                // DollarsSold is always in the map, so a default item is always found and
                // selected.
                if (analyseMode.Key == AnalyseMode.DollarsSold)
                {
                    defaultItem = item;
                }
            }
            if (defaultItem != null)
            {
                SelectedItem = defaultItem;
            }
        }
    }
}
