/*
 * Combo box offering the two reconciliation selection modes, built once from a mode-to-label map.
 * On initialization Entered Statement Date is selected through the base class's event-suppressing
 * helper. SelectedValue reads the mode of the selected item. Setting it picks the item with that
 * mode, and setting null leaves the selection as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class ReconciliationSelectedByComboBox : RFRibbonComboBox
	{
        private static readonly Dictionary<SelectedByMode, string> SelectedByTextMap = new Dictionary<SelectedByMode, string>
		{
			{SelectedByMode.EnteredStatementDate, "Entered Statement Date"},
			{SelectedByMode.ListOfRecordedStatementDates, "List of Recorded Statement Dates"},
        };

        public SelectedByMode? SelectedValue
        {
            get
            {
                var item = GetSelectedItem<SelectedByItem>();
                return item == null ? default(SelectedByMode?): item.Mode;
            }
            set
            {
                // Null is ignored, so clearing is not possible through this setter.
                if (!value.HasValue)
                {
                    return;
                }
                // A mode with no item selects nothing, which clears the selection.
                SelectedItem = GetItems<SelectedByItem>().FirstOrDefault(item => item.Mode == value.Value);
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

			SelectedByItem defaultSelectedByItem = null;

			foreach (var kvp in SelectedByTextMap)
			{
                 var item = new SelectedByItem
                {
                    Mode = kvp.Key,
                    SelectedByString = kvp.Value
                };

                Items.Add(item);

                // Keeps a reference to the Entered Statement Date item so it can be selected once
                // every item is added.
                if (kvp.Key == SelectedByMode.EnteredStatementDate)
					defaultSelectedByItem = item;
			}
			
			base.ChangeSelectionWithEventSupression(defaultSelectedByItem);
        }
    }
}
