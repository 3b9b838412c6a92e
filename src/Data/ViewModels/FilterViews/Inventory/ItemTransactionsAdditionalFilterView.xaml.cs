/*
 * Holds the extra filter fields for the item transactions report: a memo text box and three
 * custom-list combo boxes. Each is exposed as a property tagged with a MappingKeys value through
 * FieldMapper. The constructor lets the session date be left empty, shows the currency tab only in
 * multi-currency mode, and wires one shared focus guard to all three combo boxes.
 * CustomizableRoutine fills the combo boxes. Both the focus guard and ValidateView deal with typed
 * text that matches no list entry, so only real list values reach the properties.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.Utilities;
using System.Windows.Controls;
using System.Windows.Input;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Inventory
{
    /// <summary>
    /// Interaction logic for ItemTransactionsAdditionalFilterView.xaml
    /// </summary>
    public partial class ItemTransactionsAdditionalFilterView : CustomControlHost
    {
        #region MappingKeys
        public enum MappingKeys
        {
            Memo,
            CustomList1,
            CustomList2,
            CustomList3
        }
        #endregion MappingKeys

        #region Constructors
        public ItemTransactionsAdditionalFilterView()
        {
            InitializeComponent();

            // An empty session date passes validation instead of being flagged.
            sessionDateControl.DateValidator.IsValidEmpty = true;
            // Hidden rather than Collapsed, so the tab keeps its layout space when multi-currency
            // is off.
            tabCurrency.Visibility = RFDataViewModelFactory.UseMultiCurrency ?
                System.Windows.Visibility.Visible :
                System.Windows.Visibility.Hidden;

            // One static handler serves all three boxes because it only works through the sender.
            cmbCustom1.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom2.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
            cmbCustom3.PreviewLostKeyboardFocus += customList_PreviewLostKeyboardFocus;
        }
        #endregion Constructors

        #region Mapped Fields

        [FieldMapper(MappingKeys.Memo)]
        public string Memo
        {
            get { return this.txtMemo.Text.DefaultWhenBlank(); }
            set { txtMemo.Text = value; }
        }

        [FieldMapper(MappingKeys.CustomList1)]
        public string CustomList1 { get { return cmbCustom1.SelectedItem as string; } set { cmbCustom1.SelectedItem = value; } }

        [FieldMapper(MappingKeys.CustomList2)]
        public string CustomList2 { get { return cmbCustom2.SelectedItem as string; } set { cmbCustom2.SelectedItem = value; } }

        [FieldMapper(MappingKeys.CustomList3)]
        public string CustomList3 { get { return cmbCustom3.SelectedItem as string; } set { cmbCustom3.SelectedItem = value; } }
        #endregion Mapped Fields

        #region Internal Methods
        override public void CustomizableRoutine()
        {
            LoadCustomLists();
        }

        private void LoadCustomLists()
        {
            FilterViewHelper filterViewHelper = new FilterViewHelper();
            // Each bind ties an index from 0 to 2 to a card custom list and its combo box, in the
            // same order as the mapped properties.
            CustomListBind[] customList ={
                                new CustomListBind(0,CardCustomList1,cmbCustom1),
                                new CustomListBind(1,CardCustomList2,cmbCustom2),
                                new CustomListBind(2,CardCustomList3,cmbCustom3)
                            };
            filterViewHelper.LoadCustomLists(customList, 1);
        }

        /// <summary>
        /// viewIndex is not used and the result is always true. Free text that matched no item is
        /// cleared, so the getters never see text that has no selection behind it.
        /// </summary>
        override public bool ValidateView(int viewIndex)
        {
            if (!string.IsNullOrEmpty(cmbCustom1.Text) && cmbCustom1.SelectedItem == null)
            {
                cmbCustom1.Text = string.Empty;
            }
            if (!string.IsNullOrEmpty(cmbCustom2.Text) && cmbCustom2.SelectedItem == null)
            {
                cmbCustom2.Text = string.Empty;
            }
            if (!string.IsNullOrEmpty(cmbCustom3.Text) && cmbCustom3.SelectedItem == null)
            {
                cmbCustom3.Text = string.Empty;
            }
            return true;
        }

        /// <summary>
        /// Focus may only leave a custom list once its text is empty or matches an item.
        /// </summary>
        private static void customList_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            RFRibbonComboBox comboBox = sender as RFRibbonComboBox;
            if (comboBox != null && !string.IsNullOrEmpty(comboBox.Text) && comboBox.SelectedItem == null)
            {
                // Marking the preview event handled cancels the focus move, and SelectText is then
                // called on the same box so the user stays on the entry.
                e.Handled = true;
                comboBox.SelectText();
            }
        }
        #endregion Internal Methods
    }
}
