/*
 * Combo box for filtering by card type. It lists an "All" entry with a null card type, selected at
 * start, followed by each localised card type except None. SelectedValuePath points at
 * CardTypeFilterItem.CardType. The explicit IGstCardTypeComboBox.SelectedItem reads and writes the
 * combo's own selection.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.GSTReports;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class CardTypeComboBox : RFRibbonComboBox, IGstCardTypeComboBox
    {
        public CardTypeComboBox()
        {
            SelectedValuePath = "CardType";
            Items.Add(new CardTypeFilterItem("All", null) { IsSelected = true });

            foreach (var item in RFCardDataModel.GetLocalisedCardType().Where((item) => item.Key != CardType.None))
                Items.Add(new CardTypeFilterItem(item.Value, item.Key));
        }

        public CardTypeFilterItem SelectedCardType { get { return GetSelectedItem<CardTypeFilterItem>(); } }

        #region IGstCardTypeComboBox Members


        object IGstCardTypeComboBox.SelectedItem { get { return this.SelectedItem; } set { this.SelectedItem = value; } }

        #endregion
    }

    public class CardTypeFilterItem : ComboBoxItem
    {
        /// <summary>
        /// Null for the "All" entry, meaning no card type restriction.
        /// </summary>
        public CardType? CardType { get; private set; }

        public CardTypeFilterItem(string text, CardType? value)
        {
            Content = text;
            CardType = value;
        }

        public override string ToString()
        {
            // Returns the display text, so the item renders and converts to string as its label.
            return this.Content.ToString();
        }
    }
}
