/*
 * Builds a card type combo box for a report. It starts with an All entry that has a null card type
 * and is marked selected, followed by the localised card types except individual supplier, UK
 * supplier and employee. The selection is exposed as a CardTypeFilterItem and through the
 * interface's SelectedItem.
 */
using System.Linq;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{

  /// <summary>
  /// Combo box that displays supplier/customer type for a report
  /// </summary>
  public class SupplierCustomerCardTypeComboBox : RFRibbonComboBox, IGstCardTypeComboBox
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SupplierCustomerCardTypeComboBox"/> class.
    /// </summary>
    public SupplierCustomerCardTypeComboBox()
    {
      // Makes SelectedValue come from each item's CardType property rather than from the item
      // itself.
      SelectedValuePath = "CardType";
      //start with all.
      Items.Add(new CardTypeFilterItem("All", null) { IsSelected = true });
      foreach (var item in RFCardDataModel.GetLocalisedCardType().Where(
        item => item.Key != CardType.IndividualSupplier &&
          item.Key != CardType.UKSupplier &&
          item.Key != CardType.Employee))
      {
        Items.Add(new CardTypeFilterItem(item.Value, item.Key));
      }
    }

    #region IGstCardTypeComboBox Members

    public CardTypeFilterItem SelectedCardType
    {
      get { return GetSelectedItem<CardTypeFilterItem>(); }
    }
    
    #endregion

    #region IGstCardTypeComboBox Members

    object IGstCardTypeComboBox.SelectedItem
    {
      get
      {
        return SelectedItem;
      }
      set
      {
        SelectedItem = value;
      }
    }

    #endregion
  }

}
