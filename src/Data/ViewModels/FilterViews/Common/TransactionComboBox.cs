/*
 * Offers three transaction modes in a ribbon combo box and translates between them and period 13
 * options. OnInitialized adds one TransactionFilterItem per map entry and selects All through the
 * event-suppressing helper. SelectedValue reads or sets the mode directly. SelectedPeriod13Option
 * and ChangeP13OptionWithEventSuppressed map All, exclude and only year-end adjustments to
 * IncludeP13, OmitP13 and OnlyP13.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
  /// <summary>
  /// Map to enumeration values from the TransactionMode enum to text in the combo box
  /// TransactionMode.All = 0
  /// TransactionMode.ExcludeYearEndAdjustment = 1
  /// TransactionMode.YearEndAdjustmentOnly = 2
  /// </summary>
  public class TransactionComboBox : RFRibbonComboBox
  {
    private static readonly Dictionary<TransactionMode, string> TransactionTextMap = new Dictionary
      <TransactionMode, string>
    {
      {TransactionMode.All, "All"},
      {TransactionMode.ExcludeYearEndAdjustment, "Exclude Year-End Adjustments"},
      {TransactionMode.YearEndAdjustmentOnly, "Year-End Adjustments Only"}
    };

    public TransactionMode? SelectedValue
    {
      get
      {
        var selectedItem = GetSelectedItem<TransactionFilterItem>();

        if (selectedItem != null)
        {
          return selectedItem.Mode;
        }

        return null;
      }
      set
      {
        // A null value leaves the selection as it is rather than clearing it.
        if (value == null) return;
        SelectedItem = GetItems<TransactionFilterItem>().FirstOrDefault(item => item.Mode == value.Value);
      }
    }

    public Period13Options SelectedPeriod13Option
    {
      get
      {
        var selectedItem = GetSelectedItem<TransactionFilterItem>();
        // With no selection the option is NotApplicable, which is distinct from IncludeP13 for the
        // All item.
        if (selectedItem == null) return Period13Options.NotApplicable;

        switch (selectedItem.Mode)
        {
          case TransactionMode.All:
            return Period13Options.IncludeP13;

          case TransactionMode.ExcludeYearEndAdjustment:
            return Period13Options.OmitP13;

          case TransactionMode.YearEndAdjustmentOnly:
            return Period13Options.OnlyP13;

          default:
            return Period13Options.NotApplicable;
        }
      }
      set
      {
        // Any option other than OmitP13 or OnlyP13, including IncludeP13 and NotApplicable,
        // selects the All item.
        var mode = TransactionMode.All;
        switch (value)
        {
          case Period13Options.OmitP13:
            mode = TransactionMode.ExcludeYearEndAdjustment;
            break;

          case Period13Options.OnlyP13:
            mode = TransactionMode.YearEndAdjustmentOnly;
            break;
        }

        SelectedItem = GetItems<TransactionFilterItem>().FirstOrDefault(item => item.Mode == mode);
      }
    }

    public void ChangeP13OptionWithEventSuppressed(Period13Options p13Option)
    {
      // Uses the same mapping as the SelectedPeriod13Option setter, but applies the selection
      // through ChangeSelectionWithEventSupression instead of assigning SelectedItem.
      var mode = TransactionMode.All;
      switch (p13Option)
      {
        case Period13Options.OmitP13:
          mode = TransactionMode.ExcludeYearEndAdjustment;
          break;

        case Period13Options.OnlyP13:
          mode = TransactionMode.YearEndAdjustmentOnly;
          break;
      }

      ChangeSelectionWithEventSupression(GetItems<TransactionFilterItem>().FirstOrDefault(item => item.Mode == mode));
    }

    protected override void OnInitialized(EventArgs e)
    {
      base.OnInitialized(e);
      TransactionFilterItem selectedItem = null;

      foreach (var kvp in TransactionTextMap)
      {
        var item = new TransactionFilterItem {Mode = kvp.Key, TransactionString = kvp.Value};
        Items.Add(item);
        if (kvp.Key == TransactionMode.All)
        {
          selectedItem = item;
        }
      }

      // Guards the call so the helper is never given null; since the fixed map contains All, the
      // item is always found.
      if (selectedItem != null)
      {
        ChangeSelectionWithEventSupression(selectedItem);
      }
    }
  }
}
