/*
 * Fills the extra sales register detail filters: customer PO range, memo and three job custom
 * lists, each exposed as a string property tagged with a FieldMapper key. The constructor sets the
 * visibility flags, builds the markup and hooks the three custom combos to a focus guard.
 * CustomizableRoutine then fills the custom list labels and items from the data view model's
 * custom list model, or from the factory's job custom values if there is none. The focus guard and
 * ValidateView keep each custom combo's text matched to one of its items.
 */
#region References

using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.API.Reports.DataModels;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Common;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;

#endregion References

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Sales {
  public partial class SalesRegisterDetailAdditionalFilterView : CustomControlHost {
    /// <summary>
    /// Both visibility flags are set before InitializeComponent, so they already hold their values
    /// when the markup is loaded.
    /// </summary>
    public SalesRegisterDetailAdditionalFilterView() {
        AccountRightBasicsNoVisibility = RFDataViewModelFactory.ProductProfile.ProductCode == ProductCode.BasicsNo
            ? Visibility.Collapsed
            : Visibility.Visible;
        CurrencyVisibility = RFDataViewModelFactory.UseMultiCurrency ? Visibility.Visible : Visibility.Collapsed;
      InitializeComponent();
      // Lets the promised date filter be left empty without failing date validation.
      promisedDateControl.DateValidator.IsValidEmpty = true;
	  // All three combos share one guard that keeps focus while their text matches no item.
	  cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
      cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
      cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
    }

    public Visibility AccountRightBasicsNoVisibility { get; internal set; }
    public Visibility CurrencyVisibility { get; internal set; }

    /// <summary>
    /// The view model's own custom list model is used first. Only when it is absent are job custom
    /// values fetched from the factory. If that also yields nothing, labels and items are left as
    /// they are.
    /// </summary>
    public override void CustomizableRoutine() {
      var viewModel = base.DataViewModel as ICustomFieldAndListDataModel;
      IRFCustomListDataModel customListViewModel = null;
      if (viewModel != null) {
        customListViewModel = viewModel.CustomListDataModel;
      }
      if (customListViewModel == null) {
        var customValues = RFDataViewModelFactory.GetCustomValues(new[] { CustomListType.Job });
        if (customValues == null || customValues.CustomListDataModel == null) return;
        customListViewModel = customValues.CustomListDataModel;
      }
      // Indexes 0, 1 and 2 select the first, second and third job custom list; a label "Region" is
      // shown as "Region:".
      CardCustomList1.Text = customListViewModel.GetLabel(CustomListType.Job, 0) + ":";
      CardCustomList2.Text = customListViewModel.GetLabel(CustomListType.Job, 1) + ":";
      CardCustomList3.Text = customListViewModel.GetLabel(CustomListType.Job, 2) + ":";
      LoadCustomListDesc(cmbCustom1, customListViewModel.GetValues(CustomListType.Job, 0));
      LoadCustomListDesc(cmbCustom2, customListViewModel.GetValues(CustomListType.Job, 1));
      LoadCustomListDesc(cmbCustom3, customListViewModel.GetValues(CustomListType.Job, 2));
    }

    /// <summary>
    /// Typed text that matches no item (SelectedIndex below 0) is cleared rather than reported. The
    /// method returns true in every case, so it never blocks the view.
    /// </summary>
    public override bool ValidateView(int viewIndex) {
		if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedIndex < 0) {
          cmbCustom1.Text = string.Empty;
		}
		if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedIndex < 0) {
          cmbCustom2.Text = string.Empty;
		}
		if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedIndex < 0) {
          cmbCustom3.Text = string.Empty;
		}
		return true;
    }

    /// <summary>
    /// One key for each mapped property below, used as its FieldMapper argument.
    /// </summary>
    public enum MappingKeys {
      CustomerPOFrom,
      CustomerPOTo,
      Memo,
      CustomList1,
      CustomList2,
      CustomList3
    }


    [FieldMapper(MappingKeys.CustomerPOFrom)]
    public string CustomerPOFrom {
      get { return txtPOFrom.Text.DefaultWhenBlank(); }
      set { txtPOFrom.Text = value; }
    }

    [FieldMapper(MappingKeys.CustomerPOTo)]
    public string CustomerPOTo {
      get { return txtPOTo.Text.DefaultWhenBlank(); }
      set { txtPOTo.Text = value; }
    }



    [FieldMapper(MappingKeys.Memo)]
    public string Memo {
      get { return txtMemo.Text.DefaultWhenBlank(); }
      set { txtMemo.Text = value; }
    }

    /// <summary>
    /// Yields null when nothing is selected, because SelectedItem is then null.
    /// </summary>
    [FieldMapper(MappingKeys.CustomList1)]
    public string CustomList1 {
      get { return cmbCustom1.SelectedItem as string; }
      set { cmbCustom1.SelectedItem = value; }
    }

    [FieldMapper(MappingKeys.CustomList2)]
    public string CustomList2 {
      get { return cmbCustom2.SelectedItem as string; }
      set { cmbCustom2.SelectedItem = value; }
    }

    [FieldMapper(MappingKeys.CustomList3)]
    public string CustomList3 {
      get { return cmbCustom3.SelectedItem as string; }
      set { cmbCustom3.SelectedItem = value; }
    }

    /// <summary>
    /// Items are cleared first, so repeated loads replace the list; a null source leaves the combo
    /// empty.
    /// </summary>
    private void LoadCustomListDesc(ItemsControl cbo, IEnumerable<string> customListValues) {
      cbo.Items.Clear();
      if (customListValues == null) return;
      foreach (var value in customListValues) {
        cbo.Items.Add(value);
      }
    }

    /// <summary>
    /// Fires before focus leaves the combo. If text is typed but no item is selected, marking the
    /// event handled keeps focus in the combo, and SelectText highlights the text for correction.
    /// </summary>
    private void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
      var customListCombo = sender as RFRibbonComboBox;
      if (customListCombo != null && !string.IsNullOrEmpty(customListCombo.Text) && customListCombo.SelectedItem == null) {
        e.Handled = true;
        customListCombo.SelectText();
      }
    }
  }
}
