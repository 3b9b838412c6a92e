/*
 * A ribbon combo box offering three invoice journal choices (All, Sales, Purchases), filled from a
 * static map in enumeration order. Its typed SelectedValue returns the selected item's journal
 * type. On write, it picks index 1 for Sales, 2 for Purchase and 0 for any other value.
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
    public class JobExceptionsInvoiceComboBox : RFRibbonComboBox
    {
        private static readonly Dictionary<SourceJournalTypes, string> AvailableJournalTypeMap = new Dictionary<SourceJournalTypes, string>() { { SourceJournalTypes.All, "All" }, { SourceJournalTypes.Sales, "Sales" }, { SourceJournalTypes.Purchase, "Purchases"}};
        /// <summary>
        /// Reading needs a selected item, since the cast result is dereferenced. Example: setting
        /// ReceiveMoney, not offered here, lands on index 0, All.
        /// </summary>
        public SourceJournalTypes SelectedValue
        {
            get { return ((InvoiceJournalTypeItem)SelectedItem).JournalType; }
            set
            { 
                switch(value)
                {
                    case SourceJournalTypes.Sales:
                        SelectedIndex = 1;
                        break;
                    case SourceJournalTypes.Purchase:
                        SelectedIndex = 2;
                        break;
                    default:
                        SelectedIndex = 0;
                        break;
                }
            }
        }

        public JobExceptionsInvoiceComboBox()
        {
            this.SelectedValuePath = "JournalType";
            foreach (var kvp in AvailableJournalTypeMap)
            {
                // The All item starts selected, so the box opens on All before any value is set.
                this.Items.Add(new InvoiceJournalTypeItem { Content = kvp.Value, JournalType = kvp.Key, IsSelected = kvp.Key == SourceJournalTypes.All });
            }
        }

        public class InvoiceJournalTypeItem : ComboBoxItem
        {
            public SourceJournalTypes JournalType;
            public override string ToString()
            {
                return Content.ToString();
            }
        }
    }
}
