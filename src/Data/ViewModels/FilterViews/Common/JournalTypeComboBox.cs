/*
 * Combo box of source journal types with fixed English labels. "All" is preselected. When the
 * product profile is BizBasic, Purchases and Inventory are left out. SelectedValuePath points at
 * JournalTypeFilterItem.JournalType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class JournalTypeComboBox: RFRibbonComboBox
    {
        /// <summary>
        /// Supplies both the items offered and their labels; only keys passing the BizBasic check
        /// below become items.
        /// </summary>
        private static readonly Dictionary<SourceJournalTypes, string>
            JournalTextMap = new Dictionary<SourceJournalTypes, string>
            {
                                  {SourceJournalTypes.General, "General"},
                                  {SourceJournalTypes.Sales, "Sales"},
                                  {SourceJournalTypes.Purchases, "Purchases"},
                                  {SourceJournalTypes.Disbursements, "Disbursements"},
                                  {SourceJournalTypes.Receipts, "Receipts"},
                                  {SourceJournalTypes.Inventory, "Inventory"},
                                  {SourceJournalTypes.All, "All"}
                              };

        public JournalTypeComboBox()
        {
            var isBizBasic = RFDataViewModelFactory.ProductProfile.ProductCode == global::VALNEVIK.Huxley.API.Configuration.ProductCode.BizBasic;
            // Journal types hidden from BizBasic users.
            var excludeInBizBasic = new[] { SourceJournalTypes.Purchases, SourceJournalTypes.Inventory };

            SelectedValuePath = "JournalType";
            // Every entry passes unless the product is BizBasic; then five remain: General, Sales,
            // Disbursements, Receipts and All.
            foreach (var item in JournalTextMap.Where(item => !isBizBasic || !excludeInBizBasic.Contains(item.Key)))
            {
                 // Only the All item is created selected, so it is the initial choice whatever the
                 // product.
                 Items.Add(new JournalTypeFilterItem(item.Value, item.Key) { IsSelected = item.Key == SourceJournalTypes.All });   
            }
        }
    }

    public class JournalTypeFilterItem : ComboBoxItem
    {
        public SourceJournalTypes JournalType { get; private set; }

        public JournalTypeFilterItem(string text, SourceJournalTypes value)
        {
            Content = text;
            this.JournalType = value;
        }

        public override string ToString()
        {
            return this.Content.ToString();
        }
    }
}
