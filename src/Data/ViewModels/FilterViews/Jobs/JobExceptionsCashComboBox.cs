/*
 * A ribbon combo box offering five source-journal choices, filled from a static map in its
 * enumeration order, so each item's index must match the indexes hard-coded in the setter. The
 * typed SelectedValue reads the journal type off the selected item. On write, it maps a journal
 * type to that index, and any value not listed falls back to index 0, the All item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Jobs;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Jobs
{
    public class JobExceptionsCashComboBox : RFRibbonComboBox
    {
        private static readonly Dictionary<SourceJournalTypes, string> AvailableJournalTypeMap = new Dictionary<SourceJournalTypes, string>() { { SourceJournalTypes.All, "All" }, { SourceJournalTypes.SpendMoney, "Spend Money" }, { SourceJournalTypes.ReceiveMoney, "Receive Money" }, { SourceJournalTypes.GeneralJournal, "General Journal Entries" }, { SourceJournalTypes.Inventory, "Inventory" } };
        /// <summary>
        /// This hides Selector.SelectedValue, so callers holding the base type reach the base
        /// property instead. Reading needs an item selected, since the cast result is dereferenced.
        /// Example: Inventory sets index 4, while Sales, not offered here, lands on All.
        /// </summary>
        public SourceJournalTypes SelectedValue
        {
            get { return ((InvoiceJournalTypeItem)SelectedItem).JournalType; }
            set
            { 
                switch(value)
                {
                    case SourceJournalTypes.SpendMoney:
                        SelectedIndex = 1;
                        break;
                    case SourceJournalTypes.ReceiveMoney:
                        SelectedIndex = 2;
                        break;
                    case SourceJournalTypes.GeneralJournal:
                        SelectedIndex = 3;
                        break;
                    case SourceJournalTypes.Inventory:
                        SelectedIndex = 4;
                        break;
                    default:
                        SelectedIndex = 0;
                        break;
                }
            }
        }

        public JobExceptionsCashComboBox()
        {
            this.SelectedValuePath = "JournalType";
            foreach (var kvp in AvailableJournalTypeMap)
            {
                // Only the All item starts selected, so a new box shows All, and Content supplies
                // the display label.
                this.Items.Add(new InvoiceJournalTypeItem { Content = kvp.Value, JournalType = kvp.Key, IsSelected = kvp.Key == SourceJournalTypes.All });
            }
        }

        public class InvoiceJournalTypeItem : ComboBoxItem
        {
            /// <summary>
            /// Plain field holding the enum value this item stands for, and ToString returns the
            /// label so the item prints as its text.
            /// </summary>
            public SourceJournalTypes JournalType;
            public override string ToString()
            {
                return Content.ToString();
            }
        }
    }
}
