/*
 * Offers source journal choices in a ribbon combo box, built from a static map of integer keys to
 * display names, and exposes the chosen one as a nullable SourceJournalTypes. OnInitialized fills
 * the items, skipping Inventory and Purchases under the OneWorld product profile, and selects All
 * through the event-suppressing helper. The property setter and ChangeP13OptionWithEventSuppressed
 * find items by casting the enum to int.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  public class SourceJournalComboBox : RFRibbonComboBox
  {
    /// <summary>
    /// Map to enumeration values from the SourceJournalTypes enum to text in the combo box
    /// SourceJournalTypes.General = 0
    /// SourceJournalTypes.Sales = 1
    /// SourceJournalTypes.Purchases = 2
    /// SourceJournalTypes.Disbursements = 3
    /// SourceJournalTypes.Receipts = 4
    /// SourceJournalTypes.Inventory = 5
    /// SourceJournalTypes.All = 6
    /// </summary>
    static readonly Dictionary<int, string> SourceJournalTextMap = new Dictionary<int, string>
    {
      {0, "General"},
      {1, "Sales"},
      {2, "Purchases"},
      {3, "Disbursements"},
      {4, "Receipts"},
      {5, "Inventory"},
      {6, "All"}
    };

    public SourceJournalTypes? SelectedSourceJournalType
    {
      get
      {
        var selectedItem = GetSelectedItem<SourceJournalFilterItem>();

        if (selectedItem != null)
        {
          // The stored integer key is cast back to the enum, so the map keys must match the enum's
          // numbers.
          return (SourceJournalTypes)selectedItem.Source;
        }

        return null;
      }
      set
      {
        // A null value leaves the current selection unchanged. A value whose item was skipped,
        // such as Inventory under OneWorld, makes FirstOrDefault yield null.
        if (value == null) return;
        SelectedItem = GetItems<SourceJournalFilterItem>().FirstOrDefault(item => item.Source == (int)value.Value);
      }
    }

    public void ChangeP13OptionWithEventSuppressed(SourceJournalTypes source)
    {
      ChangeSelectionWithEventSupression(GetItems<SourceJournalFilterItem>().FirstOrDefault(item => item.Source == (int)source));
    }

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
      SourceJournalFilterItem selectedSourceFilter = null;

      foreach (var kvp in SourceJournalTextMap)
      {
        if (RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.OneWorld &&
          (kvp.Key == (int) SourceJournalTypes.Inventory || kvp.Key == (int) SourceJournalTypes.Purchases))
        {
          continue;
        }

        var item = new SourceJournalFilterItem { Source = kvp.Key, SourceName = kvp.Value };
        Items.Add(item);
        if (kvp.Key == (int)SourceJournalTypes.All)
        {
          selectedSourceFilter = item;
        }
      }
      ChangeSelectionWithEventSupression(selectedSourceFilter);
    }
  }
}
